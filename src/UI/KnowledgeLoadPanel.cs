/*
 * Drives a pop-up that plays an opening effect, shows one knowledge entry's title, text and
 * picture while its title and content audio are spoken, and then hands off to the knowledge main
 * panel. Show arms an 8-second auto-open countdown and a 1-second coroutine, and both of them,
 * like the button and TV keys, go through OpenKnowledgeInfo, which the m_bCanClick gate lets
 * through once. OpenKnowledgeInfo either requests a download of the topics module or starts the
 * state machine. OnUpdate walks m_panelState from PlayEffect to PlayContent using the shared
 * m_timer and m_timerLength, and audio-load callbacks supply the lengths. After the content audio,
 * a save request is sent, and OnMsgRewardStarTweenOver plays any reward and closes the panel.
 */
using Core;
using System;
using UnityEngine;
using System.Collections;
using DG.Tweening;
using Common;
using proxy;

namespace UI
{
    public class KnowledgeLoadPanel : UIBase
    {
        public float distance = 0.6f;
        /// <summary>
        /// Collects deltaTime for the cooldown refresh in OnUpdate. Because it starts at 1, the
        /// first update already meets the threshold and fills the cooldown text right away.
        /// </summary>
        public float m_secondTime = 1f;
        /// <summary>
        /// The steps of the opening sequence, in the order OnUpdate moves through them. None means
        /// the sequence has not started, which KnowledgeFinishDownload checks before it starts the
        /// effect itself.
        /// </summary>
        public enum PanelState
        {
            None,
            PlayEffect,
            PlayEnter,
            PlayTitle,
            PlayContent,
        };

        #region ////////////  UI
        public Transform m_standEffect;
        public Transform m_openEffect;

        public UnityEngine.UI.Button m_button;
        public Transform m_cdImage;
        public UnityEngine.UI.Text m_cdText;

        public Transform m_efffectPanel;
        public Transform m_infoPanel;
        public Transform m_awardPanel;
        public Transform m_awardChatPanel;
        public Transform m_awardStarPanel;
        public Transform m_awardStarRoot;
        public Transform m_awardStarEffect;
        public Transform m_awardStarEnd;
        public UnityEngine.UI.Text m_awardStarNum;
        public UnityEngine.UI.Text m_infoTitleText;
        public UnityEngine.UI.Text m_infoContentText;
        public Transform m_infoMaskRoot;

        public Transform m_awardRoot;
        public Transform m_awardEndPos;

        #endregion
        #region ///////   
        /// <summary>
        /// Set true when the PlayEffect step ends. From then on the auto-open countdown in OnUpdate
        /// stops.
        /// </summary>
        private bool m_bOpenBottle;
        /// <summary>
        /// True after the download panel is requested. It pauses the auto-open countdown until
        /// KnowledgeFinishDownload clears it.
        /// </summary>
        private bool m_bDownloading;
        /// <summary>
        /// One-shot gate for OpenKnowledgeInfo, which clears it on entry. Show sets it again, and
        /// so does the countdown reaching zero.
        /// </summary>
        private bool m_bCanClick;
        private uint m_timerID;

        /// <summary>
        /// Each frame, new_y holds the accelerometer y, currentDistance holds its change since the
        /// last frame, and old_y keeps the value for the next frame.
        /// </summary>
        private float old_y;
        private float new_y;
        private float currentDistance;

        /// <summary>
        /// Seconds left before the panel opens without input. Show and KnowledgeFinishDownload both
        /// set it to 8.
        /// </summary>
        private float m_fOpenTimeout;
        /// <summary>
        /// The coroutine runs on the Main singleton, not on this panel. The handle is kept so that
        /// Destroy can stop it.
        /// </summary>
        private Coroutine m_delayOpenCoroutine;
        #endregion

