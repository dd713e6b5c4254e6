/*
 * Drives the main menu screen: it wires buttons to handlers, ties the horizontal scroll of the
 * panel's ScrollRect to the main camera's x position, and keeps a player model that walks to
 * follow the camera. Init does the one-time lookups and button wiring, Show starts music and a
 * greeting voice and creates or reactivates the model, and OnUpdate is polled each frame for taps
 * and movement. A tap raycasts from the mouse on press and on release, and a voice is chosen only
 * if both hit the same object. PlayerMove's tween callbacks share isMoveEnd and idleTime with
 * OnUpdate, which decides when the next move starts.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using Core;
using ExcelParser;
using proxy;
using Common;
using UnityEngine.UI;


namespace UI
{
    public class MainPanel : UIBase
    {
        /// <summary>
        /// Name of the object under the pointer at mouse-down, compared with the one at mouse-up to
        /// detect a tap.
        /// </summary>
        private string m_hitName;

        /// <summary>
        /// Time.time at which the model last finished a move; wandering starts idleTotalTime
        /// seconds after it.
        /// </summary>
        private float idleTime;
        private float idleTotalTime = 5f;
        // 是否可以在move判断时使用
        private bool isCanMove = true;
        // 是否移动 移动完成 - true   在移动 - false
        private bool isMoveEnd = true;

        private Camera m_mainCamera;

        private Transform m_leftTrans;
        private Transform m_rightTrans;

        private AudioSource m_audioSource;
        /// <summary>
        /// Chosen in Show's model callback by the role's sex, so it stays null until the model
        /// exists.
        /// </summary>
        private List<string> m_childVoiceList;
        private List<string> m_fatherVoiceList;
        private List<string> m_motherVoiceList;

        private ScrollRect m_scrollRect;

        private GameObject m_playerModel;

        private Transform m_mainCameraRoot;
        private Transform m_mainCameraTrans;
        private Vector3 m_lastCameraPos = Vector3.zero;
        private float m_rectContentX = -850f;
        private int m_speed = 1;
        /// <summary>
        /// Together with m_speed, scales the scroll's normalized x into the camera's x; see
        /// OnScrollRectValueChange.
        /// </summary>
        private float m_range = -5f;

        /// <summary>
        /// With HideNeedDestory false, Hide here only deactivates the model, and Destroy is where
        /// the model is destroyed.
        /// </summary>
        public MainPanel()
        {
            LayerType = UILayerType.Normal;
            PanelShowType = UIShowType.Normal;
            AssetBundleName = "ui_main";
            AssetName = "MainPanel.prefab";
            HideNeedDestory = false;
        }

        public override void Init(GameObject go)
        {
            base.Init(go);

            SetChildClick("ScrollRect/Content/HandbookBtn",OnClickHandbook);
            SetChildClick("ScrollRect/Content/EnterLevelBtn" ,OnClickJoinMatch);
            SetChildClick("ScrollRect/Content/EnterOceanBtn", OnClickEnterGameScene);
            SetChildClick("MainRight/OceanBg/OceanBtn", OnClickOceanButton);
            SetChildClick("MainRight/SettingBg/SettingBtn", OnClickSettingButton);
            SetChildClick("MainLeft/FriendsBg", OnClickFriendsButton);
            SetChildClick("MainLeft/Own", OnClickPlayerIconButton);
            SetChildClick("MainRight/ClothesBg/ClothesBtn",OnClickClothesButton);
            SetChildClick("MainRight/FoodBtn",OnClickFoodPracticeButton);                
                    
            m_mainCameraTrans = GameObject.FindGameObjectWithTag("MainCamera").transform;
            m_lastCameraPos = m_mainCameraTrans.transform.localPosition;
            m_scrollRect = Transform.Find("ScrollRect").GetComponent<ScrollRect>();
            // Clearing listeners first leaves exactly one handler attached even if Init runs again
            // on the same ScrollRect.
            m_scrollRect.onValueChanged.RemoveAllListeners();
            m_scrollRect.onValueChanged.AddListener(OnScrollRectValueChange);
            idleTime = Time.time;

            m_leftTrans = Transform.Find("MainLeft");
            m_rightTrans = Transform.Find("MainRight");

            m_audioSource = Transform.GetComponent<AudioSource>();
            m_mainCamera = m_mainCameraTrans.GetComponent<Camera>();
            m_fatherVoiceList = CommonVoiceParse.GetVoiceList(1603); // 播放爸爸的语音列表
            m_motherVoiceList = CommonVoiceParse.GetVoiceList(1604); // 播放妈妈的语音列表
            Canvas mainLeftCanvas = m_leftTrans.GetComponent<Canvas>();
            Canvas mainRightCanvas = m_rightTrans.GetComponent<Canvas>();
            mainLeftCanvas.sortingLayerName = "Effect";
            mainRightCanvas.sortingLayerName = "Effect";

            RoleData tempRoleData = TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>().CurRoleData();
            // The sprite arrives through a callback, so the Icon child is looked up only once it
            // is ready; a missing Icon logs an error and leaves the current sprite.
            PlayerIconManager.GenerateSprite(tempRoleData.surface, (Sprite sprite)=>
            {
                Transform icon = Transform.Find("MainLeft/Own/Icon");
                if (icon == null)
                {
                    Debug.LogError("角色ICON不存在");
                    return;
                }
                var tempImage = icon.GetComponent<Image>();
                tempImage.sprite = sprite;
            });
            // The balloon button uses EventTriggerListener rather than SetChildClick, so its
            // handler receives the PointerEventData.
            EventTriggerListener.Get(Transform.Find("MainRight/BalloonBtn").gameObject).onClick = OnClickBalloonBtn;
        }

        public override void Show(UIData data, System.Action showCallback) 
        {
            base.Show(data, showCallback);
            // Map row 20101 is read twice: once for the music asset name, which gets the ogg
            // suffix, and once for its bundle name.
            string tempBackgroundMusicName = ExcelParser.DataMgrBase<MapMgr>.instance.GetDataById(20101).BackGroudMusic;
            var tempAudioName = Utils.GetAssetName(tempBackgroundMusicName, AssetSuffixEnum.ogg);
            var tempBundleName = ExcelParser.DataMgrBase<MapMgr>.instance.GetDataById(20101).AbName;
            EventDispatcher.TriggerEvent("SettingEvent.PlayMusic", tempAudioName, tempBundleName);

            // 播放入口处迪莉沙的语音
            int speechId = Random.Range(160501, 160503);
            // The int overload of Random.Range excludes its upper bound, so speechId is 160501 or
            // 160502; its localized voice name and bundle are then looked up.
            EventDispatcher.TriggerEvent("SettingEvent.PlaySpeakSound", TSingleton<LocalizationConfig>.GetInstance().GetVoiceNameWithLanguage(speechId), TSingleton<LocalizationConfig>.GetInstance().GetVoiceAssetBundelWithLanguage(speechId));

            // The model is built only once; later Shows reuse it after Hide deactivated it, and
            // only Destroy clears the field so that the next Show rebuilds it.
            if (m_playerModel == null)
            {
                var roleDataProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>();
                PlayerSkinManager.InstanceRoleModel(roleDataProxy.CurRoleData(), (GameObject playerModel) =>
                {
                    m_playerModel = playerModel;
                    if (roleDataProxy.CurRoleData().sex == SexEnum.Boy)
                    {
                        m_childVoiceList = CommonVoiceParse.GetVoiceList(1601);
                    }
                    else
                    {
                        m_childVoiceList = CommonVoiceParse.GetVoiceList(1602);
                    }
                    m_playerModel.name = "child";
                    // Naming the model child and giving it a BoxCollider is what lets GetHitName's
                    // raycast report child, so OnUpdate picks from m_childVoiceList.
                    m_playerModel.AddComponent<BoxCollider>();
                    m_playerModel.transform.position = new Vector3(0, 0, 1.5f);
                });

            }
            else
            {
                m_playerModel.SetActive(true);
                m_playerModel.GetComponent<MecanimBehaviour>().PlayAnimation(MecanimBehaviour.AnimationKey.Idle, true);
            }


            var parentCenterProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<ParentCenterProxy>();
            parentCenterProxy.CanOpenAntiPanel = true;

            if (parentCenterProxy.GetRestState())
            {
                Debug.Log("已经进入防沉迷状态，开启计时");
                parentCenterProxy.OpenRestTimer(true);
            }

            // With the camera's Animator off, the scroll handler is left to set the camera's local
            // position.
            m_mainCameraTrans.GetComponent<Animator>().enabled = false;
        }

        public override void OnUpdate(float deltaTime)
        {
            // Mouse-down records the object under the pointer; mouse-up compares it to the object
            // under the pointer then, so a drag that ends off the object plays nothing.
            if (Input.GetMouseButtonDown(0))
            {
                m_hitName = GetHitName();
            }

            if (Input.GetMouseButtonUp(0))
            {
                // Releasing re-arms the one-shot follow move below.
                isCanMove = true;
                // Killing the model's tweens stops any move at once without running its completion
                // callbacks, so isMoveEnd stays false until a later PlayerMove completes, usually
                // the follow move started below.
                if (m_playerModel)
                    m_playerModel.transform.DOKill();
                if (m_hitName == GetHitName())
                {
                    if (m_hitName == "child")
                    {
                        // Random.Range with ints excludes the maximum, so the index falls between
                        // 0 and Count minus 1.
                        PlaySource(m_childVoiceList[Random.Range(0, m_childVoiceList.Count)]);
                    }
                    else if (m_hitName == "father")
                    {
                        PlaySource(m_fatherVoiceList[Random.Range(0, m_fatherVoiceList.Count)]);
                    }
                    else if (m_hitName == "mother")
                    {
                        PlaySource(m_motherVoiceList[Random.Range(0, m_motherVoiceList.Count)]);
                    }
                }
            }

            // Everything below needs the model, which arrives asynchronously after Show.
            if (!m_playerModel)
                return;

            // Wandering: once the last move ended at least 5 seconds ago, the model walks to a
            // random x within 1 of the camera's x; with the camera at x -2.5 the target lies
            // between -3.5 and -1.5.
            if (isMoveEnd && (Time.time - idleTime >= idleTotalTime))
            {
                float range = 1f;
                var tempCameraPos = m_mainCameraTrans.position;
                float tempMinX = tempCameraPos.x - range;
                float tempMaxX = tempCameraPos.x + range;
                PlayerMove(Random.Range(tempMinX, tempMaxX));
            }

            // Follow move: isCanMove lets this fire once per mouse release, as soon as the
            // scroll's horizontal speed is at most 1000, sending the model to the camera's current
            // x. It starts true, so the first frame with a model also triggers it.
            Vector2 tempCurrentVelocity = m_scrollRect.velocity;
            if (Mathf.Abs(tempCurrentVelocity.x) <= 1000f && isCanMove == true)
            {
                isCanMove = false;
                var tempCameraPos = m_mainCameraTrans.position;
                PlayerMove(tempCameraPos.x);
            }
        }

        // 人物走动
        private void PlayerMove(float targetX)
        {
            // Moves only along x, keeping y and z: turn toward the target, walk or run there, turn
            // back to the default facing, then mark the move ended and restart the idle clock.
            isMoveEnd = false;
            float tempRotateSpeed = 0.3f;
            Vector3 tempPoint = m_playerModel.transform.position;
            Vector3 tempMovePoint = new Vector3(targetX, tempPoint.y, tempPoint.z);
            // 与当前位置相同判断
            if (tempPoint == tempMovePoint)
                return;
            // LookRotation of the offset, which lies only along x, faces the model toward the
            // target before it moves.
            Quaternion tempTargetRotate = Quaternion.LookRotation(tempMovePoint - tempPoint);
            m_playerModel.transform.DORotateQuaternion(tempTargetRotate, tempRotateSpeed).SetEase(Ease.Linear)
                .OnComplete(() =>
                {
                    var tempMoveType = MecanimBehaviour.AnimationKey.Walk;
                    var tempDistance = Vector3.Distance(tempPoint, tempMovePoint);

                    // 2米距离外用跑步动作，并加速
                    var tempDuration = tempDistance * 2;
                    // Walking takes 2 seconds per metre and running 0.5: a 1.5 m move walks for 3
                    // s, a 4 m move runs for 2 s.
                    if (tempDistance > 2)
                    {
                        tempDuration = tempDistance * 0.5f;
                        tempMoveType = MecanimBehaviour.AnimationKey.Run;
                    }
                    m_playerModel.GetComponent<MecanimBehaviour>().PlayAnimation(tempMoveType, true);

                    m_playerModel.transform.DOMove(tempMovePoint, tempDuration, false).SetEase(Ease.Linear)
                        .OnComplete(() =>
                        {
                            // Local rotation zero turns the model back to its default facing
                            // before it idles.
                            m_playerModel.transform.DOLocalRotate(Vector3.zero, tempRotateSpeed)
                                .SetEase(Ease.Linear)
                                .OnComplete(() =>
                                {
                                    // Only this last callback sets isMoveEnd and idleTime, so the
                                    // 5-second wander timer counts from the end of the whole
                                    // sequence.
                                    isMoveEnd = true;
                                    idleTime = Time.time;
                                    m_playerModel.GetComponent<MecanimBehaviour>().PlayAnimation(MecanimBehaviour.AnimationKey.Idle, true);
                                });
                        });
                });
        }

        private void PlaySource(string audioName)
        {

        }

        private string GetHitName()
        {
            // Returns the name of the first collider hit by a ray through the mouse position, or
            // an empty string when nothing is hit, which matches none of the names OnUpdate
            // checks.
            Ray ray = m_mainCamera.ScreenPointToRay(Input.mousePosition);
            RaycastHit hitInfo;
            if (Physics.Raycast(ray, out hitInfo))
            {
                return hitInfo.transform.name;
            }
            else
            {
                return string.Empty;
            }
        }

        public override void Hide()
        {
            base.Hide();
            if (m_playerModel != null)
            {
                m_playerModel.SetActive(false);
            }

        }

        // 销毁
        public override void Destroy()
        {
            if (m_playerModel != null)
            {
                // DestroyImmediate removes the model now, and nulling the field makes the next
                // Show build a new one.
                UnityEngine.Object.DestroyImmediate(m_playerModel);
                m_playerModel = null;
            }
            base.Destroy();
        }

        /// <summary>
        /// 画布移动改变镜头位置
        /// </summary>
        private void OnScrollRectValueChange(Vector2 detal)
        {
            // The camera is looked up again if the reference is lost, since this handler runs
            // whenever the ScrollRect moves.
            if (m_mainCameraTrans == null)
            {
                m_mainCameraTrans = GameObject.FindGameObjectWithTag("MainCamera").transform;
            }
            // The ScrollRect passes its normalized position, so x is detal.x times 1 times -5: 0
            // puts the camera at x 0, 0.5 at -2.5 and 1 at -5, with height 1.4 and depth 4.5
            // fixed.
            m_mainCameraTrans.localPosition = new Vector3(detal.x * m_speed * m_range, 1.4f, 4.5f);
        }

        public override void EnterAnimation(System.Action onComplete)
        {
            base.EnterAnimation(onComplete);
        }

        /// <summary>
        /// 进入场景
        /// </summary>
        private void OnClickEnterGameScene()
        {
            // The click sound plays before the state check, so it is heard even when the click is
            // rejected.
            AudioFilesMgr audioFilesMgr = ExcelParser.DataMgrBase<AudioFilesMgr>.instance;
            AudioFilesBean audioFilesBean = audioFilesMgr.GetDataById(130001);
            EventDispatcher.TriggerEvent<string,string>("SettingEvent.PlayUISound", audioFilesBean.AudioName +  ".ogg", audioFilesBean.AbName);
            if (TSingletonM<Main>.GetInstance().CurGameState == GameState.Transition)
            {
                Debug.LogError("过渡状态，无法操作");
                return;
            }
            // Entering Transition before the request makes further clicks on this button or the
            // ocean button return early until the state changes.
            TSingletonM<Main>.GetInstance().CurGameState = GameState.Transition;
            TSingleton<proxy.ProxyManager>.GetInstance().GetProxyByType<GameProxy>().OnRequestLoginGameScene(10001, 0);
        }

        /// <summary>
        /// 打开图鉴界面
        /// </summary>
        private void OnClickHandbook()
        {
           
        }

        /// <summary>
        /// 加入玩家参加比赛
        /// </summary>
        private void OnClickJoinMatch()
        {
            
        }


        /// <summary>
        /// 跳转到海面
        /// </summary>
        private void OnClickOceanButton()
        {
            // Shares the scene-entry path, including its Transition guard.
            OnClickEnterGameScene();
        }

        /// <summary>
        /// 添加事件监听
        /// </summary>
        public override void AddNotify()
        {
            base.AddNotify();
            // AddNotify and RemoveNotify pass the same method, so the listener added here is the
            // one removed.
            EventDispatcher.AddEventListener("RoleSurfaceUpdate", OnRoleSurfaceChanged);
        }

        /// <summary>
        /// 移除事件监听
        /// </summary>
        public override void RemoveNotify()
        {
            base.RemoveNotify();
            EventDispatcher.RemoveEventListener("RoleSurfaceUpdate", OnRoleSurfaceChanged);
        }

        /// <summary>
        /// 设置按钮
        /// </summary>
        private void OnClickSettingButton()
        {
            
        }

        /// <summary>
        /// 打开好友界面
        /// </summary>
        private void OnClickFriendsButton()
        {
        }

        /// <summary>
        /// 更新角色头像
        /// </summary>
        private void OnRoleSurfaceChanged()
        {
            RoleDataProxy tempRoleDataProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>();
        }

        /// <summary>
        /// 打开形象界面
        /// </summary>
        private void OnClickPlayerIconButton()
        {
            
        }

        /// <summary>
        /// 打开换装界面
        /// </summary>
        private void OnClickClothesButton()
        {
            
        }

        private void OnClickFoodPracticeButton()
        {
           
        }

        private void OnClickBalloonBtn(PointerEventData data)
        {
            // Opens the balloon panel through the ShowUIPanel event with an empty UIData.
            EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.BalloonPanel, new UIData());
        }
    }
}
