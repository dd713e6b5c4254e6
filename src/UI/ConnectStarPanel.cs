/*
 * Runs the connect-the-stars panel as a sequence of rounds, one per creature. Show reads a task
 * id, looks up that task's row of three creature ids, shuffles them and starts round 0. Each round
 * loads the creature's star prefab asynchronously and hands it to ConnectStarController, which
 * this panel ticks every frame. When the controller raises ConnectStarFinish, the panel advances
 * the progress bar, plays the result animation and name voices on timers, then starts the next
 * round or grants the reward. A TV remote can press the stars in child order through a movable
 * highlight, and a double press of back returns to the topic panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Slider = UnityEngine.UI.Slider;
using Core;
using ResourceLoader;
using DG.Tweening;
using ConnectStar;

namespace UI
{
    public class ConnectStarPanel : UIBase
    {
        private Button m_BackBtn;

        private Transform m_Top;
        private Slider m_progressSlider;
        private GameObject m_HandleImg1;
        private Image m_HandleImg2;

        private Transform m_Bottom;
        private Transform m_resultContainer;
        private Text m_wordText1;
        private Text m_wordText2;

        private Transform m_Middle;
        private Transform m_connectCotainer;

        private Transform m_connectTarget;
        private Transform m_PointItem;
        private GameObject m_connectItem;

        private ConnectStarController m_connectStarCtrl;
        private AudioSource m_speakAudioSource;

        /// <summary>
        /// Real time of the last back press that did not leave; 0 before any press.
        /// </summary>
        private float m_backTimer;
        private int m_currTaskId;
        
        private bool m_IsClickOnMain;
        private LanguageDefine m_LanguageDefine;
        private Animal_starBean m_Animal_starBean;
        /// <summary>
        /// Shuffled creature ids for this task, one per round; m_currentIndex indexes into it.
        /// </summary>
        private List<int> m_animalList = new List<int>();
        private OceanCreatureBean m_currentCreatureBean;
        private OceanCreatureDes_zh_CNBean m_oceanCreatureDes_zh_CNBean;
        private OceanCreatureDes_enBean m_oceanCreatureDes_enBean;
        private Button m_skipBtn; //跳过

        public ConnectStarPanel()
        {
            LayerType = UILayerType.Normal;
            PanelShowType = UIShowType.Normal;
            AssetBundleName = "maps_tropic01_ui_connectstarpanel";
            AssetName = "ConnectStarPanel.prefab";
            // The panel is destroyed when hidden, not kept for reuse.
            HideNeedDestory = true;
        }

        /// <summary>
        /// Number of finished rounds; __FinishOne raises it before the next round starts.
        /// </summary>
        int m_currentIndex;
        /// <summary>
        /// Timer ids stored so Destroy can cancel callbacks still pending.
        /// </summary>
        uint m_resultAnimationTimer;
        uint m_speakAnimalNameTimer;

        public override void Init(GameObject go)
        {
            base.Init(go);
            m_BackBtn = Transform.Find("BackBtn").GetComponent<Button>();
            m_BackBtn.onClick.AddListener(OnClickBackBtn);
            m_Top = Transform.Find("Top");
            m_progressSlider = m_Top.Find("ProgressSlider").GetComponent<Slider>();
            m_HandleImg1 = m_progressSlider.transform.Find("Handle Slide Area/Handle/img1").gameObject;
            m_HandleImg2 = m_progressSlider.transform.Find("Handle Slide Area/Handle/img2").GetComponent<Image>();

            m_Bottom = Transform.Find("Bottom");
            m_resultContainer = m_Bottom.Find("ResultContainer");
            m_wordText1 = m_resultContainer.Find("WordText1").GetComponent<Text>();
            m_wordText2 = m_resultContainer.Find("WordText2").GetComponent<Text>();

            m_Middle = Transform.Find("Middle");
            m_connectCotainer = m_Middle.Find("ConnectCotainer");
            m_connectTarget = m_Middle.Find("ConnectTarget");

            m_skipBtn = Transform.Find("SkipBtn").GetComponent<Button>();
            m_skipBtn.onClick.AddListener(OnClickSkipBtn);

            m_resultContainer.gameObject.SetActive(false);

            // The prefab's own AudioSource is reused if present, so voices play on one source.
            if (m_speakAudioSource == null)
            {
                m_speakAudioSource = GameObject.GetComponent<AudioSource>();
                if (m_speakAudioSource == null)
                {
                    m_speakAudioSource = GameObject.AddComponent<AudioSource>();
                }
            }

            // The TV highlight lives inside ConnectCotainer, so __InitStar hides it along with the
            // old stars until _SetTvUISelect shows it again.
            m_tvSelectImageObj = m_Middle.Find("ConnectCotainer/Select").gameObject;

            uiCanvasCamera = TSingletonM<UIManager>.GetInstance().Canvas.worldCamera;

        }



        public override void OnUpdate(float deltaTime)
        {
            // The controller exists only after the first star prefab has loaded.
            if(m_connectStarCtrl!=null)
            {
                m_connectStarCtrl.Update();
            }
        }

        public override void Destroy()
        {
            base.Destroy();

            // Cleanup cancels both result timers and stops the multi-clip voices, so no callback
            // touches this panel's UI after it is destroyed.
            if(m_connectStarCtrl!=null)
            {
                m_connectStarCtrl.Release();
            }

            if(m_resultAnimationTimer!=0)
            {
                TimerHeap.DelTimer(m_resultAnimationTimer);
                m_resultAnimationTimer = 0;
            }

            if(m_speakAnimalNameTimer!=0)
            {
                TimerHeap.DelTimer(m_speakAnimalNameTimer);
                m_speakAnimalNameTimer = 0;
            }
            AudioMultiPlay.StopMulSound();
        }

        public override void AddNotify()
        {
            // Must stay paired with RemoveNotify, which removes these same two handlers.
            EventDispatcher.AddEventListener(proxy.ConnectStarEventsType.ConnectStarFinish, __FinishOne);
            EventDispatcher.AddEventListener<int>("TvInputKeyUp", TvInputKeyUp);
        }

        public override void RemoveNotify()
        {
            EventDispatcher.RemoveEventListener(proxy.ConnectStarEventsType.ConnectStarFinish, __FinishOne);
            EventDispatcher.RemoveEventListener<int>("TvInputKeyUp", TvInputKeyUp);
        }


        #region tv

        private void TvInputKeyUp(int keyCode)
        {
            // Keys are ignored unless the UI manager marks this panel as the current TV target.
            if(TSingletonM<UIManager>.GetInstance().TvNeedTopPanel!=PanelType.ConnectStarPanel)
            {
                return;
            }
            // A confirm key presses the highlighted star and moves on. On the last star the
            // highlight hides and the index stays put, so another press hits the last star again.
            if (keyCode == 23||keyCode==66)
            {
                if(m_iTvSelectIdx>=0 && m_iTvSelectIdx < m_tvConnectStarItemsList.Count)
                {
                    ConnectStarItem item = m_tvConnectStarItemsList[m_iTvSelectIdx];
                    // null stands in for pointer data, which ConnectStarItem passes on to the
                    // controller as is.
                    item.OnPointerDown(null);
                    if (m_iTvSelectIdx < m_tvConnectStarItemsList.Count-1)
                    {
                        ++m_iTvSelectIdx;
                        _SetTvUISelect(m_iTvSelectIdx);
                    }
                    else
                    {
                        m_tvSelectImageObj.SetActive(false);
                    }
                }
            }else
            if(keyCode==4)
            {
                // Key 4 behaves exactly like the back button, including its double-press rule.
                OnClickBackBtn();
            }
        }
        private void _InitStarItenList()
        {
            m_tvConnectStarItemsList.Clear();
            // The TV order is the child order under the prefab's PointContainer, not the stars'
            // labels.
            Transform root = m_connectItem.transform.Find("PointContainer").transform;
            for (int i = 0; i < root.childCount; i++)
            {
                m_tvConnectStarItemsList.Add(root.GetChild(i).GetComponent<ConnectStarItem>());
            }
            m_iTvSelectIdx = 0;
            _SetTvUISelect(0);
        }
        private void _SetTvUISelect(int idx)
        {
            // -1 hides the highlight; any other out-of-range index changes nothing.
            if(idx==-1)
            {
                m_tvSelectImageObj.SetActive(false);
                return;
            }
            if (idx >= 0 && idx < m_tvConnectStarItemsList.Count)
            {
                m_tvSelectImageObj.SetActive(true);
                ConnectStarItem item = m_tvConnectStarItemsList[idx];
                // The star's world position goes to a screen point and back to a world point on
                // the container's plane, so the highlight lines up with the star under the canvas
                // camera.
                Vector3 screenPosition=uiCanvasCamera.WorldToScreenPoint(item.transform.position);
                Vector3 UIPosition;
                RectTransformUtility.ScreenPointToWorldPointInRectangle(m_connectCotainer.transform as RectTransform, screenPosition, uiCanvasCamera, out UIPosition);
                m_tvSelectImageObj.transform.position = UIPosition;
            }
        }

        private GameObject m_tvSelectImageObj;
        private int m_iTvSelectIdx;
        private List<ConnectStarItem> m_tvConnectStarItemsList = new List<ConnectStarItem>();

        #endregion


        Camera uiCanvasCamera;

        public override void Show(UIData data,System.Action showCallback)
        {
            base.Show(data, showCallback);
            // Resetting the UI first means a re-shown panel starts with an empty bar and blank
            // names.
            ClearData();
            if(data!=null&&data.data!=null&&data.data.Length>0)
            {
                // data[0] must be the task id and the optional data[1] a bool; other types make
                // the casts throw. With no data, m_currTaskId keeps its last value and the skip
                // button keeps its state.
                m_currTaskId = (int)data.data[0];
                if (data.data.Length > 1)
                {
                    m_IsClickOnMain = (bool)data.data[1];
                }
                m_skipBtn.gameObject.SetActive(false);
            }
            m_LanguageDefine = TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage();
            m_Animal_starBean = ExcelParser.DataMgrBase<Animal_starMgr>.instance.GetDataById(m_currTaskId);
            GetOceanCreatureInfo();

            // Round 0 always starts with the first id of the new shuffle.
            m_currentIndex =0;
            __InitConnectStarGame();

            int id = 430006;
            string voiceName = CommonVoiceParse.GetVoiceByID(id);
            string abName = CommonVoiceParse.GetVoiceAbNameByID(id);
            string assetName = Common.Utils.GetAssetName(voiceName, AssetSuffixEnum.ogg);
            EventDispatcher.TriggerEvent<string, string, AudioSource>("SettingEvent.PlayLogicSound", assetName, abName, m_speakAudioSource);
        }

        private void ClearData()
        {
            m_progressSlider.value = 0.0f;
            m_HandleImg1.SetActive(true);
            m_HandleImg2.fillAmount = 1.0f;
            m_wordText1.text = string.Empty;
            m_wordText2.text = string.Empty;
        }

        

        private void __InitConnectStarGame()
        {
            // Needs m_currentIndex below m_animalList.Count; __FinishPlayFishNameAudioCallback
            // checks this before calling again.
            m_currentCreatureBean = ExcelParser.DataMgrBase<OceanCreatureMgr>.instance.GetDataById(m_animalList[m_currentIndex]);
            __GetOceanCreatureDes(m_currentCreatureBean);

            __InitStar();

            SetCurrCreatetureName();
        }

        private void GetOceanCreatureInfo()
        {
            List<int> creatureList = new List<int>();
            creatureList.Add(m_Animal_starBean.Animal1);
            creatureList.Add(m_Animal_starBean.Animal2);
            creatureList.Add(m_Animal_starBean.Animal3);
            // With three ids the game always runs three rounds, so progress steps 1/3, 2/3, 1.
            m_animalList = Common.Utils.RandomSortList(creatureList);
        }
	

        private void __GetOceanCreatureDes(OceanCreatureBean bean)
        {
            int t = bean.ID;
            m_oceanCreatureDes_zh_CNBean = ExcelParser.DataMgrBase<OceanCreatureDes_zh_CNMgr>.instance.GetDataById(t);
            m_oceanCreatureDes_enBean = ExcelParser.DataMgrBase<OceanCreatureDes_enMgr>.instance.GetDataById(t);
        }

        private void __InitStar()
        {
            // Hides every child, including stars from earlier rounds and the TV highlight.
            foreach(Transform trans in m_connectCotainer)
            {
                trans.gameObject.SetActive(false);
            }

           // AnimalABname is a format string filled with the creature id; id 1203 would load
           // "1203.prefab" from that bundle.
           string abName = string.Format(m_Animal_starBean.AnimalABname, m_animalList[m_currentIndex]);
            string assetName = string.Format("{0}.prefab", m_animalList[m_currentIndex]);
            // The callback reads m_currentIndex when the load completes, not when it was
            // requested.
            System.Action<GameObject> ca = (GameObject prefab) =>
            {
                if (prefab == null)
                {
                    Debug.LogError(string.Format("找不到预制->{0},{1}", abName, assetName));
                    return;
                }
                GameObject trans = UnityEngine.Object.Instantiate(prefab);
                trans.name = string.Format("Star_{0}_{1}", m_animalList[m_currentIndex], m_currentIndex);
                // Setting parent keeps the world transform, so local scale and position are reset
                // right after.
                trans.transform.parent = m_connectCotainer;
                trans.transform.localScale = Vector3.one;
                trans.transform.localPosition = Vector3.zero;
                trans.SetActive(true);
                m_connectItem = trans;
                if (m_connectStarCtrl == null)
                {
                    // One controller is made once and re-initialized on each round's new prefab.
                    m_connectStarCtrl = new ConnectStarController();
                }
                m_connectStarCtrl.Init(m_connectItem.transform);
                _InitStarItenList();
            };
            //资源加载
            TSingleton<ResourceManagerNew>.GetInstance().LoadAssetAsync<GameObject>(assetName,abName,ca);
        }

        private void OnClickBackBtn()
        {
            Debug.Log("OnClickBackBtn");
            PlayBtnAudio();
            // A second press within 2.5 seconds of the first leaves. Press at 10.0 s and again at
            // 11.5 s: 1.5 < 2.5, so the panel returns to TopicMainPanel with the task id. Since
            // m_backTimer starts at 0, a press in the first 2.5 s after startup leaves at once.
            if(Time.realtimeSinceStartup - m_backTimer <2.5f)
            {
                UIData uiData = new UIData();
                uiData.data = new object[] { m_currTaskId };
                uiData.needHidePanelList.Add(PanelType.ConnectStarPanel);
                EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.TopicMainPanel, uiData);
                return;
            }
            m_backTimer = Time.realtimeSinceStartup;
            // A single press only records the time and plays a rotate-out-and-back wiggle as a
            // hint.
            m_BackBtn.transform.DOLocalRotate(new Vector3(0, 0, -90), 1.5f).SetEase(Ease.OutBack).OnComplete(()=>
            {
                m_BackBtn.transform.DOLocalRotate(Vector3.zero, 1.5f).SetEase(Ease.OutBack);
            });
        }

        private void SetCurrCreatetureName()
        {
            m_wordText1.text = m_oceanCreatureDes_enBean.Name;
            m_wordText2.text = m_oceanCreatureDes_zh_CNBean.Name;
            // Outside CN the Chinese line is hidden and the English name moves to (-50, 256);
            // nothing in this panel shows it again.
            if (m_LanguageDefine != LanguageDefine.CN)
            {
                m_wordText2.gameObject.SetActive(false);
                m_wordText1.transform.localPosition = new Vector3(-50, 256, 0);
            }
        }

        private void PlayBtnAudio()
        {
            AudioFilesBean data = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001);
            string assetName = Common.Utils.GetAssetName(data.AudioName, AssetSuffixEnum.ogg);
            string abName = data.AbName;
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", assetName, abName);
        }

        /**
        * 一轮游戏进行完成之后
        */
        private void __FinishOne()
        {
            // After round one of three, m_currentIndex is 1 and the slider is set to 0.33.
            ++m_currentIndex;
            float p = (float)m_currentIndex / m_animalList.Count;
            m_progressSlider.value = p;
            m_connectStarCtrl.HideNumberAndLine();
            // Result panel and sound come 1000 units after the finish, and the name voice 500
            // units after that, all through TimerHeap so Destroy can cancel them.
            m_resultAnimationTimer = TimerHeap.AddTimer(1000, 0, () => {
                m_resultContainer.gameObject.SetActive(true);
                m_resultContainer.GetComponent<Animation>().Play("ResultContainer");
                AudioFilesBean t = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(164004);
                string abName = t.AbName;
                string assetName = t.AudioName + ".ogg";
                EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", assetName, abName);
                m_speakAnimalNameTimer = TimerHeap.AddTimer(500, 0, __ShowNameAnimationCallback);
            });

        }

        private void __FinishAll()
        {
            Reward_NewBean reward_NewBean = ExcelParser.DataMgrBase<Reward_NewMgr>.instance.GetDataById(4);
            // Reword1Num is parsed as an integer and passed twice to the reward call; the callback
            // advances to the next game with true.
            int value = int.Parse(reward_NewBean.Reword1Num);
            proxy.PracticeMainProxy mMainProxy = TSingleton<proxy.ProxyManager>.GetInstance().GetProxyByType<proxy.PracticeMainProxy>();
            System.Action callback = new System.Action(()=>{
                EventDispatcher.TriggerEvent<PanelType, bool>("PracticeMainEventType.TopicNotficNextGame",PanelType.ConnectStarPanel,true);
            });

            mMainProxy.AutoRewardEffectJumpNext(callback, false, value,value);
        }

        private void __ShowNameAnimationCallback()
        {
            List<AudioPlayData> mulAudioList = new List<AudioPlayData>();
            string voiceName = CreatureParse.GetNameVoice(m_currentCreatureBean.ID, false);
            string voiceAB = CreatureParse.GetNameVoiceAB(m_currentCreatureBean.ID, false);
            // CN queues two name clips and puts the completion callback only on the second; other
            // languages queue one clip that carries it.
            if (m_LanguageDefine == LanguageDefine.CN)
            {
                AudioPlayData data = new AudioPlayData(voiceName, voiceAB, null);
                mulAudioList.Add(data);

                voiceName = CreatureParse.GetNameVoice(m_currentCreatureBean.ID, true);
                voiceAB = CreatureParse.GetNameVoiceAB(m_currentCreatureBean.ID, true);
                AudioPlayData data1 = new AudioPlayData(voiceName, voiceAB, __FinishPlayFishNameAudioCallback);
                mulAudioList.Add(data1);
            }
            else
            {
                AudioPlayData data = new AudioPlayData(voiceName, voiceAB, __FinishPlayFishNameAudioCallback);
                mulAudioList.Add(data);
            }

            AudioMultiPlay.PlayMulAudio(mulAudioList, m_speakAudioSource,(float value)=> {
            });
        }

        private void __FinishPlayFishNameAudioCallback()
        {
            // m_currentIndex was raised in __FinishOne, so it equals the count once every creature
            // is done.
            if(m_currentIndex >= m_animalList.Count)
            {
                __FinishAll();
            }else
            {
                m_resultContainer.gameObject.SetActive(false);
                __InitConnectStarGame();
            }
        }


        private void OnClickSkipBtn() {
            // Same event as the reward path, but with false and without granting the reward.
            EventDispatcher.TriggerEvent<PanelType, bool>("PracticeMainEventType.TopicNotficNextGame", PanelType.ConnectStarPanel, false);
        }
    }
}