        /// <summary>
        /// Read from KnowledgeProxy in PlayInfoEnter. It picks the table row for the text, the
        /// picture and the audio, and it is passed to the save request and to the main panel.
        /// </summary>
        public int m_curKnowledgeId;
        /// <summary>
        /// Set by the audio-load callbacks once the clip length is in m_timerLength. While a flag
        /// is false, OnUpdate does not advance the timer for that step.
        /// </summary>
        public bool m_bInitTitleSuc;
        public bool m_bInitContentSuc;
        /// <summary>
        /// A stopwatch shared by every step: the step counts m_timer up to m_timerLength and then
        /// moves to the next step.
        /// </summary>
        public float m_timer;
        public float m_timerLength;
        public PanelState m_panelState;
        #region ////////////////////////////////////////////////////////////   ()  
        public KnowledgeLoadPanel()
        {
            this.LayerType = UILayerType.Normal;
            this.PanelShowType = UIShowType.Normal;
            this.AssetBundleName = "maps_tropic01_ui_knowledgeloadpanel";
            this.AssetName = "KnowledgeLoadPanel.prefab";
            this.HideNeedDestory = true;
        }

        /// <summary>
        /// Resolves the prefab's children by path, so each path must match the prefab's layout. If
        /// one does not, Transform.Find returns null and the later GetComponent or SetActive call
        /// throws. The click listener is added once here, and both bottle effects start hidden so
        /// that Show can turn on the standing one.
        /// </summary>
        public override void Init(GameObject go)
        {
            base.Init(go);
            m_standEffect = Transform.Find("EffectPanel/piaoliuping_stand");
            m_openEffect = Transform.Find("EffectPanel/piaoliuping_qingdao");
            m_button = Transform.Find("EffectPanel/Button").GetComponent<UnityEngine.UI.Button>();
            m_cdImage = Transform.Find("EffectPanel/CDImage");
            m_cdText = Transform.Find("EffectPanel/CDImage/CDText").GetComponent<UnityEngine.UI.Text>();
            m_infoPanel = Transform.Find("KnowledgePanel");
            m_efffectPanel = Transform.Find("EffectPanel");
            m_awardPanel = Transform.Find("AwardPanel");
            m_awardChatPanel = Transform.Find("AwardPanel/biaoqing");
            m_awardStarPanel = Transform.Find("AwardPanel/biaoqingStars");
            m_awardStarRoot = Transform.Find("AwardPanel/biaoqingStars/biaoqing");
            m_awardStarEffect = Transform.Find("AwardPanel/biaoqingStars/xingxing");
            m_awardStarEnd = Transform.Find("AwardPanel/biaoqingStars/starScore");
            m_awardStarNum = Transform.Find("AwardPanel/biaoqingStars/starScore/starNum").GetComponent<UnityEngine.UI.Text>();
            m_awardRoot = Transform.Find("AwardPanel/biaoqing/Icon");
            m_awardEndPos = Transform.Find("AwardPanel/biaoqing/EndPos");
            m_infoTitleText = Transform.Find("KnowledgePanel/TitleText").GetComponent<UnityEngine.UI.Text>();
            m_infoContentText = Transform.Find("KnowledgePanel/ContentText").GetComponent<UnityEngine.UI.Text>();
            m_infoMaskRoot = Transform.Find("KnowledgePanel/Mask");

            m_button.onClick.AddListener(OnClickButton);

            m_standEffect.gameObject.SetActive(false);
            m_openEffect.gameObject.SetActive(false);
        }

        /// <summary>
        /// The coroutine lives on Main and would still call OpenKnowledgeInfo after this panel is
        /// gone, so it is stopped here.
        /// </summary>
        public override void Destroy()
        {
            base.Destroy();

            if (m_delayOpenCoroutine != null)
            {
                TSingletonM<Main>.GetInstance().StopCoroutine(m_delayOpenCoroutine);
                m_delayOpenCoroutine = null;
            }
        }

        /// <summary>
        /// Each listener added here is removed by RemoveNotify with the same handler, so one
        /// showing registers each handler once.
        /// </summary>
        public override void AddNotify()
        {
            base.AddNotify();
            EventDispatcher.AddEventListener<int, int, int>("KnowledgeProxy.MsgRewardStarTweenOver", OnMsgRewardStarTweenOver);
            EventDispatcher.AddEventListener("KnowledgeProxy.KnowledgeFinishDownload", KnowledgeFinishDownload);
            EventDispatcher.AddEventListener<int>("TvInputKeyUp", TvInputKeyUp);
        }

        public override void RemoveNotify()
        {
            base.RemoveNotify();
            EventDispatcher.RemoveEventListener<int, int, int>("KnowledgeProxy.MsgRewardStarTweenOver", OnMsgRewardStarTweenOver);
            EventDispatcher.RemoveEventListener("KnowledgeProxy.KnowledgeFinishDownload", KnowledgeFinishDownload);
            EventDispatcher.RemoveEventListener<int>("TvInputKeyUp", TvInputKeyUp);
        }

