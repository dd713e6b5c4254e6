/*
 * Runs a drag-to-aim mini game with three creature slots whose cards are shuffled for each
 * question. The player drags to bend a dotted quadratic curve out from the plane, and the launch
 * angle of that curve picks a slot. Show loads the word_plane row and, after three seconds, asks
 * for the first creature. OnDrag builds the path and the selection, and OnEndDrag flies the plane
 * and scores the shot. A hit raises correctNum and asks for the next creature in row order
 * (Animal1, Animal2, Animal3). After three hits the practice proxy shows the reward and the next
 * game is requested; isFlying blocks input while a shot is being resolved.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Slider = UnityEngine.UI.Slider;
using Core;
using DG.Tweening;
using ExcelParser;
using System.Collections.Generic;
using ResourceLoader;
using Common;
using proxy;
using UnityEngine.EventSystems;

namespace UI
{
    public class PlaneGamePanel : UIBase
    {
        private GameObject dragBtn;

        private Canvas cavs;
        private Transform centertrans;
        private Transform end;

        private Vector3 pos;
        /// <summary>
        /// The 90 curve points from the last accepted drag. It stays null until one exists, and
        /// OnEndDrag treats null as nothing to launch.
        /// </summary>
        private Vector3[] _path = null;
        /// <summary>
        /// Set once the 90 dot objects are spawned, so later drags only move them.
        /// </summary>
        private bool isCreate = false;
        private GameObject point;
        private Transform pointRoot;
        private float lendth;
        float endheight = 0f;

        private Transform fly;
        /// <summary>
        /// Number of curve samples and of dots. Both the path array and the flight-time formula
        /// divide by it.
        /// </summary>
        int resolution = 90;

        List<Transform> creatureList;
        List<Transform> creatureSelectList;
        List<Image> creatureImageList;
        /// <summary>
        /// Slot currently highlighted by the aim angle, or -1 for none. Each new question resets
        /// it.
        /// </summary>
        int selectIndex = -1;
        /// <summary>
        /// True from launch until a miss is handled or the next question starts. OnDrag and
        /// OnEndDrag ignore input while it is set.
        /// </summary>
        bool isFlying = false;

        /// <summary>
        /// Per-slot numbers that set how long the flight runs before it is cut off. With rate 1,
        /// slot 0 gives 24 / 90 * 1.5 = 0.4 s.
        /// </summary>
        int[] creatureDistance = { 24, 33, 27 };
        List<GameObject> objs = new List<GameObject>();

        Transform effectRight;
        Transform effectWrong;

        word_planeBean bean;

        bool m_IsClickOnMain = false;

        /// <summary>
        /// Minimum launch angles in degrees for slots 0, 1 and 2, checked in that order, so the
        /// first bound the angle reaches wins.
        /// </summary>
        float[] anleLimit = { 34f, 18f, -6f };

        /// <summary>
        /// Slot (0–2) that holds the creature being asked for; answerId is that creature's id.
        /// </summary>
        int currentAnswer;

        /// <summary>
        /// Time.time of the last single back press. A second press within 2.5 s leaves the panel.
        /// </summary>
        float clickTime;

        Button m_skipBtn;

        Transform m_backBtn;

        float speed = 0.4f;

        /// <summary>
        /// Id of the pending follow-up voice timer, or 0 when none is pending. It is kept so that a
        /// new name voice can cancel the old follow-up.
        /// </summary>
        uint speakTimer = 0;
        AudioSource m_audioSource;

        Transform mask;
        Image rightImage;

        int answerId;
        /// <summary>
        /// correctNum counts hits and chooses the next question; allCount counts every resolved
        /// launch, hits and misses alike.
        /// </summary>
        int correctNum;
        int allCount;

        Text creatureName;

        GameObject guide;
        Slider slider;
        Transform che;
        /// <summary>
        /// Screen aspect divided by 1.77, never below 1. It lengthens flight time on wider screens.
        /// </summary>
        float rate;
        /// <summary>
        /// Sets the panel's layer, show type and prefab asset. No scene objects exist yet, so all
        /// lookups wait for Init.
        /// </summary>
        public PlaneGamePanel()
            : base()
        {
            LayerType = UILayerType.Normal;
            PanelShowType = UIShowType.Normal;
            AssetBundleName = "maps_tropic01_ui_planegamepanel";
            AssetName = "PlaneGamePanel.prefab";
            HideNeedDestory = true;
        }

        /// <summary>
        /// Caches child objects by path and wires the buttons and the drag callbacks on dragBtn.
        /// The prefab must contain every path named here.
        /// </summary>
        public override void Init(GameObject go)
        {
            base.Init(go);
            selectIndex = -1;
            creatureList = new List<Transform>();
            creatureSelectList = new List<Transform>();
            creatureImageList = new List<Image>();
            dragBtn = Transform.Find("dragBtn").gameObject;
            m_backBtn = Transform.Find("backBtn");
            m_backBtn.GetComponent<Button>().onClick.AddListener(OnClickBack);
            centertrans = Transform.Find("centertrans");
            end = Transform.Find("end");
            fly = Transform.Find("leftBottom/fly");
            point = Transform.Find("point").gameObject;
            pointRoot = Transform.Find("leftBottom/pointRoot");
            cavs = TSingletonM<UIManager>.GetInstance().Canvas;
            Transform creates = Transform.Find("creatures");
            effectRight = Transform.Find("effect_XYX_zhifeji01");
            // The miss effect is a grandchild of the plane, so it travels with the plane.
            effectWrong = fly.GetChild(0).GetChild(0);
            m_audioSource = TSingletonM<SoundManager>.GetInstance().m_defaultSpeakSource;
            mask = Transform.Find("mask");
            rightImage = mask.Find("Image").GetComponent<Image>();
            creatureName = Transform.Find("leftBottom/che/Text").GetComponent<Text>();
            guide = Transform.Find("leftBottom/guide").gameObject;
            che = Transform.Find("leftBottom/che");
            allCount = 0;
            correctNum = 0;
            slider = Transform.Find("Slider").GetComponent<Slider>();

            // In each of the three creature slots, child 0 is the selection marker and child 1 the
            // card Image. The three lists stay aligned by slot index.
            for (int i=0; i<3; i++)
            {
                Transform creat = creates.GetChild(i);
                creatureList.Add(creat);
                creatureSelectList.Add(creat.GetChild(0));
                creatureImageList.Add(creat.GetChild(1).GetComponent<Image>());
            }

            EventTriggerListener.Get(dragBtn).onDrag = delegate (PointerEventData eventData) { OnDrag(eventData); };
            EventTriggerListener.Get(dragBtn).onEndDrag = delegate (PointerEventData eventData) { OnEndDrag(eventData); };

            clickTime = 0;

            m_skipBtn = Transform.Find("SkipBtn").GetComponent<Button>();
            m_skipBtn.onClick.AddListener(OnClickSkipBtn);
        }

        public override void Destroy()
        {
            base.Destroy();
        }
        public override void AddNotify()
        {
            base.AddNotify();
        }

        public override void RemoveNotify()
        {
            base.RemoveNotify();
        }

        /// <summary>
        /// data.data[0] is the word_plane row id and data.data[1] a bool. A value of the wrong type
        /// throws InvalidCastException at the cast.
        /// </summary>
        public override void Show(UIData data, Action showCallback)
        {
            base.Show(data, showCallback);
            bean = ExcelParser.DataMgrBase<word_planeMgr>.instance.GetDataById((int)data.data[0]);
            m_IsClickOnMain = (bool)data.data[1];
            m_skipBtn.gameObject.SetActive(false);

            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", TSingleton<LocalizationConfig>.GetInstance().GetVoiceNameWithLanguage(460014), TSingleton<LocalizationConfig>.GetInstance().GetVoiceAssetBundelWithLanguage(460014));
           

            // After 3 s the guide is hidden and question 0 is set.
            TimerHeap.AddTimer(3000, 0, () => {
                guide.SetActive(false);
                SetQuestion(0);
            });

            // Example: 2400x1080 gives 2.22 / 1.77 ≈ 1.25, while a 16:9 or narrower screen clamps
            // to 1.
            rate = Screen.width / (float)Screen.height / 1.77f;
            if (rate < 1)
            {
                rate = 1f;
            }
        }

        /// <summary>
        /// gameindex picks which of Animal1..Animal3 is asked (0, 1 or 2). Callers pass correctNum,
        /// so the questions come in row order.
        /// </summary>
        void SetQuestion(int gameindex)
        {
            Debug.LogError("gameindex =" + gameindex);
            selectIndex = -1;
            List<int> indexs = new List<int>();
            for (int i=0; i<3; i++)
            {
                indexs.Add(i);
            }
            List<int> getIds = new List<int>();
            getIds.Add(bean.Animal1);
            getIds.Add(bean.Animal2);
            getIds.Add(bean.Animal3);

            // Fisher–Yates shuffle: slot i takes a random remaining index, so temp is the creature
            // now placed in slot i. Example: rd.Next(0,3) = 2 puts creature 2 in slot 0, and if
            // gameindex is 2, slot 0 becomes currentAnswer.
            System.Random rd = new System.Random();
            for (int i = 0; i < 3; i++)
            {
                int rIndex = rd.Next(i, 3);
                int temp = indexs[rIndex];
                indexs[rIndex] = indexs[i];
                indexs[i] = temp;

                creatureList[i].gameObject.SetActive(true);
                creatureSelectList[i].gameObject.SetActive(false);
                if (temp == gameindex)
                {
                    currentAnswer = i;
                    answerId = getIds[temp];
                    OceanCreatureDes_zh_CNBean descnBean = ExcelParser.DataMgrBase<OceanCreatureDes_zh_CNMgr>.instance.GetDataById(getIds[temp]);
                    OceanCreatureDes_enBean desenBean = ExcelParser.DataMgrBase<OceanCreatureDes_enMgr>.instance.GetDataById(getIds[temp]);
                    // The two description rows' names go on two lines, with the en row first.
                    creatureName.text = desenBean.Name + "\n" + descnBean.Name;
                    PlayCreatureSounds(answerId);
                }

                // Every slot is reloaded because the shuffle can move creatures between slots.
                LoadImageTextrue(creatureImageList[i], ExcelParser.DataMgrBase<OceanCreatureMgr>.instance.GetDataById(getIds[temp]));
            }

            // For each question the label restarts at x -480 and slides to 480 over 2 s.
            che.localPosition = new Vector3(-480, 12f,  0);
            che.DOLocalMoveX(480, 2f);
        }

        public override void Hide()
        {
            base.Hide();
        }


        /// <summary>
        /// Loads the creature's card sprite asynchronously, then sizes the Image to the sprite's
        /// native size times the creature's Scale. Example: a 200x100 sprite with Scale 0.5 gives
        /// 100x50.
        /// </summary>
        void LoadImageTextrue(Image image, OceanCreatureBean bean)
        {
            ResourceManagerNew manager = TSingleton<ResourceManagerNew>.GetInstance();
            manager.LoadAssetAsync<Sprite>(Utils.GetAssetName(CreatureParse.GetCard(bean.ID), AssetSuffixEnum.png), CreatureParse.GetCreatureSpriteAB(bean.ID), delegate (Sprite sprite)
            {
                image.sprite = sprite;
                image.SetNativeSize();
                image.GetComponent<RectTransform>().sizeDelta = new Vector2(image.preferredWidth * bean.Scale, image.preferredHeight * bean.Scale);
            });
        }

        /// <summary>
        /// Plays the first name voice on the shared speak source. After the clip's length in
        /// milliseconds, it raises the second voice through the settings sound event. A null clip
        /// plays nothing and schedules nothing.
        /// </summary>
        private void PlayCreatureSounds(int id)
        {
            // Cancelling the old follow-up keeps an earlier creature's second voice from playing
            // over the new one.
            if (speakTimer != 0)
            {
                TimerHeap.DelTimer(speakTimer);
                speakTimer = 0;
            }
            string name = Utils.GetAssetName(CreatureParse.GetNameVoice(id), AssetSuffixEnum.ogg);

            ResourceManagerNew manager = TSingleton<ResourceManagerNew>.GetInstance();

            manager.LoadAssetAsync<AudioClip>(name, CreatureParse.GetNameVoiceAB(id), delegate (AudioClip clip)
            {
                if (clip != null)
                {
                    m_audioSource.clip = clip;
                    m_audioSource.volume = 1;
                    m_audioSource.loop = false;
                    m_audioSource.Play();
                    speakTimer = TimerHeap.AddTimer((uint)(clip.length * 1000), 0, () => {
                        speakTimer = 0;
                        name = Utils.GetAssetName(CreatureParse.GetNameVoice(id, true), AssetSuffixEnum.ogg);
                        if (!string.IsNullOrEmpty(name))
                        {
                            //播放中文发音
                            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", name, CreatureParse.GetNameVoiceAB(id, true));
                        }
                    });
                }
            });

        }

        /// <summary>
        /// A second press within 2.5 s of the first returns to TopicMainPanel and hides this panel.
        /// Otherwise the press time is stored and the button wiggles.
        /// </summary>
        void OnClickBack()
        {
            AudioFilesBean bean = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001);
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", bean.AudioName + ".ogg", bean.AbName);
            if (Time.time - clickTime < 2.5f)
            {
                UIData _uidata = new UIData();
                _uidata.needHidePanelList.Add(PanelType.PlaneGamePanel);
                EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.TopicMainPanel, _uidata);
            }
            else
            {
                clickTime = Time.time;
                // Three overlapping rotation tweens run: to -90° over 1 s, then to -45° from 0.8
                // s, then back to 0° from 1.6 s. Each later tween takes over from the earlier one.
                Tween tween = m_backBtn.DOLocalRotate(new Vector3(0, 0, -90), 1).SetEase(Ease.OutBack);
                tween = m_backBtn.DOLocalRotate(new Vector3(0, 0, -45), 0.8f).SetDelay(0.8f).SetEase(Ease.OutQuad);
                tween = m_backBtn.DOLocalRotate(new Vector3(0, 0, 0), 0.8f).SetDelay(1.6f).SetEase(Ease.OutQuad);
            }
        }


        /// <summary>
        /// Moves the highlight. It hides the old marker unless none (-1) is shown, then shows the
        /// new one; passing the same index does nothing.
        /// </summary>
        void SelectCreature(int index)
        {
            if (index == selectIndex)
            {
                return;
            }

            if (selectIndex != -1)
            {
                creatureSelectList[selectIndex].gameObject.SetActive(false);
            }
            selectIndex = index;
            creatureSelectList[selectIndex].gameObject.SetActive(true);
        }

        /// <summary>
        /// Turns the pointer's offset from pointRoot into a curve that runs from pointRoot through
        /// a moving control point to end. It draws the curve with the dots, turns the plane along
        /// it and picks a slot by the launch angle.
        /// </summary>
        void OnDrag(PointerEventData eventData)
        {
            if (isFlying)
            {
                return;
            }
            // Converts the screen point to a world point on the canvas plane, so the offset below
            // is in world units.
            RectTransformUtility.ScreenPointToWorldPointInRectangle(cavs.transform as RectTransform, eventData.position, eventData.pressEventCamera, out pos);
            Vector3 po = pos - pointRoot.transform.position;
            pointRoot.gameObject.SetActive(true);

            if (!isCreate)
            {
                isCreate = true;
                for (int i = 0; i < resolution; i++)
                {
                    GameObject go = GameObject.Instantiate(point);
                    objs.Add(go);
                    go.gameObject.SetActive(true);
                    go.transform.SetParent(pointRoot);
                    go.transform.localScale =  Vector3.one;
                    go.transform.localEulerAngles = Vector3.zero;
                    // The first three dots stay hidden, so the dotted line starts a little away
                    // from the plane.
                    if (i<3)
                    {
                        go.SetActive(false);
                    }
                }
            }

            // Offsets outside −6.3..1.24 are ignored, which leaves the last valid path and
            // selection in place.
            if (po.y < -6.3f || po.y > 1.24f)
            {
                return;
            }
            float po2Newy = po.y;
            if (po.y < -6.3f)
            {
                po2Newy = -6.3f;
            }
            else if (po.y > 1.24f)
            {
                po2Newy = 1.24f;
            }
            // Lower drags raise the control point: each world unit down moves it up four. Example:
            // po.y = −2 gives lendth + 8.
            float centerY = lendth - 4 * po2Newy;
            _path = new Vector3[resolution];
            Vector3 newCenter = new Vector3(centertrans.transform.position.x, centerY, 0);
            centertrans.transform.position = newCenter;
            for (int i = 0; i < resolution; i++)
            {
                // t runs from 1/90 to 1, so the last point is exactly end.position and the first
                // lies just past the start.
                float t = (i + 1) / (float)resolution;

                _path[i] = GetBezierPoint(t, pointRoot.position, newCenter, end.position);

                objs[i].transform.position = _path[i];
            }

            // The heading is the direction from pointRoot to the second curve point. Example: an
            // angle of 20° fails the 34 bound but reaches 18, selecting slot 1. Below −6° nothing
            // new is selected and the previous highlight stays.
            Vector3 dis = _path[1] - pointRoot.transform.position;
            float angle = Mathf.Atan2(dis.y, dis.x) * Mathf.Rad2Deg;
            fly.transform.localEulerAngles = new Vector3(0, 0, angle);
            for (int i=0; i<3; i++)
            {
                if (angle >= anleLimit[i])
                {
                    SelectCreature(i);
                    break;
                }
            }
        }

        /// <summary>
        /// Quadratic Bézier: (1−t)²·start + 2t(1−t)·center + t²·end. Example: t = 0.5 gives
        /// 0.25·start + 0.5·center + 0.25·end.
        /// </summary>
        public Vector3 GetBezierPoint(float t, Vector3 start, Vector3 center, Vector3 end)
        {
            return (1 - t) * (1 - t) * start + 2 * t * (1 - t) * center + t * t * end;
        }

        /// <summary>
        /// Launches the plane along the drawn path and scores the shot after a per-slot delay. A
        /// miss drops the plane and re-arms input; a hit shows the creature, updates the progress
        /// bar and moves on.
        /// </summary>
        void OnEndDrag(PointerEventData eventData)
        {
            AudioFilesBean bean = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(168003);
            // This sound plays on every release, including releases that do not launch.
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", bean.AudioName + ".ogg", bean.AbName);
            // A release before any valid drag, with no slot selected, or while the plane is in
            // flight, does not launch.
            if (_path == null || selectIndex == -1 || isFlying)
            {
                return;
            }

            isFlying = true;
            fly.transform.position = _path[0];
            fly.transform.localEulerAngles = Vector3.zero;

            // Flight time is rate × creatureDistance[slot] / 90 × 1.5 s, and the timer below stops
            // the path tween at that point. Example: rate 1 with slot 1 gives 33 / 90 × 1.5 = 0.55
            // s.
            float time = rate * creatureDistance[selectIndex] / resolution * 1.5f;
            // The tween itself spans 1.5 s over the whole path, and SetLookAt(0) keeps the plane
            // facing along it.
            Tweener tween = fly.DOPath(_path, 1.5f, PathType.Linear, PathMode.Full3D, 10).SetLookAt(0f).SetEase(Ease.Linear);
            pointRoot.gameObject.SetActive(false);

            Debug.LogError("selectIndex =" + selectIndex);
            Debug.LogError("currentAnswer =" + currentAnswer);
            TimerHeap.AddTimer((uint)(time * 1000), 0, () => {
                tween.Kill();
                // The shot counts here whether it hits or misses. The slot chosen by angle is then
                // compared with currentAnswer.
                allCount += 1;
                if (selectIndex != currentAnswer)
                {
                    AudioFilesBean bean1 = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(168002);
                    Core.EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", bean1.AudioName + ".ogg", bean1.AbName);
                    // Toggling the effect off and then on restarts it on every miss.
                    effectWrong.gameObject.SetActive(false);
                    effectWrong.gameObject.SetActive(true);
                    TimerHeap.AddTimer(800, 0, delegate ()
                    {
                        effectWrong.gameObject.SetActive(false);
                        Tweener tweener = fly.DOLocalMoveY(-900, 1).SetEase(Ease.OutCubic);
                        tweener.onComplete = () =>
                        {
                            fly.transform.position = pointRoot.position;
                            fly.transform.localEulerAngles = Vector3.zero;
                            fly.transform.position = pointRoot.transform.position;
                        };
                        fly.DOLocalRotate(new Vector3(80, 90, 0), 0.5f);
                        // isFlying is cleared as the fall starts, so a new drag can begin while
                        // the plane is still dropping. onComplete puts the plane back at
                        // pointRoot.
                        isFlying = false;
                    });
                }
                else
                {
                    {
                        // The mask shows during the hit sequence. isFlying stays true until the
                        // next question, so no drag can start meanwhile.
                        mask.gameObject.SetActive(true);
                        AudioFilesBean bean1 = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(168001);
                        Core.EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", bean1.AudioName + ".ogg", bean1.AbName);
                        correctNum  += 1;
                        // The progress bar fills by thirds: 2 hits tween it to 0.667 over 0.5 s.
                        slider.DOValue(correctNum / 3f, 0.5f);
                        
                        
                        creatureList[selectIndex].gameObject.SetActive(false);
                        effectRight.transform.position = creatureList[selectIndex].position;
                        
                        effectRight.gameObject.SetActive(false);
                        effectRight.gameObject.SetActive(true);
                        fly.gameObject.SetActive(false);
                        rightImage.sprite = creatureImageList[selectIndex].sprite;
                        rightImage.SetNativeSize();
                        rightImage.transform.localScale = Vector3.zero;
                        GameObject effect = mask.GetChild(1).gameObject;
                        effect.SetActive(false);
                        // The card pops from scale 0 to 2 after a 2.5 s delay. Then the mask
                        // effect shows and the name voice plays again.
                        Tween tweenl = rightImage.transform.DOScale(new Vector3(2, 2, 1), speed).SetEase(Ease.OutBack).SetDelay(2.5f);
                        tweenl.onComplete = delegate ()
                        {
                            effect.SetActive(true);
                            PlayCreatureSounds(answerId);
                        };
                        // After 6 s, if the panel is still shown, the plane is restored and the
                        // card shrinks. The next step waits for that shrink to finish.
                        TimerHeap.AddTimer(6000, 0, delegate ()
                        {
                            if (!GetActiveSelf())
                                return;
                            fly.gameObject.SetActive(true);
                            fly.transform.position = pointRoot.position;
                            fly.transform.localEulerAngles = Vector3.zero;
                            fly.transform.position = pointRoot.transform.position;
                            tween = rightImage.transform.DOScale(Vector3.zero, speed).SetEase(Ease.InBack);
                            if (GameObject == null)
                                return;
                            tween.onComplete = delegate ()
                            {
                                // Three hits end the game. allCount is then at least 3 and
                                // AutoRewardEffectJumpNext caps it at 3, so the reward is 3 stars,
                                // and its action requests the next game with true. Fewer hits
                                // start the question for index correctNum.
                                if (correctNum == 3)
                                {
                                    TimerHeap.AddTimer(500, 0, delegate ()
                                    {
                                        if (!GetActiveSelf())
                                            return;
                                        PracticeMainProxy proxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<PracticeMainProxy>();
                                        Action action = delegate ()
                                        {
                                            Core.EventDispatcher.TriggerEvent<PanelType, bool>(PracticeMainEventType.TopicNotficNextGame, PanelType.PlaneGamePanel, true);
                                        };
                                        proxy.AutoRewardEffectJumpNext(action, false, correctNum, allCount);
                                    });
                                }
                                else
                                {
                                    mask.gameObject.SetActive(false);
                                    isFlying = false;
                                    SetQuestion(correctNum);
                                }
                            };
                        });
                    }
                }
            });
        }

        /// <summary>
        /// Requests the next game with false, unlike the finish path, which passes true.
        /// </summary>
        private void OnClickSkipBtn()
        {
            Core.EventDispatcher.TriggerEvent<PanelType, bool>(PracticeMainEventType.TopicNotficNextGame, PanelType.PlaneGamePanel, false);
        }
    }
}
