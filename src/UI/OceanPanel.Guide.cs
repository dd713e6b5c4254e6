/*
 * Runs the ocean panel's step-by-step guide and a few panel reactions to creature, sky-around and
 * task events. OnHandleGuideEvent asks GuideContentProxy which guide step is due, plays that
 * step's voice line and loads an overlay prefab named after the step's GuideEventType.
 * OnHandleFinishGuideFlow later finds that overlay by the same name to hide it or animate it away.
 * Steps ending in _WAITING load nothing; instead they set m_bNeedGuide, m_guideDelay and
 * m_guideDuration. OnHandleGuideFlowUpdate, fed the frame delta, then finishes the proxy's current
 * step once that delay has passed. The remaining methods open the creature watch view or the shop,
 * toggle the info canvases around the sky-around sequence, and update the task reward and progress
 * display.
 */
using System.Collections.Generic;
using DG.Tweening;
using proxy;
using Entity;
using ExcelParser;
using ResourceLoader;
using Core;
using UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UI
{
    public partial class OceanPanel : UIBase
    {
        #region 引导

        /// <summary>
        /// Starts the guide steps the proxy reports as due. The checks form three separate chains:
        /// movement, topic and map button; learn view and garbage; race entrance. One call can
        /// therefore start a step from each chain. Nothing runs while the panel is inactive or once
        /// the whole guide is finished. InitGuideInfo is always called before any
        /// IsNeedEnterGuideFlow query.
        /// </summary>
        public void OnHandleGuideEvent()
        {
            if (!GetActiveSelf())
                return;

            GuideContentProxy guideContentProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<GuideContentProxy>();
            if (guideContentProxy.IsFinishGuide())
                return;

            guideContentProxy.InitGuideInfo();

            // Once the rotate step is finished, every later call hides the guide control again
            // before choosing a new step.
            if (guideContentProxy.IsFinishGuideFlow(GuideEventType.GUIDE_MOVE_ROTATE))
                ActiveGuideControl(false);

            if (guideContentProxy.IsNeedEnterGuideFlow(GuideEventType.GUIDE_MOVE_FORWARD))
            {
                // Clearing m_bFinishGuideFlow lets OnHandleGuideFlowUpdate run again; every branch
                // that starts a step does this.
                m_bFinishGuideFlow = false;

                EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", 
                    TSingleton<LocalizationConfig>.GetInstance().GetVoiceNameWithLanguage(260300), TSingleton<LocalizationConfig>.GetInstance().GetVoiceAssetBundelWithLanguage(260300));

                ForbiddengClick(true);
                ActiveGuideControl(true);
                // Player input stays disabled until the audio-length timer below re-enables it.
                m_inputController.SetValidity(false);
                TSingleton<ResourceManagerNew>.GetInstance().LoadAssetAsync<GameObject>(Common.Utils.GetAssetName("GuideMoveForward", AssetSuffixEnum.prefab), "maps_tropic01_ui_guidemoveforward", (prefab) =>
                {
                    GameObject obj = GameObject.Instantiate(prefab);
                    obj.name = GuideEventType.GUIDE_MOVE_FORWARD.ToString();
                    obj.transform.SetParent(Transform, false);
                    // The overlay is placed at the move button's world position rather than at the
                    // panel origin.
                    obj.transform.position = m_moveBtn.transform.position;

                    string name_cn = TSingleton<LocalizationConfig>.GetInstance().GetVoiceNameWithLanguage(260300);
                    string name_cn_bundle = TSingleton<LocalizationConfig>.GetInstance().GetVoiceAssetBundelWithLanguage(260300);
                    // The clip for the same voice id is loaded here only to read its length;
                    // playback was already requested through the SettingEvent.PlaySpeakSound event
                    // above.
                    TSingleton<ResourceManagerNew>.GetInstance().LoadAssetAsync<AudioClip>(name_cn, name_cn_bundle, (clip_cn) =>
                    {
                        // Falls back to 3 seconds when the clip does not load.
                        float audioLength = 3.0f;
                        if (clip_cn != null)
                        {
                            audioLength = clip_cn.length;
                        }

                        // The cast truncates before the multiply: a 2.6 s clip gives (uint)2.6 =
                        // 2, so input comes back after 2000 ms, not 2600.
                        TimerHeap.AddTimer((uint)(audioLength) * 1000, 0, () =>
                        {
                            m_inputController.SetValidity(true);
                        });
                    });
                });
            }
            else if (guideContentProxy.IsNeedEnterGuideFlow(GuideEventType.GUIDE_MOVE_ROTATE_WAITING))
            {
                // Waiting steps load no prefab; they arm the timed completion that
                // OnHandleGuideFlowUpdate performs after m_guideDelay seconds, here 0.1.
                m_bFinishGuideFlow = false;
                GuideBean guideBean = DataMgrBase<GuideMgr>.instance.GetDataById(204);
                m_bNeedGuide = true;
                m_guideDelay = 0.1f;
                m_guideDuration = 0f;
                // Returning here skips the learn view, garbage and race entrance chains below for
                // this call.
                return;
            }
            else if (guideContentProxy.IsNeedEnterGuideFlow(GuideEventType.GUIDE_MOVE_ROTATE))
            {
                if (!GetActiveSelf())
                    return;

                m_bFinishGuideFlow = false;
                EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", 
                    TSingleton<LocalizationConfig>.GetInstance().GetVoiceNameWithLanguage(260400), TSingleton<LocalizationConfig>.GetInstance().GetVoiceAssetBundelWithLanguage(260400));

                // The overlay is parented to the panel and named after the step so that
                // OnHandleFinishGuideFlow can find it with Transform.Find.
                TSingleton<ResourceManagerNew>.GetInstance().LoadAssetAsync<GameObject>(Common.Utils.GetAssetName("GuideMoveRotate", AssetSuffixEnum.prefab), "maps_tropic01_ui_guidemoverotate", (prefab) =>
                {
                    if (prefab == null)
                        return;

                    GameObject obj = GameObject.Instantiate(prefab);
                    obj.name = GuideEventType.GUIDE_MOVE_ROTATE.ToString();
                    obj.transform.SetParent(Transform, false);
                });
            }
            else if (guideContentProxy.IsNeedEnterGuideFlow(GuideEventType.GUIDE_TOPIC_CLOSETO_WAITING))
            {
                m_bFinishGuideFlow = false;
                GuideBean guideBean = DataMgrBase<GuideMgr>.instance.GetDataById(201);
                m_bNeedGuide = true;
                // A one-second delay: with frames of about 0.016 s, OnHandleGuideFlowUpdate
                // finishes this step on roughly the 63rd frame, since 63 × 0.016 = 1.008.
                m_guideDelay = 1.0f;
                m_guideDuration = 0f;
            }
            else if (guideContentProxy.IsNeedEnterGuideFlow(GuideEventType.GUIDE_TOPIC_CLOSETO))
            {
                if (!GetActiveSelf())
                    return;

                m_bFinishGuideFlow = false;

                // The topic mask is created hidden and appears only through the 2000 ms timer
                // below, after the player motion and camera have been switched.
                TSingleton<ResourceManagerNew>.GetInstance().LoadAssetAsync<GameObject>(Common.Utils.GetAssetName("GuideTopicMask", AssetSuffixEnum.prefab), "maps_tropic01_ui_guidetopicmask", (prefab) =>
                {
                    if (prefab == null)
                        return;

                    GameObject topicMask = GameObject.Instantiate(prefab);
                    topicMask.name = GuideEventType.GUIDE_TOPIC_CLOSETO.ToString();
                    topicMask.transform.SetParent(Transform, false);
                    topicMask.transform.localPosition = Vector3.zero;
                    topicMask.gameObject.SetActive(false);

                    ForbiddengClick(true);
                    ActiveGuideControl(false);
                    MyselfEntity myself = OceanWorldManager.GetInstance().MyselfEntity;
                    // The player is put into the guide idle motion and the camera into the guide
                    // state aimed at the target topic; the myself reference is captured for the
                    // click handler.
                    myself.ChangeMotionState("StateGuideIdle");
                    OceanCameraController.GetInstance().ChangeCameraState(CameraStates.GuideMoveToTargetTopic, myself);

                    // Clicking the mask brings back the three info canvases, makes the mask
                    // invisible, hides its finger hint, then sends Jump2TopicReq with fixed
                    // arguments.
                    EventTriggerListener.Get(topicMask).onClick = delegate (PointerEventData data)
                    {
                        // Clicks are ignored while the player's motion state is
                        // AutoMoveToEntrance.
                        if (myself.CurrentMotionState == "AutoMoveToEntrance")
                            return;

                        PlayBtnAudio();
                        m_fishInfoCanvas.gameObject.SetActive(true);
                        m_layerInfoCanvas.gameObject.SetActive(true);
                        m_plantInfoCanvas.gameObject.SetActive(true);

                        // Clearing the color leaves the mask object in place but invisible.
                        topicMask.GetComponent<Image>().color = Color.clear;
                        topicMask.transform.Find("finger_click").gameObject.SetActive(false);

                        OceanWorldManager.GetInstance().MyselfEntity.Jump2TopicReq(112, true);
                    };

                    // After 2000 ms the voice plays, the mask is shown and clicks are allowed
                    // again, while the info canvases are hidden for as long as the mask is up.
                    TimerHeap.AddTimer(2000, 0, () =>
                    {
                        EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", 
                            TSingleton<LocalizationConfig>.GetInstance().GetVoiceNameWithLanguage(260700), TSingleton<LocalizationConfig>.GetInstance().GetVoiceAssetBundelWithLanguage(260700));

                        topicMask.gameObject.SetActive(true);
                        ForbiddengClick(false);
                        m_fishInfoCanvas.gameObject.SetActive(false);
                        m_layerInfoCanvas.gameObject.SetActive(false);
                        m_plantInfoCanvas.gameObject.SetActive(false);
                    });
                });
            }
            else if (guideContentProxy.IsNeedEnterGuideFlow(GuideEventType.GUIDE_SHOW_MAPBUTTON))
            {
                m_bFinishGuideFlow = false;

                // If the rotate overlay is still present and active, it is hidden before the map
                // hint is added.
                Transform tfmp = Transform.Find(GuideEventType.GUIDE_MOVE_ROTATE.ToString());
                if (tfmp != null)
                {
                    if (tfmp.gameObject.activeSelf)
                        tfmp.gameObject.SetActive(false);
                }

                // Here the voice is requested inside the load callback, so it plays only when the
                // prefab actually loaded.
                TSingleton<ResourceManagerNew>.GetInstance().LoadAssetAsync<GameObject>(Common.Utils.GetAssetName("GuideMapFinger", AssetSuffixEnum.prefab), "maps_tropic01_ui_guidemapfinger", (prefab) =>
                {
                    if (prefab == null)
                        return;

                    EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", 
                        TSingleton<LocalizationConfig>.GetInstance().GetVoiceNameWithLanguage(260800), TSingleton<LocalizationConfig>.GetInstance().GetVoiceAssetBundelWithLanguage(260800));

                    GameObject obj = GameObject.Instantiate(prefab);
                    obj.name = GuideEventType.GUIDE_SHOW_MAPBUTTON.ToString();
                    // Parented under the map button, so OnHandleFinishGuideFlow looks for it there
                    // and not under the panel.
                    obj.transform.SetParent(m_mapBtn.transform, false);
                    obj.transform.localPosition = Vector3.zero;
                    obj.gameObject.SetActive(true);
                });
            }

            // Second chain: it is checked even when a step from the first chain started in this
            // same call.
            if (guideContentProxy.IsNeedEnterGuideFlow(GuideEventType.GUIDE_OCEAN_LEARNVIEW_WAITING))
            {
                m_bFinishGuideFlow = false;
                GuideBean guideBean = DataMgrBase<GuideMgr>.instance.GetDataById(213);
                m_bNeedGuide = true;
                // A 7-second delay before OnHandleGuideFlowUpdate completes this waiting step;
                // that count only advances while the map button is active.
                m_guideDelay = 7.0f;
                m_guideDuration = 0f;
            }
            else if (guideContentProxy.IsNeedEnterGuideFlow(GuideEventType.GUIDE_OCEAN_LEARNVIEW))
            {
                if (!GetActiveSelf())
                    return;

                m_bFinishGuideFlow = false;
                EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", 
                    TSingleton<LocalizationConfig>.GetInstance().GetVoiceNameWithLanguage(260500), TSingleton<LocalizationConfig>.GetInstance().GetVoiceAssetBundelWithLanguage(260500));

                // The waiting panel stays open during the intro and is closed by the audio-length
                // timer further down.
                WaitingPanel.Open(4, true, 4);
                TSingleton<ResourceManagerNew>.GetInstance().LoadAssetAsync<GameObject>(Common.Utils.GetAssetName("GuideLearnView", AssetSuffixEnum.prefab), "maps_tropic01_ui_guidelearnview", (prefab) =>
                {
                    if (prefab == null)
                        return;

                    GameObject guideObj = GameObject.Instantiate(prefab);
                    guideObj.name = GuideEventType.GUIDE_OCEAN_LEARNVIEW.ToString();
                    guideObj.transform.SetParent(Transform, false);

                    // ImgCN, ImgEN and finger_click start hidden and are turned on only by the
                    // zero-delay timer below.
                    GameObject imgCn = guideObj.transform.Find("ImgCN").gameObject;
                    GameObject imgEn = guideObj.transform.Find("ImgEN").gameObject;
                    GameObject effect = guideObj.transform.Find("finger_click").gameObject;
                    imgCn.SetActive(false);
                    imgEn.SetActive(false);
                    effect.SetActive(false);

                    // Intro animation for the background: it scales from 0 to 1 and spins to 360
                    // degrees over 0.5 s.
                    Transform bgTrans = guideObj.transform.Find("Image");
                    bgTrans.localScale = Vector3.zero;
                    bgTrans.DOScale(Vector3.one, 0.5f).SetEase(Ease.Linear);
                    bgTrans.DORotate(new Vector3(0, 0, 360f), 0.5f, RotateMode.Fast).SetEase(Ease.Linear);
                    bgTrans.GetComponent<Image>().DOFade(0f, 0.3f).SetEase(Ease.Linear).PlayBackwards();

                    // Scheduled with zero delay. It shows ImgCN when the current language is CN
                    // and ImgEN otherwise, shows the finger hint, and makes the whole overlay
                    // clickable.
                    TimerHeap.AddTimer(0, 0, () =>
                    {
                        if (TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage() == LanguageDefine.CN)
                            imgCn.SetActive(true);
                        else
                            imgEn.SetActive(true);

                        effect.SetActive(true);

                        // A click hides the text and hint, reports GUIDE_OCEAN_LEARNVIEW as
                        // finished through the GuideContentProxy.MsgFinishGuideStep event, and
                        // then calls TaskGuide.
                        guideObj.AddComponent<Button>().onClick.AddListener(() =>
                        {
                            imgCn.SetActive(false);
                            imgEn.SetActive(false);
                            effect.SetActive(false);

                            EventDispatcher.TriggerEvent<GuideEventType>("GuideContentProxy.MsgFinishGuideStep", GuideEventType.GUIDE_OCEAN_LEARNVIEW);

                            TaskGuide();
                        });

                        string name_cn = TSingleton<LocalizationConfig>.GetInstance().GetVoiceNameWithLanguage(260500);
                        string name_cn_bundle = TSingleton<LocalizationConfig>.GetInstance().GetVoiceAssetBundelWithLanguage(260500);
                        TSingleton<ResourceManagerNew>.GetInstance().LoadAssetAsync<AudioClip>(name_cn, name_cn_bundle, (clip_cn) =>
                        {
                            float audioLength = 3.0f;
                            if (clip_cn != null)
                            {
                                audioLength = clip_cn.length;
                            }

                            // The waiting panel closes 0.8 s before the voice ends, truncated to
                            // whole seconds: the 3 s fallback gives (uint)2.2 = 2, so 2000 ms.
                            TimerHeap.AddTimer((uint)(audioLength - 0.8f) * 1000, 0, () =>
                            {
                                WaitingPanel.Close(false);
                            });
                        });
                    });
                });
            }
            else if (guideContentProxy.IsNeedEnterGuideFlow(GuideEventType.GUIDE_GARBAGE_CLOSETO))
            {
                if (!GetActiveSelf())
                    return;

                m_bFinishGuideFlow = false;

                // Same mask flow as the topic step, but the player switches to the
                // TransitionForCancelTransform motion and the guide control is left as it is.
                TSingleton<ResourceManagerNew>.GetInstance().LoadAssetAsync<GameObject>(Common.Utils.GetAssetName("GuideTopicMask", AssetSuffixEnum.prefab), "maps_tropic01_ui_guidetopicmask", (prefab) =>
                {
                    if (prefab == null)
                        return;

                    GameObject topicMask = GameObject.Instantiate(prefab);
                    topicMask.name = GuideEventType.GUIDE_GARBAGE_CLOSETO.ToString();
                    topicMask.transform.SetParent(Transform, false);
                    topicMask.transform.localPosition = Vector3.zero;
                    topicMask.gameObject.SetActive(false);

                    ForbiddengClick(true);
                    MyselfEntity myself = OceanWorldManager.GetInstance().MyselfEntity;
                    myself.ChangeMotionState("TransitionForCancelTransform");
                    OceanCameraController.GetInstance().ChangeCameraState(CameraStates.GuideMoveToTargetTopic, myself);

                    EventTriggerListener.Get(topicMask).onClick = delegate (PointerEventData data)
                    {
                        PlayBtnAudio();
                        m_fishInfoCanvas.gameObject.SetActive(true);
                        m_layerInfoCanvas.gameObject.SetActive(true);
                        m_plantInfoCanvas.gameObject.SetActive(true);

                        topicMask.GetComponent<Image>().color = Color.clear;
                        topicMask.transform.Find("finger_click").gameObject.SetActive(false);

                        // The click acts on the GarbageItemDic entry stored under key 0.
                        OceanWorldManager.GetInstance().GarbageItemDic[0].ClickGarbage();
                    };

                    TimerHeap.AddTimer(2000, 0, () =>
                    {
                        EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", 
                            TSingleton<LocalizationConfig>.GetInstance().GetVoiceNameWithLanguage(260700), TSingleton<LocalizationConfig>.GetInstance().GetVoiceAssetBundelWithLanguage(260700));

                        topicMask.gameObject.SetActive(true);
                        ForbiddengClick(false);
                        m_fishInfoCanvas.gameObject.SetActive(false);
                        m_layerInfoCanvas.gameObject.SetActive(false);
                        m_plantInfoCanvas.gameObject.SetActive(false);
                    });
                });
            }

            // Third chain, checked independently of the two above; its finger hint is parented
            // under the race button.
            if (guideContentProxy.IsNeedEnterGuideFlow(GuideEventType.GUIDE_RACE_ENTRANCE))
            {
                m_bFinishGuideFlow = false;
                TSingleton<ResourceManagerNew>.GetInstance().LoadAssetAsync<GameObject>(Common.Utils.GetAssetName("GuideMapFinger", AssetSuffixEnum.prefab), "maps_tropic01_ui_guidemapfinger", (prefab) =>
                {
                    if (prefab == null)
                        return;

                    GameObject obj = GameObject.Instantiate(prefab);
                    obj.name = GuideEventType.GUIDE_RACE_ENTRANCE.ToString();
                    obj.transform.SetParent(m_RaceBtn.transform, false);
                    obj.transform.localPosition = Vector3.zero;
                    obj.gameObject.SetActive(true);
                });
            }
        }

        /// <summary>
        /// Tears down the UI of a finished guide step. Some ids get step-specific cleanup first;
        /// then, for four of the steps, the overlays parented to the panel are hidden together.
        /// </summary>
        public void OnHandleFinishGuideFlow(GuideEventType id)
        {
            // Finishing the rotate step re-enables clicks, hides the guide control and plays a
            // follow-up voice line.
            if (id == GuideEventType.GUIDE_MOVE_ROTATE)
            {
                ForbiddengClick(false);
                ActiveGuideControl(false);
                EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", 
                    TSingleton<LocalizationConfig>.GetInstance().GetVoiceNameWithLanguage(260410), TSingleton<LocalizationConfig>.GetInstance().GetVoiceAssetBundelWithLanguage(260410));
            }
            else if (id == GuideEventType.GUIDE_OCEAN_LEARNVIEW)
            {
                // Reverse of the intro animation: fade out, rotate to 180 degrees and shrink to
                // zero. The overlay is deactivated only when the scale tween completes.
                Transform tfm = Transform.Find(id.ToString());
                if (tfm != null)
                {
                    Transform bgTrans = tfm.transform.Find("Image");
                    bgTrans.GetComponent<Image>().DOFade(0f, 0.3f).SetEase(Ease.Linear);
                    bgTrans.DORotate(new Vector3(0f, 0f, 180f), 0.5f, RotateMode.Fast).SetEase(Ease.Linear);
                    bgTrans.DOScale(Vector3.zero, 0.5f).SetEase(Ease.Linear).OnComplete(() =>
                    {
                        tfm.gameObject.SetActive(false);
                    });
                }
            }
            else if (id == GuideEventType.GUIDE_SHOW_MAPBUTTON)
            {
                // Of the steps handled here, only this one and the race entrance set
                // m_bFinishGuideFlow. That stops OnHandleGuideFlowUpdate until a newly started
                // step clears it again.
                m_bFinishGuideFlow = true;
                Transform tfm = m_mapBtn.transform.Find(id.ToString());
                if (tfm != null)
                {
                    tfm.gameObject.SetActive(false);
                }
            }
            else if (id == GuideEventType.GUIDE_TOPIC_CLOSETO)
            {
                // The topic mask flow hid the info canvases; finishing the step restores them.
                m_fishInfoCanvas.gameObject.SetActive(true);
                m_layerInfoCanvas.gameObject.SetActive(true);
                m_plantInfoCanvas.gameObject.SetActive(true);
            }
            else if (id == GuideEventType.GUIDE_RACE_ENTRANCE)
            {
                m_bFinishGuideFlow = true;
                Transform tfm = m_RaceBtn.transform.Find(id.ToString());
                if (tfm != null)
                {
                    tfm.gameObject.SetActive(false);
                }

            }

            // For these four steps, each of the four named overlays directly under the panel is
            // deactivated. Transform.Find returns null for overlays that were never created, and
            // those are skipped.
            if (id == GuideEventType.GUIDE_MOVE_FORWARD ||
                id == GuideEventType.GUIDE_MOVE_ROTATE ||
                id == GuideEventType.GUIDE_OCEAN_LEARNVIEW ||
                id == GuideEventType.GUIDE_TOPIC_CLOSETO)
            {
                List<string> nameList = new List<string>();
                nameList.Add(GuideEventType.GUIDE_MOVE_FORWARD.ToString());
                nameList.Add(GuideEventType.GUIDE_MOVE_ROTATE.ToString());
                nameList.Add(GuideEventType.GUIDE_OCEAN_LEARNVIEW.ToString());
                nameList.Add(GuideEventType.GUIDE_TOPIC_CLOSETO.ToString());
                for (int i = 0; i < nameList.Count; i++)
                {
                    Transform tfm = Transform.Find(nameList[i]);
                    if (tfm != null)
                    {
                        tfm.gameObject.SetActive(false);
                    }
                }
            }
        }

        #endregion

        #region 水族箱生物详情

        /// <summary>
        /// Opens the watch view for the creature stored in OceanWorldManager.creatureId. It does so
        /// only while OceanPanel is the top panel and the entity exists; otherwise it does nothing.
        /// </summary>
        void WatchCreature()
        {
            if (TSingletonM<UIManager>.GetInstance().CurTopPanel != PanelType.OceanPanel)
                return;

            var entity = TSingleton<CreatureEntityManager>.GetInstance().GetEntityById((uint)OceanWorldManager.GetInstance().creatureId);
            if (entity != null)
            {
                // An unlocked creature is watched and the stored id is reset to 0. A locked one
                // keeps its creatureId and shows a ParentCheckPanel, whose yes callback opens the
                // shop.
                if (TSingleton<ProxyManager>.GetInstance().GetProxyByType<PurchaseProxy>().IsUnlockCreature(OceanWorldManager.GetInstance().creatureId))
                {
                    MyselfEntity myselfEntity = OceanWorldManager.GetInstance().MyselfEntity;
                    myselfEntity.WatchCreature(entity);
                    OceanWorldManager.GetInstance().creatureId = 0;
                }
                else
                {
                    UnityAction yesCallback = () =>
                    {
                        EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.ShopPanel, new UIData());
                    };
                    UIData uiData = new UIData();
                    // The panel data is an object array holding a fixed value followed by the yes
                    // callback.
                    uiData.data = new object[] { 82, yesCallback };
                    EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.ParentCheckPanel, uiData);
                }
            }
        }
        #endregion

        #region FinishLoadFish
        /// <summary>
        /// Acts only when creatureId is non-zero. An unlocked creature is watched and its id
        /// cleared; a locked one opens the shop directly, without the ParentCheckPanel step that
        /// WatchCreature uses.
        /// </summary>
        void FinishLoadFish()
        {
            if (TSingletonM<UIManager>.GetInstance().CurTopPanel != PanelType.OceanPanel)
                return;

            if (OceanWorldManager.GetInstance().creatureId != 0)
            {
                if (TSingleton<ProxyManager>.GetInstance().GetProxyByType<PurchaseProxy>().IsUnlockCreature(OceanWorldManager.GetInstance().creatureId))
                {
                    var entity = TSingleton<CreatureEntityManager>.GetInstance().GetEntityById((uint)OceanWorldManager.GetInstance().creatureId);
                    MyselfEntity myselfEntity = OceanWorldManager.GetInstance().MyselfEntity;
                    myselfEntity.WatchCreature(entity);
                    OceanWorldManager.GetInstance().creatureId = 0;
                }
                else
                {
                    EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.ShopPanel, new UIData());
                }
            }


        }
        #endregion

        /// <summary>
        /// Per-frame timer for the _WAITING steps. It advances only while the flow is unfinished,
        /// m_bContinueGuide is set and the map button is active. Once m_guideDuration reaches
        /// m_guideDelay, it finishes the proxy's CurGuideFlow in both the panel and the proxy, then
        /// disarms the timer and zeroes both fields.
        /// </summary>
        void OnHandleGuideFlowUpdate(float deltaTime)
        {
            if (m_bFinishGuideFlow)
                return;

            if (!m_bContinueGuide)
                return;

            if (!m_mapBtn.gameObject.activeSelf)
                return;

            if (m_bNeedGuide)
            {
                // Example: with m_guideDelay 0.1 and 0.04 s frames, the totals run 0.04, 0.08,
                // 0.12, so the step finishes on the third frame.
                m_guideDuration += deltaTime;
                if (m_guideDuration >= m_guideDelay)
                {
                    GuideEventType curGuideFlow = TSingleton<ProxyManager>.GetInstance().GetProxyByType<GuideContentProxy>().CurGuideFlow;
                    // CurGuideFlow is read once before either call, so the panel cleanup and the
                    // proxy act on the same step.
                    OnHandleFinishGuideFlow(curGuideFlow);
                    TSingleton<ProxyManager>.GetInstance().GetProxyByType<GuideContentProxy>().OnHandleFinishGuideStep(curGuideFlow);
                    m_bNeedGuide = false;
                    m_guideDelay = 0f;
                    m_guideDuration = 0f;
                }
            }
        }

        /// <summary>
        /// Hides the three info canvases while the sky-around sequence plays; OnFinishSkyAround
        /// shows them again, along with the setting and VIP buttons.
        /// </summary>
        void OnStartSkyAround()
        {
            m_fishInfoCanvas.gameObject.SetActive(false);
            m_plantInfoCanvas.gameObject.SetActive(false);
            m_layerInfoCanvas.gameObject.SetActive(false);
        }

        void OnFinishSkyAround()
        {
            m_fishInfoCanvas.gameObject.SetActive(true);
            m_plantInfoCanvas.gameObject.SetActive(true);
            m_layerInfoCanvas.gameObject.SetActive(true);

            m_settingBtn.gameObject.SetActive(true);
            m_vipBtn.gameObject.SetActive(true);
        }

        /// <summary>
        /// Stores the reward count from the task table in taskRwdNum, updates the shell for the
        /// task's slot and shows the reward. The ShowTaskReward callback then hides that slot's
        /// star effect and the progress text.
        /// </summary>
        void TaskReward(int taskId)
        {
            taskRwdNum = ExcelParser.DataMgrBase<TaskMgr>.instance.GetDataById(taskId).RewardNum;
            TaskProxy tp = TSingleton<ProxyManager>.GetInstance().GetProxyByType<TaskProxy>();
            int taskIndex = tp.GetTaskIndexByTaskId(taskId);
            ChangeShellState(taskIndex);
            ShowTaskReward(taskIndex, () =>
            {
                HideTaskEffStar(taskIndex);
                ShowTaskProgressDesc(false);

                // The last slot hides the task list instead of playing task audio: with 3 entries
                // in TaskStateDic1, index 2 is the last.
                if (taskIndex == tp.TaskStateDic1.Count - 1)
                    __OnClickTaskListHideBtn();
                else
                    PlayTaskAudio();
            });
        }

        void TaskOneUpdate(int taskId)
        {
            // 等待任务奖励点击
            if (m_taskRwdImg.activeSelf)
                return;

            TaskProxy tp = TSingleton<ProxyManager>.GetInstance().GetProxyByType<TaskProxy>();
            // A completion id that differs from CurTaskId is logged as an error and ignored, and
            // the progress text stays unchanged.
            if (taskId != tp.CurTaskId)
            {
                Debug.LogError("***********当前完成id与执行中id不一致:" + taskId + ":" + tp.CurTaskId);
                return;
            }

            ShowTaskProgressDesc(true);
        }

        /// <summary>
        /// Refreshes the task note state and hides the progress description.
        /// </summary>
        void TaskAllUpdate()
        {
            ChangeTaskNoteState();
            ShowTaskProgressDesc(false);
        }
    }
}