        /// <summary>
        /// Key presses are ignored unless UIManager reports this panel as the TV top panel. Every
        /// key code handled here ends in OnClickButton.
        /// </summary>
        private void TvInputKeyUp(int keyCode)
        {
            if (UIManager.GetInstance().TvNeedTopPanel != PanelType.KnowledgeLoadPanel)
                return;

            if (keyCode == 23 || keyCode == 66)
            {
                this.OnClickButton();
            }
            else if (keyCode == 4)
            {
                this.OnClickButton();
            }
        }

        /// <summary>
        /// Resets the panel for a new showing: the standing effect is visible, the gate is open,
        /// the state is None and the info panel is hidden. Both the coroutine and the countdown are
        /// armed.
        /// </summary>
        public override void Show(UIData data, Action showCallback)
        {
            base.Show(data, showCallback);

            m_standEffect.gameObject.SetActive(true);

            m_bCanClick = true;
            m_panelState = PanelState.None;
            m_efffectPanel.gameObject.SetActive(true);
            // The 0.75 pad scale must match the scale-in target in PlayInfoEnter, or the panel
            // would jump size when it opens.
            if (Utils.IsPadPlatform())
            {
                m_infoPanel.localScale = new Vector3(0.75f, 0.75f, 0.75f);
            }
            else
            {
                m_infoPanel.localScale = Vector3.one;
            }
            m_infoPanel.gameObject.SetActive(false);

            var proxy = ProxyManager.GetInstance().GetProxyByType<KnowledgeProxy>();
            // The cooldown overlay is hidden at once when the proxy reports no cooldown left.
            // Otherwise OnUpdate refreshes its text and hides it once the time runs out.
            if (proxy.CdTime <= 0 && m_cdImage.gameObject.activeSelf)
            {
                m_cdImage.gameObject.SetActive(false);
            }

            // Starts a looping effect sound taken from the audio table. OpenKnowledgeInfo stops it
            // with SettingEvent.StopEffectSound.
            EventDispatcher.TriggerEvent<string,string, bool>("SettingEvent.PlayEffectSoundLoop", Utils.GetAssetName(ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(150024).AudioName, AssetSuffixEnum.ogg), ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(150024).AbName, true);

            m_bOpenBottle = false;
            m_fOpenTimeout = 8;

            m_delayOpenCoroutine = TSingletonM<Main>.GetInstance().StartCoroutine(DelayOpenKnowledge());
        }

        /// <summary>
        /// Waits one second and then tries to open. If the gate is already closed by a click, the
        /// call returns at once.
        /// </summary>
        IEnumerator DelayOpenKnowledge()
        {
            yield return new WaitForSeconds(1f);

            OpenKnowledgeInfo();
            yield return 0;
        }

        /// <summary>
        /// Runs every frame. It works out the accelerometer delta, the auto-open countdown, a
        /// once-per-second cooldown label, and then one step of the opening sequence.
        /// </summary>
        public override void OnUpdate(float deltaTime)
        {
            base.OnUpdate(deltaTime);

            new_y = Input.acceleration.y;
            currentDistance = new_y - old_y; 
            old_y = new_y;

            // The countdown only runs while nothing is downloading and the bottle has not opened.
            // In console mode, a reconnect leaves the gate closed without setting m_bDownloading,
            // so after 8 seconds this branch reopens the gate and retries.
            if (m_fOpenTimeout > 0f && !m_bDownloading && !m_bOpenBottle)
            {
                m_fOpenTimeout -= deltaTime;
                if (m_fOpenTimeout <= 0f && !m_bOpenBottle)
                {
                    m_bCanClick = true;
                    OpenKnowledgeInfo();
                }
            }

            // Refreshes the cooldown label about once a second, not every frame.
            m_secondTime += deltaTime;
            if (m_secondTime >= 1f)
            {
                m_secondTime = 0;
                var proxy = ProxyManager.GetInstance().GetProxyByType<KnowledgeProxy>();
                float remainTime = proxy.CdTime;
                if (remainTime <= 0)
                {
                    remainTime = 0;
                    if (m_cdImage.gameObject.activeSelf)
                    {
                        m_cdImage.gameObject.SetActive(false);
                    }
                }
                // The float is cut to whole seconds. For example, 125.7 becomes 125, which shows
                // as 02:05. TimeSpan.Minutes is only the minutes part, so 3725 seconds also shows
                // 02:05.
                System.TimeSpan span = new System.TimeSpan(0, 0, (int)remainTime);
                var time = string.Format("{0:00}:{1:00}", span.Minutes, span.Seconds);
                m_cdText.text = time;
            }
            #region 
            // PlayEffect lasts the 2 seconds set by the caller. At the end it marks the bottle
            // open and starts the info panel entrance.
            if (m_panelState == PanelState.PlayEffect)
            {
                m_timer += deltaTime;
                if (m_timer >= m_timerLength)
                {
                    m_timer = 0;
                    m_bOpenBottle = true;
                    PlayInfoEnter();
                }
            }
            else if (m_panelState == PanelState.PlayEnter)
            {
                // PlayEnter waits out the 1-second scale-in before the title audio starts.
                m_timer += deltaTime;
                if (m_timer >= m_timerLength)
                {
                    m_timer = 0;
                    PlayTitleSound();
                }
            }
            else if (m_panelState == PanelState.PlayTitle)
            {
                // Returns from OnUpdate until the title clip has loaded, so the timer does not
                // count against a length that is not known yet.
                if (!m_bInitTitleSuc)
                    return;
                m_timer += deltaTime;
                if (m_timer >= m_timerLength)
                {
                    m_timer = 0;
                    // m_timerLength is cleared here. The content clip's callback sets it again
                    // together with m_bInitContentSuc.
                    m_timerLength = 0;
                    PlayContentSound();
                }
            }
            else if (m_panelState == PanelState.PlayContent)
            {
                // Clearing m_bInitContentSuc makes every later frame return here, so PlayeInfoOver
                // runs once while the state stays PlayContent.
                if (!m_bInitContentSuc)
                    return;
                m_timer += deltaTime;
                if (m_timer >= m_timerLength)
                {
                    m_bInitContentSuc = false;
                    PlayeInfoOver();
                }
            }
            #endregion
        }

        /// <summary>
        /// Records both statistics points on every call, even when the gate in OpenKnowledgeInfo
        /// rejects the click.
        /// </summary>
        public void OnClickButton()
        {
            OpenKnowledgeInfo();

            DataStatisticsManager.SetPointData("bw_plp_pickup_nop", PointDataType.UV, InterfaceType.ActiveInterFace);
            DataStatisticsManager.SetPointData("bw_plp_pickup_freq", PointDataType.PV, InterfaceType.ActiveInterFace);
        }

        #endregion
        #region /////////////////////////////////////////////   
        /// <summary>
        /// Starts the opening at most once per gate cycle. If the topics module for Tropic01 is not
        /// finished, it sends a console reconnect or shows the download panel. Otherwise it swaps
        /// the bottle effects and enters PlayEffect for 2 seconds.
        /// </summary>
        private void OpenKnowledgeInfo()
        {
            if (!m_bCanClick)
                return;

            // The device vibrates only when ServerConst.IsServerPrineLin returns false.
            if (!ServerConst.IsServerPrineLin())
            {
                Debug.LogError("Hotfix Handheld.Vibrate Handheld.Vibrate Handheld.Vibrate");

                Handheld.Vibrate();
            }

            // The gate closes before the module check, so the download and reconnect paths also
            // leave it closed. KnowledgeFinishDownload or the countdown takes over from there.
            m_bCanClick = false;
            EventDispatcher.TriggerEvent("SettingEvent.StopEffectSound");

            // The status is looked up by the module and map enum names, both lowercased.
            var topicsAssetStatus = ProxyManager.GetInstance().GetProxyByType<AssetModuleProxy>().GetAssetModuleStatus(ResourceLoader.ModuleType.Topics.ToString().ToLower(), ResourceLoader.MapType.Tropic01.ToString().ToLower());
            Debug.LogError("status  ="+topicsAssetStatus);
            if (topicsAssetStatus != AssetModuleStatus.Finish)
            {
                if (AppConst.ConsoleGameMode)
                {
                    var loginProxy = ProxyManager.GetInstance().GetProxyByType<LoginProxy>();
                    loginProxy.ReconnectNetwork();
                    return;
                }

                // The download panel gets three values: the module type, the lowercased map name
                // and 0.
                m_bDownloading = true;
                Debug.LogError("DownLoadPanel");
                UIData data = new UIData();
                data.data = new object[3];
                data.data[0] = ResourceLoader.ModuleType.Topics;
                data.data[1] = ResourceLoader.MapType.Tropic01.ToString().ToLower();
                data.data[2] = 0;
                EventDispatcher.TriggerEvent("ShowUIPanel", PanelType.DownLoadPanel, data);
                return;
            }

            m_standEffect.gameObject.SetActive(false);
            m_openEffect.gameObject.SetActive(true);
            DOTweenAnimation anim = m_openEffect.Find("piaoliuping").GetComponent<DOTweenAnimation>();

            m_timerLength = 2f;
            m_panelState = PanelState.PlayEffect;
            // Plays the opening sound 500 ms after the effect starts.
            TimerHeap.AddTimer(500, 0, new System.Action(() =>
            {
                EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayEffectSound", Utils.GetAssetName(ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(150022).AudioName, AssetSuffixEnum.ogg), ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(150022).AbName);
            }));
        }

        /// <summary>
        /// Called from OnUpdate when PlayEffect ends. It hides the effect panel, fetches the
        /// current knowledge id and calls AddDailyTime once for this opening. It then scales, spins
        /// and fades in the info panel over 1 second and fills in the text and picture.
        /// </summary>
        public void PlayInfoEnter()
        {
            EventDispatcher.TriggerEvent<string,string>("SettingEvent.PlayEffectSound", Utils.GetAssetName(ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(150025).AudioName, AssetSuffixEnum.ogg), ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(150025).AbName);

            m_efffectPanel.gameObject.SetActive(false);
            m_infoPanel.gameObject.SetActive(true);
            var knowledgeProxy = ProxyManager.GetInstance().GetProxyByType<KnowledgeProxy>();
            m_curKnowledgeId = knowledgeProxy.GetCurKnowledgeID();
            knowledgeProxy.AddDailyTime();

            // Starting from zero scale, the panel grows to the platform's scale while it turns a
            // full 360 degrees over the same 1 second that PlayEnter waits.
            m_infoPanel.localScale = Vector3.zero;
            if (Utils.IsPadPlatform())
            {
                m_infoPanel.DOScale(new Vector3(0.75f, 0.75f, 0.75f), 1f).SetEase(Ease.InQuad);
            }
            else
            {
                m_infoPanel.DOScale(Vector3.one, 1f).SetEase(Ease.InQuad);
            }
            m_infoPanel.DORotate(new Vector3(0, 0, 360), 1f, RotateMode.LocalAxisAdd).SetEase(Ease.InQuad);
            m_infoPanel.GetComponent<UnityEngine.UI.Image>().DOFade(1, 1f);

            m_timerLength = 1f;
            m_panelState = PanelState.PlayEnter;

            // The CN table is used for Chinese. Every other language reads the EN table.
            if (LocalizationConfig.GetInstance().GetCurLanguage() == LanguageDefine.CN)
            {
                Knowledge_CNBean bean = ExcelParser.DataMgrBase<Knowledge_CNMgr>.instance.GetDataById(m_curKnowledgeId);
                m_infoTitleText.text = bean.ListTitle;
                m_infoContentText.text = bean.Content;
                InitInfoIcon(bean.Picture1, bean.Picture1ABname);
            }
            else
            {
                Knowledge_ENBean bean = ExcelParser.DataMgrBase<Knowledge_ENMgr>.instance.GetDataById(m_curKnowledgeId);
                m_infoTitleText.text = bean.ListTitle;
                m_infoContentText.text = bean.Content;
                InitInfoIcon(bean.Picture1, bean.Picture1ABname);
            }
        }

        /// <summary>
        /// Starts speaking the title through an event and loads the same clip to learn its length.
        /// For example, a 3.2 s clip gives m_timerLength 3.25, so the content starts about 3.25 s
        /// after the load callback. Both success flags are reset here, so the content step also
        /// waits for its own callback.
        /// </summary>
        public void PlayTitleSound()
        {
            string titleSoundByte = "";
            string titleSoundBytePath = "";
            if (LocalizationConfig.GetInstance().GetCurLanguage() == LanguageDefine.CN)
            {
                Knowledge_CNBean bean = ExcelParser.DataMgrBase<Knowledge_CNMgr>.instance.GetDataById(m_curKnowledgeId);
                titleSoundByte = bean.TitleAudio;
                titleSoundBytePath = bean.TitleABname;
            }
            else
            {
                Knowledge_ENBean bean = ExcelParser.DataMgrBase<Knowledge_ENMgr>.instance.GetDataById(m_curKnowledgeId);
                titleSoundByte = bean.TitleAudio;
                titleSoundBytePath = bean.TitleABname;
            }

            m_timer = 0;
            m_bInitTitleSuc = false;
            m_bInitContentSuc = false;
            m_panelState = PanelState.PlayTitle;

            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", Utils.GetAssetName(titleSoundByte, AssetSuffixEnum.ogg), titleSoundBytePath);



            var loader = TSingleton<ResourceLoader.ResourceManagerNew>.GetInstance();
            loader.LoadAssetAsync<AudioClip>(Utils.GetAssetName(titleSoundByte, AssetSuffixEnum.ogg), titleSoundBytePath, (clip) =>
            {
                m_timerLength = clip.length + 0.05f;
                m_bInitTitleSuc = true;
            });
        }

        /// <summary>
        /// The state is set before the load, so OnUpdate holds at the m_bInitContentSuc check until
        /// the callback gives the clip length.
        /// </summary>
        private void PlayContentSound()
        {
            m_panelState = PanelState.PlayContent;

            if (LocalizationConfig.GetInstance().GetCurLanguage() == LanguageDefine.CN)
            {
                Knowledge_CNBean bean = ExcelParser.DataMgrBase<Knowledge_CNMgr>.instance.GetDataById(m_curKnowledgeId);

                EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", Utils.GetAssetName(bean.ContentAudio, AssetSuffixEnum.ogg), bean.ContentABname);

                var loader = TSingleton<ResourceLoader.ResourceManagerNew>.GetInstance();
                loader.LoadAssetAsync<AudioClip>(Utils.GetAssetName(bean.ContentAudio, AssetSuffixEnum.ogg), bean.ContentABname, (clip) =>
                {
                    m_timerLength = clip.length + 0.05f;
                    m_bInitContentSuc = true;
                });
            }
            else
            {
                Knowledge_ENBean bean = ExcelParser.DataMgrBase<Knowledge_ENMgr>.instance.GetDataById(m_curKnowledgeId);
                EventDispatcher.TriggerEvent<string,string>("SettingEvent.PlaySpeakSound", Utils.GetAssetName(bean.ContentAudio, AssetSuffixEnum.ogg), bean.ContentABname);

                var loader = TSingleton<ResourceLoader.ResourceManagerNew>.GetInstance();
                loader.LoadAssetAsync<AudioClip>(Utils.GetAssetName(bean.ContentAudio, AssetSuffixEnum.ogg), bean.ContentABname, (clip) =>
                {
                    m_timerLength = clip.length + 0.05f;
                    m_bInitContentSuc = true;
                });
            }
        }

        /// <summary>
        /// Called once when the content audio ends. It clears the OceanProxy loading flag and sends
        /// the save request for this id. The panel closes only through OnMsgRewardStarTweenOver.
        /// </summary>
        private void PlayeInfoOver()
        {
            TSingleton<ProxyManager>.GetInstance().GetProxyByType<OceanProxy>().IsLoadingKnowledge = false;

            m_timer = 0;
            TSingleton<ProxyManager>.GetInstance().GetProxyByType<KnowledgeProxy>().OnSaveBottleRequest(m_curKnowledgeId);
        }

        /// <summary>
        /// Restarts the 8-second countdown and ends the download pause. If the sequence has not
        /// started, it runs the same effect start as OpenKnowledgeInfo directly, without checking
        /// m_bCanClick.
        /// </summary>
        private void KnowledgeFinishDownload()
        {
            m_fOpenTimeout = 8;

            m_bDownloading = false;

            Debug.LogError("KnowledgeFinishDownload");
            if (m_panelState != PanelState.None)
                return;
            m_standEffect.gameObject.SetActive(false);
            m_openEffect.gameObject.SetActive(true);
            DOTweenAnimation anim = m_openEffect.Find("piaoliuping").GetComponent<DOTweenAnimation>();
            m_timerLength = 2f;
            m_panelState = PanelState.PlayEffect;
            TimerHeap.AddTimer(500, 0, new System.Action(() =>
            {
                EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayEffectSound", Utils.GetAssetName(ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(150022).AudioName, AssetSuffixEnum.ogg), ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(150022).AbName);
            }));
        }
        /// <summary>
        /// Type 1 plays a reward and then calls itself with the default arguments. Those defaults
        /// have type 0, which takes the closing branch, and any type other than 1 closes at once. A
        /// missing chat row or prefab also goes straight to closing.
        /// </summary>
        private void OnMsgRewardStarTweenOver(int type = 0, int id = 0, int star = 0)
        {
            if (type == 1)
            {
                var proxy = ProxyManager.GetInstance().GetProxyByType<KnowledgeProxy>();
                ChatContent_CNBean bean = ExcelParser.DataMgrBase<ChatContent_CNMgr>.instance.GetDataById(id);
                if (bean == null)
                {
                    OnMsgRewardStarTweenOver();
                }
                else
                {
                    // A star value of 0 plays the chat-icon reward. Any other value plays the star
                    // reward and adds star to the shown count.
                    if (star == 0)
                    {
                        var loader = TSingleton<ResourceLoader.ResourceManagerNew>.GetInstance();
                        // Both the prefab name and its bundle name are built from the chat row's
                        // TextID.
                        var prefabName = "expressiongif" + bean.TextID;
                        var name = Utils.GetAssetName(prefabName, AssetSuffixEnum.prefab);
                        loader.LoadAssetAsync<GameObject>(name, "maps_tropic01_effect_" + prefabName, (prefab) =>
                        {
                            if (prefab == null)
                            {
                                Debug.LogError("KnowledgeLoadPanel.OnMsgRewardStarTweenOver.prefab == null");
                                OnMsgRewardStarTweenOver();
                            }
                            else
                            {
                                m_awardPanel.gameObject.SetActive(true);
                                m_awardChatPanel.gameObject.SetActive(true);
                                m_awardStarPanel.gameObject.SetActive(false);

                                // The icon root is reset to scale 2 at the origin, because an
                                // earlier reward tween leaves it shrunk at the end position.
                                m_awardRoot.localScale = new Vector3(2, 2, 2);
                                m_awardRoot.localPosition = Vector3.zero;

                                GameObject obj = GameObject.Instantiate(prefab);
                                obj.transform.SetParent(m_awardRoot);
                                obj.transform.localScale = Vector3.one;

                                // Puts the instance's renderer on the Top sorting layer with order
                                // 10, so it draws above the panel.
                                Component[] components = obj.GetComponents(typeof(Component));
                                foreach (var comp in components)
                                {
                                    Renderer renderer = comp.GetComponent<Renderer>();
                                    if (renderer)
                                    {
                                        renderer.sortingLayerName = "Top";
                                        renderer.sortingOrder = 10;
                                    }
                                }

                                // After a 1 s delay, the icon moves to the end point, spins twice
                                // and shrinks to zero over 1 s. The 2000 ms timer fires as these
                                // tweens finish.
                                m_awardRoot.DOMove(m_awardEndPos.position, 1).SetEase(Ease.InQuad).SetDelay(1);
                                m_awardRoot.DORotate(new Vector3(0, 0, 2 * 360), 1, RotateMode.LocalAxisAdd).SetEase(Ease.InQuad).SetDelay(1);
                                m_awardRoot.DOScale(Vector3.zero, 1).SetEase(Ease.InQuad).SetDelay(1);
                                TimerHeap.AddTimer(2000, 0, new System.Action(() =>
                                {
                                    m_awardPanel.gameObject.SetActive(false);
                                    OnMsgRewardStarTweenOver();
                                }));
                            }
                        });
                    }
                    else
                    {
                        var loader = TSingleton<ResourceLoader.ResourceManagerNew>.GetInstance();
                        var prefabName = "expressiongif" + bean.TextID;
                        var name = Utils.GetAssetName(prefabName, AssetSuffixEnum.prefab);
                        loader.LoadAssetAsync<GameObject>(name, "maps_tropic01_effect_" + prefabName, (prefab) =>
                        {
                            if (prefab == null)
                            {
                                Debug.LogError("KnowledgeLoadPanel.OnMsgRewardStarTweenOver.prefab == null");
                                OnMsgRewardStarTweenOver();
                            }
                            else
                            {
                                m_awardPanel.gameObject.SetActive(true);
                                m_awardChatPanel.gameObject.SetActive(false);
                                m_awardStarPanel.gameObject.SetActive(true);

                                m_awardStarRoot.localScale = new Vector3(2, 2, 2);
                                m_awardStarRoot.localPosition = Vector3.zero;

                                GameObject obj = GameObject.Instantiate(prefab);
                                obj.transform.SetParent(m_awardStarRoot);
                                obj.transform.localScale = Vector3.one;

                                Component[] components = obj.GetComponents(typeof(Component));
                                foreach (var comp in components)
                                {
                                    Renderer renderer = comp.GetComponent<Renderer>();
                                    if (renderer)
                                    {
                                        renderer.sortingLayerName = "Top";
                                        renderer.sortingOrder = 10;
                                    }
                                }
                                var caiPiao = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(140008);
                                EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", caiPiao.AudioName + ".ogg", caiPiao.AbName);
                                // Timeline: the icon shrinks between 1 s and 1.5 s, and the star
                                // flies from 1.5 s to 3 s. Then the count rises and pulses, and
                                // the panel hides at 4 s.
                                obj.transform.DOScale(Vector3.zero, 0.5f).SetEase(Ease.InExpo).SetDelay(1);

                                // For example, a startNum of 12 with star 3 shows 12 first and
                                // then 15 when the star arrives. The pulse scales up by 0.5 for
                                // 0.2 s and back, over two yoyo loops.
                                var num = proxy.GetRewardStarTweenData.startNum;
                                m_awardStarNum.text = num.ToString();

                                m_awardStarEffect.DOMove(m_awardStarEnd.position, 1.5f).SetEase(Ease.InQuart).SetDelay(1.5f).OnComplete(
                                    () =>
                                    {
                                        num += star;
                                        m_awardStarNum.text = num.ToString();
                                        m_awardStarNum.transform.DOBlendableScaleBy(Vector3.one * 0.5f, 0.2f).SetLoops(2, LoopType.Yoyo);
                                    }
                                    );
                                TimerHeap.AddTimer(4000, 0, new System.Action(() =>
                                {
                                    m_awardPanel.gameObject.SetActive(false);

                                    OnMsgRewardStarTweenOver();
                                }));

                            }
                        });
                    }
                }
            }
            else
            {
                // The closing path shrinks and spins the info panel away over 1 s, opens the main
                // panel with this knowledge id, and hides this panel after 1000 ms, when the tween
                // ends.
                var caiPiao = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(140008);
                EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", caiPiao.AudioName + ".ogg", caiPiao.AbName);
                m_infoPanel.DOScale(Vector3.zero, 1f).SetEase(Ease.InQuad);
                m_infoPanel.DORotate(new Vector3(0, 0, 360), 1f, RotateMode.LocalAxisAdd).SetEase(Ease.InQuad);

                UIData data = new UIData();
                data.data = new object[1] { m_curKnowledgeId };
                EventDispatcher.TriggerEvent("ShowUIPanel", PanelType.KnowledgeMainPanel, data);

                TimerHeap.AddTimer(1000, 0, new System.Action(() =>
                {
                    EventDispatcher.TriggerEvent("HideUIPanel", PanelType.KnowledgeLoadPanel);
                }));
            }
        }
        /// <summary>
        /// Loads the entry's picture prefab and places it under the mask root, keeping local values
        /// rather than world values. If the prefab is missing, an error is logged and no picture is
        /// shown.
        /// </summary>
        public void InitInfoIcon(string iconName, string abName)
        {
            iconName = Common.Utils.GetAssetName(iconName, AssetSuffixEnum.prefab);
            TSingleton<ResourceLoader.ResourceManagerNew>.GetInstance().LoadAssetAsync<GameObject>(iconName, abName, (prefab) =>
            {
                if (prefab == null)
                {
                    Debug.LogError("KnowledgeItem.InitIcon.prefab == null");
                }
                else
                {
                    GameObject obj = GameObject.Instantiate(prefab);
                    obj.transform.SetParent(m_infoMaskRoot, false);
                    obj.SetActive(true);
                    obj.transform.localScale = Vector3.one;
                    obj.transform.localEulerAngles = Vector3.one;
                    obj.transform.localPosition = Vector3.zero;
                }
            });
        }
        #endregion
    }
}
