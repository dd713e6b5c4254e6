/*
 * Turns TV remote key events into character movement, sword-aim indicators and on-screen button
 * navigation for the ocean panel, and runs a four-step TV onboarding guide. Each key is handled in
 * phases: key-down starts moving or turning, long-press keeps moving, and key-up stops the motion,
 * navigates the confirm dialog, the task dialog or the button row, and handles back and menu. The
 * m_bIsControlUI flag switches between steering the character and moving a highlight across
 * m_tvButtonSelectList, and it also sets OceanProxy.IsCanTrigger. The guide steps are chained by
 * voice clips: each clip's length schedules a timer that saves progress, hides the panel and
 * queues the next step after a short delay.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using proxy;
using Core;

namespace UI
{
    public partial class OceanPanel : UIBase
    {
        /// 获取可选的课题ID
        private int GetAvaliableTopicId()
        {
            // In trial mode the topic comes from the comma-separated Subject list of the trial row
            // for the current map. Otherwise it is drawn from the keys of the point manager's
            // topic dictionary.
            PurchaseProxy pp = TSingleton<ProxyManager>.GetInstance().GetProxyByType<PurchaseProxy>();
            if (pp.isInTrail)
            {
                int mapId = OceanWorldManager.GetInstance().MapId;
                Trail_NewBean bean = ExcelParser.DataMgrBase<Trail_NewMgr>.instance.GetDataById(mapId);
                string[] subjectFreeLst = bean.Subject.Split(',');
                if (subjectFreeLst.Length <= 0)
                {
                    Debug.Log("错误:当前地图试用课题长度" + subjectFreeLst.Length);
                    return 0;
                }

                // UnityEngine.Random.Range with int arguments excludes the upper bound, so every
                // list entry can be picked. For example, "3,7,9" yields index 0, 1 or 2.
                int subjectIndex = UnityEngine.Random.Range(0, subjectFreeLst.Length);
                string subjectId = subjectFreeLst[subjectIndex];

                // Each Subject entry must be a plain integer string, because Convert.ToInt32
                // throws a FormatException on anything else.
                return Convert.ToInt32(subjectId);
            }
            else
            {
                OceanPointManager pm = OceanWorldManager.GetInstance().PointManager;
                // The topic dictionary must hold at least one point. With a count of 0 the range
                // returns 0, and indexing the empty key array throws.
                int iTopicNum = pm.TopicPointDic.Count;
                int iRandom = UnityEngine.Random.Range(0, iTopicNum);
                int[] tbIds = new int[iTopicNum];
                // The keys are copied into an array so that one can be taken by the random
                // position, since dictionary keys cannot be indexed directly.
                pm.TopicPointDic.Keys.CopyTo(tbIds, 0);
                return tbIds[iRandom];
            }
        }

        private void SetActivityBtn()
        {
        }

        #region TV版事件处理

        /// <summary>
        /// 电视遥控器DOWN事件处理
        /// </summary>
        /// <param name="keyCode">遥控器按键值</param>
        void TvInputKeyDown(int keyCode)
        {
            // While another panel is on top, the key is not handled here. Clearing
            // m_bCanDealUpEvent makes TvInputKeyUp drop the matching release. While the
            // back-to-quit window is open (m_fQuitDelay above 0), the flag is left as it was.
            if (UIManager.GetInstance().TvNeedTopPanel != PanelType.OceanPanel)
            {
                if (m_fQuitDelay <= 0)
                {
                    // 当前界面没有上浮的时候，两个知识系统界面是打开的情况下需要设置不能处理up事件
                    m_bCanDealUpEvent = false;
                }
                return;
            }
            m_bCanDealUpEvent = true;

            // The confirm and task dialogs react only on key-up, so key-down does nothing while
            // either one is visible.
            if (confirmView.gameObject.activeSelf)
            {
                return;
            }

            if (m_taskAvailable.gameObject.activeSelf)
            {
                return;
            }

            if ((int)TvKeyCode.keyEnter == keyCode ||
                (int)TvKeyCode.keyCenter == keyCode)
            {
                // In character mode, OK or centre shows sword indicator 0, calls __OnClickDown and
                // starts moving with __OnMove(1f). In UI mode the highlighted button is acted on
                // at key-up instead.
                if (!m_bIsControlUI)
                {
                    _SetUISwordSelect(0);
                    __OnClickDown();
                    __OnMove(1f);
                }
            }
            else if ((int)TvKeyCode.keyUp <= keyCode &&
                     (int)TvKeyCode.keyRight >= keyCode)
            {
                // The range test treats every code from keyUp to keyRight as a direction. The four
                // branches below pick one of them, and no vector is set for any other code in that
                // range.
                if (!m_bIsControlUI)
                {
                    if ((int)TvKeyCode.keyUp == keyCode)
                    {
                        // Vertical input uses 0.6 and horizontal input uses 1. Sword indicators 1
                        // to 4 stand for up, down, left and right.
                        m_tvInputVct.Set(0, 0.6f);
                        _SetUISwordSelect(1);
                    }
                    else if ((int)TvKeyCode.keyDown == keyCode)
                    {
                        m_tvInputVct.Set(0, -0.6f);
                        _SetUISwordSelect(2);
                    }
                    else if ((int)TvKeyCode.keyLeft == keyCode)
                    {
                        m_tvInputVct.Set(-1f, 0);
                        _SetUISwordSelect(3);
                    }
                    else if ((int)TvKeyCode.keyRight == keyCode)
                    {
                        m_tvInputVct.Set(1f, 0);
                        _SetUISwordSelect(4);
                    }

                    // bIsLongPress stays true until TvInputKeyUp clears it on the next release.
                    bIsLongPress = true;
                    __OnRotation(m_tvInputVct);
                }
            }
        }

        /// <summary>
        /// 电视遥控器LONG PRESS事件处理
        /// </summary>
        /// <param name="keyCode">遥控器按键值</param>
        void TvInputKeyLongPress(int keyCode)
        {
            if (UIManager.GetInstance().TvNeedTopPanel != PanelType.OceanPanel)
            {
                return;
            }

            if (confirmView.gameObject.activeSelf)
            {
                return;
            }

            if (m_taskAvailable.gameObject.activeSelf)
            {
                return;
            }

            // Long press repeats only the forward move, and only for OK or centre in character
            // mode. Direction keys are not handled on long press.
            if (!m_bIsControlUI)
            {
                if ((int)TvKeyCode.keyEnter == keyCode ||
                    (int)TvKeyCode.keyCenter == keyCode)
                {
                    __OnMove(1f);
                }
            }
        }

        /// <summary>
        /// 电视遥控器UP事件处理
        /// </summary>
        /// <param name="keyCode">遥控器按键值</param>
        void TvInputKeyUp(int keyCode)
        {
            // The flag is cleared before any early return, so a release always ends the long-press
            // state, even when another panel is on top.
            bIsLongPress = false;

            if (UIManager.GetInstance().TvNeedTopPanel != PanelType.OceanPanel)
            {
                // When the knowledge system panel is on top, releasing a direction key stops the
                // character at once. This is needed because the ocean-panel branch below, which
                // calls __OnStopRotation, is skipped.
                if ((int)TvKeyCode.keyUp <= keyCode &&
                      (int)TvKeyCode.keyRight >= keyCode)
                {
                    if (UIManager.GetInstance().TvNeedTopPanel == PanelType.KnowledgeSystemPanel)
                    {
                        // 知识系统界面如何后退到ocean界面主角继续运动
                        StopMoveImmediately();
                    }
                }

                if (!m_bCanDealUpEvent)
                {
                    return;  // 电视遥控狗牙bug
                }

                // A back release while m_fQuitDelay is still positive quits the application. This
                // branch runs only when the ocean panel is not the top panel.
                if ((int)TvKeyCode.keyBack == keyCode &&
                  m_fQuitDelay > 0)
                {
                    if (ChannelConst.IsOpenChannel())
                    {
                        if (SdkChanelUnityManager.GetInstance().IsSDKInited())
                        {
                        }
                    }
                    Application.Quit();
                }

                return;
            }

            // A release whose key-down was swallowed while another panel was on top is dropped
            // here as well.
            if (!m_bCanDealUpEvent)
            {
                return;  // 电视遥控狗牙bug
            }

            if ((int)TvKeyCode.keyEnter == keyCode ||
                (int)TvKeyCode.keyCenter == keyCode)
            {
                if (confirmView.gameObject.activeSelf)
                {
                    // In the confirm dialog, index 0 is cancel and 1 is confirm, as set by left
                    // and right below.
                    if (0 == m_iSelectConfirmIdx)
                    {
                        OnClickCancel();
                    }
                    else
                    {
                        OnClickConfirm();
                    }
                    return;
                }

                if (!m_bIsControlUI)
                {
                    _SetUISwordSelect(-1);
                    __OnCancelMove();
                }
                else
                {
                    // 知识加载时不响应按下事件
                    OceanProxy oceanProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<OceanProxy>();
                    // While knowledge is loading, OK in UI mode does nothing. Otherwise the action
                    // at the highlighted index runs, so m_tvButtonActionList must line up index
                    // for index with m_tvButtonSelectList.
                    if(oceanProxy.IsLoadingKnowledge)
                    {
                        return;
                    }
                    m_tvButtonActionList[m_iSelectUIidx]();
                }
            }
            else if ((int)TvKeyCode.keyUp <= keyCode &&
                (int)TvKeyCode.keyRight >= keyCode)
            {
                if (confirmView.gameObject.activeSelf)
                {
                    // Left picks 0 and right picks 1. Up and down leave the index unchanged but
                    // still refresh the highlight.
                    if ((int)TvKeyCode.keyLeft == keyCode)
                    {
                        m_iSelectConfirmIdx = 0;
                    }
                    else if ((int)TvKeyCode.keyRight == keyCode)
                    {
                        m_iSelectConfirmIdx = 1;
                    }

                    _SetUIConfirmSelect(m_iSelectConfirmIdx);
                    return;
                }

                // The task dialog uses the same two-choice navigation, tracked in
                // m_iSelectTaskIdx.
                if (m_taskAvailable.gameObject.activeSelf)
                {
                    if ((int)TvKeyCode.keyLeft == keyCode)
                    {
                        m_iSelectTaskIdx = 0;
                    }
                    else if ((int)TvKeyCode.keyRight == keyCode)
                    {
                        m_iSelectTaskIdx = 1;
                    }

                    _SetUITaskSelect(m_iSelectTaskIdx);
                    return;
                }

                if (!m_bIsControlUI)
                {
                    _SetUISwordSelect(-1);
                    __OnStopRotation();
                }
                else
                {
                    // With one button or none there is nowhere to move, so direction keys are
                    // ignored.
                    if (m_tvButtonSelectList.Count <= 1)
                    {
                        return;
                    }

                    // 知识加载时不响应按下事件
                    OceanProxy oceanProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<OceanProxy>();
                    if (oceanProxy.IsLoadingKnowledge)
                    {
                        return;
                    }

                    // Left and right step by one index and stop at 0 and at Count - 1 instead of
                    // wrapping.
                    if ((int)TvKeyCode.keyLeft == keyCode)
                    {
                        if (0 < m_iSelectUIidx)
                        {
                            m_iSelectUIidx -= 1;
                        }
                    }
                    else if ((int)TvKeyCode.keyRight == keyCode)
                    {
                        if (m_tvButtonSelectList.Count - 1 > m_iSelectUIidx)
                        {
                            m_iSelectUIidx += 1;
                        }
                    }
                    else if ((int)TvKeyCode.keyUp == keyCode)
                    {
                        // Up and down jump between fixed indices instead of stepping. With Count 7
                        // and the device button shown, up from 6 goes to 4, up from 4 goes to 1,
                        // and up from 5 goes to 3. With the device button hidden, up from 6 goes
                        // to 1, and up from 4 or 5 goes to 3. Up from 0, 1 or 2 keeps the index.
                        if (3 == m_iSelectUIidx)
                        {
                            m_iSelectUIidx = 0;
                        }
                        else if (3 < m_iSelectUIidx)
                        {
                            if (m_iSelectUIidx == m_tvButtonSelectList.Count - 1)
                            {
                                if (m_deviceBtn.gameObject.activeSelf)
                                {
                                    m_iSelectUIidx = 4;
                                }
                                else
                                {
                                    m_iSelectUIidx = 1;
                                }
                            }
                            else if (m_deviceBtn.gameObject.activeSelf && 4 == m_iSelectUIidx)
                            {
                                m_iSelectUIidx = 1;
                            }
                            else
                            {
                                m_iSelectUIidx = 3;
                            }
                        }
                    }
                    else if ((int)TvKeyCode.keyDown == keyCode)
                    {
                        // With Count 7 and the device button shown, down from 0 goes to 3, from 1
                        // or 2 to 4, from 3 to 5, and from 4 to 6. With the button hidden, 1 or 2
                        // go to 6, and 3 goes to 4. If m_leftBottom is hidden, down from 3 goes
                        // straight to the last index. Indices 5 and up keep their place.
                        if (0 == m_iSelectUIidx)
                        {
                            m_iSelectUIidx = 3;
                        }
                        else if (1 <= m_iSelectUIidx && 2 >= m_iSelectUIidx)
                        {
                            if (m_deviceBtn.gameObject.activeSelf)
                            {
                                m_iSelectUIidx = 4;
                            }
                            else
                            {
                                m_iSelectUIidx = m_tvButtonSelectList.Count - 1;
                            }
                        }
                        else if (3 == m_iSelectUIidx)
                        {
                            if (!m_leftBottom.gameObject.activeSelf)
                            {
                                m_iSelectUIidx = m_tvButtonSelectList.Count - 1;
                            }
                            else if (m_deviceBtn.gameObject.activeSelf)
                            {
                                m_iSelectUIidx = 5;
                            }
                            else
                            {
                                m_iSelectUIidx = 4;
                            }
                        }
                        else if (4 == m_iSelectUIidx && m_deviceBtn.gameObject.activeSelf)
                        {
                            m_iSelectUIidx = m_tvButtonSelectList.Count - 1;
                        }
                    }

                    // The highlight is refreshed even when the index did not change.
                    _SetUIButtonSelect(m_iSelectUIidx);
                }
            }
            else if ((int)TvKeyCode.keyBack == keyCode)
            {
                // Back first closes the confirm dialog, then leaves UI mode, and only then opens a
                // 3-second window by setting m_fQuitDelay. While that value stays positive,
                // further back presses in this branch do nothing.
                if (confirmView.gameObject.activeSelf)
                {
                    OnClickCancel();
                }
                else if (m_bIsControlUI)
                {
                    m_bIsControlUI = false;
                    __UpdateControlUI(false);
                }
                else if (m_fQuitDelay <= 0)
                {
                    m_fQuitDelay = 3f;
                    TSingleton<DialogSystem>.GetInstance().ShowNoticePanel("再按一次退出海洋世界");
                }
            }
            else if ((int)TvKeyCode.keyMenu == keyCode)
            {
                __HandleMenuKey();
            }
        }

        /// <summary>
        /// 处理电视遥控器MENU键
        /// </summary>
        private void __HandleMenuKey()
        {
            // 处理退出确认UI界面
            if (confirmView.gameObject.activeSelf)
            {
                // 如果退出按钮弹出UI了，则按下MetU键直接关闭该界面
                OnClickCancel();
                // Closing the dialog uses up the key, so the mode is not toggled by the same
                // press.
                return;
            }

            // Toggling passes isInit as false, so going back into UI mode restores the last
            // highlighted button instead of resetting to the first one.
            m_bIsControlUI = !m_bIsControlUI;
            __UpdateControlUI(false);
        }

        /// <summary>
        /// In UI mode this shows the highlight at m_iSelectUIidx (reset to 0 only when isInit is
        /// true) and hides the move tip. In character mode it clears all highlights and shows the
        /// tip. World triggers on OceanProxy are enabled only in character mode.
        /// </summary>
        private void __UpdateControlUI(bool isInit)
        {
            if (m_bIsControlUI)
            {
                if (isInit)
                {
                    m_iSelectUIidx = 0;
                }
                _SetUIButtonSelect(m_iSelectUIidx);
                m_goTvMoveTip.SetActive(false);
            }
            else
            {
                _SetUIButtonSelect(-1);
                m_goTvMoveTip.SetActive(true);
            }
            OceanProxy oceanProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<OceanProxy>();
            oceanProxy.IsCanTrigger = !m_bIsControlUI;
        }

        private void __OpenLockedFunPanel()
        {
            // Opens the locked-feature tip panel through the ShowUIPanel event. In debug mode it
            // also calls doShow on the Reporter component of a scene object named "Reporter", if
            // one exists.
            Core.EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.LockedFunTipPanel, new UIData());
            if (AppConst.DebugMode)
            {
                GameObject goFind = GameObject.Find("Reporter");
                if (goFind != null)
                {
                    Reporter report = goFind.GetComponent<Reporter>();
                    report.doShow();
                }
            }
        }
        /// <summary>
        /// 设置UI按钮选中状态
        /// </summary>
        /// <param name="idx">选中索引，-1表示都不选中</param>
        void _SetUIButtonSelect(int idx)
        {
            // Only the entry at idx is activated, so -1 or any index outside the list clears every
            // highlight.
            for (int i = 0; i < m_tvButtonSelectList.Count; i++)
            {
                m_tvButtonSelectList[i].SetActive(i == idx);
            }
        }

        /// <summary>
        /// 设置幽灵剑校准指向状态
        /// </summary>
        /// <param name="idx">选中索引，-1表示都不选中</param>
        void _SetUISwordSelect(int idx)
        {
            // The sword indicators follow the same one-active rule. Index 0 is set for OK and
            // indices 1 to 4 for the direction keys on key-down.
            for (int i = 0; i < m_tvSwordSelectList.Count; i++)
            {
                m_tvSwordSelectList[i].SetActive(i == idx);
            }
        }

        /// <summary>
        /// 设退出按钮UI选中状态
        /// </summary>
        /// <param name="idx">选中索引，-1表示都不选中</param>
        void _SetUIConfirmSelect(int idx)
        {
            // The confirm dialog's two choices follow the same one-active rule.
            for (int i = 0; i < m_tvConfirmSelectList.Count; i++)
            {
                m_tvConfirmSelectList[i].SetActive(i == idx);
            }
        }

        /// <summary>
        /// 设置任务UI选中状态
        /// </summary>
        /// <param name="idx">选中索引，-1表示都不选中</param>
        void _SetUITaskSelect(int idx)
        {
            // The task dialog's two choices follow the same one-active rule.
            for (int i = 0; i < m_tvTaskSelectList.Count; i++)
            {
                m_tvTaskSelectList[i].SetActive(i == idx);
            }
        }
        #endregion  // 电视版事件处理

        #region 电视版引导显示
        /// <summary>
        /// 引导界面显示
        /// </summary>
        private void OnHandleTvGuideUpdate(float deltaTime)
        {
            // The guide check runs once for each m_bContinueGuide request, because the flag is
            // cleared at the end whatever the outcome.
            if (!m_bContinueGuide)
            {
                return;
            }

            // The saved id is the last step that finished. Below 4, the next step is the saved id
            // plus 1, so a saved 2 resumes at step 3. A value of 4 or more means the guide is
            // done. World triggers stay disabled while a step runs.
            int iTvGuideId = TSingleton<AppSettings>.GetInstance().GetTvGuideId();
            if (iTvGuideId < 4)
            {
                m_bIsGuiding = true;
                OceanProxy oceanProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<OceanProxy>();
                oceanProxy.IsCanTrigger = false;
                TSingletonM<Main>.GetInstance().StartCoroutine(_DelayShowTvGuide(iTvGuideId + 1));
            }
            m_bContinueGuide = false;
        }

        IEnumerator _DelayShowTvGuide(int guideId)
        {
            // Each step waits 0.8 seconds before it shows, both on first entry and between chained
            // steps.
            yield return new WaitForSeconds(0.8f);
            _ShowTvGuidePanel(guideId);
        }

        /// <summary>
        /// 电视版新手引导界面
        /// 引导1：区域一色_“提示你你要操作方向键操作”
        /// 引导2：区域二色_“提示你你要操作OK”
        /// 引导3：区域三色_“提示你你要操作RW”
        /// 引导4：区域四色_“提示你你要操作RF”
        /// </summary>
        private void _ShowTvGuidePanel(int guideId)
        {
            // A pending completion timer means a step is already playing, so a new request is
            // ignored. _HideTvGuidePanel resets the id to 0 before the next step is queued.
            if (m_guideTimerId > 0)
            {
                return;
            }

            // Steps are shown only when the ocean panel or the GM panel is on top. A step skipped
            // here is not retried by this method.
            if (UIManager.GetInstance().TvNeedTopPanel != PanelType.OceanPanel &&
                UIManager.GetInstance().TvNeedTopPanel != PanelType.GMPanel)
            {
                return;
            }

            m_guideId = guideId;
            // 方向键引导
            if (1 == m_guideId)
            {
                // A running loop timer means step 1 is already animating, so it is not started
                // again.
                if (m_loopTimerId > 0)
                {
                    return;
                }

                m_goTvGuideBgk.SetActive(true);
                m_goTvGuideBgkMid.SetActive(false);
                m_goTvGuideBgkDec.SetActive(true);
                m_goTvGuideBgr.SetActive(false);
                m_goTvGuideBgl.SetActive(false);

                // m_iGuideTm counts loop ticks, and its value mod 4 picks the lit arrow: 1 up, 2
                // right, 3 down, 0 left. Up is lit at once for tick 0, and the timer ticks first
                // after 1000 and then every 1000.
                m_iGuideTm = 0;
                m_imgGuideLeft.DOFade(0, 0.05f);
                m_imgGuideRight.DOFade(0, 0.05f);
                m_imgGuideUp.DOFade(1, 0.05f);
                m_imgGuideDown.DOFade(0, 0.05f);
                m_loopTimerId = TimerHeap.AddTimer(1000, 1000, () =>
                {
                    m_iGuideTm++;
                    if (m_iGuideTm % 4 == 1)
                    {
                        m_imgGuideLeft.DOFade(0, 0.05f);
                        m_imgGuideRight.DOFade(0, 0.05f);
                        m_imgGuideUp.DOFade(1, 0.05f);
                        m_imgGuideDown.DOFade(0, 0.05f);
                    }
                    else if (m_iGuideTm % 4 == 2)
                    {
                        m_imgGuideLeft.DOFade(0, 0.05f);
                        m_imgGuideRight.DOFade(1, 0.05f);
                        m_imgGuideUp.DOFade(0, 0.05f);
                        m_imgGuideDown.DOFade(0, 0.05f);
                    }
                    else if (m_iGuideTm % 4 == 3)
                    {
                        m_imgGuideLeft.DOFade(0, 0.05f);
                        m_imgGuideRight.DOFade(0, 0.05f);
                        m_imgGuideUp.DOFade(0, 0.05f);
                        m_imgGuideDown.DOFade(1, 0.05f);
                    }
                    else
                    {
                        m_imgGuideLeft.DOFade(1, 0.05f);
                        m_imgGuideRight.DOFade(0, 0.05f);
                        m_imgGuideUp.DOFade(0, 0.05f);
                        m_imgGuideDown.DOFade(0, 0.05f);
                    }
                });

                //播放音效      大家将遥控器上的↑←→↓按钮按一遍，看看会是什么情况
                m_tvGuideText.text = "方向键：控制人物转向和光标移动";

                // The voice clip sets how long the step lasts. Its length in seconds is turned
                // into milliseconds, so 4.5 becomes 4500. That value schedules a one-shot timer
                // (interval 0) that saves the step, stops the arrow loop, hides the panel and
                // queues step 2.
                PlaySoundCb(470001, m_audioSource, (clipLen) =>
                {
                    uint clipLength = (uint)(clipLen * 1000);
                    m_guideTimerId = TimerHeap.AddTimer(clipLength, 0, () =>
                    {
                        // The saved value is read from the field m_guideId at the moment the timer
                        // fires.
                        TSingleton<AppSettings>.GetInstance().SaveTvGuideId(m_guideId);
                        TimerHeap.DelTimer(m_loopTimerId);
                        m_loopTimerId = 0;
                        _HideTvGuidePanel();
                        TSingletonM<Main>.GetInstance().StartCoroutine(_DelayShowTvGuide(2));
                    });
                });
            }
            // OK键引导
            else if (2 == m_guideId)
            {
                // Step 2 shows the middle background instead of the arrows and chains to step 3 in
                // the same way.
                m_goTvGuideBgk.SetActive(true);
                m_goTvGuideBgkMid.SetActive(true);
                m_goTvGuideBgkDec.SetActive(false);
                m_goTvGuideBgr.SetActive(false);
                m_goTvGuideBgl.SetActive(false);

                //播放音效      大家将遥控器上的OK按钮按一边
                //提示效果    进行点击  选择课题
                m_tvGuideText.text = "“OK”键：控制人物前进和选中目标";

                PlaySoundCb(470002, m_audioSource, (clipLen) =>
                {
                    uint clipLength = (uint)(clipLen * 1000);
                    m_guideTimerId = TimerHeap.AddTimer(clipLength, 0, () =>
                    {
                        TSingleton<AppSettings>.GetInstance().SaveTvGuideId(m_guideId);
                        _HideTvGuidePanel();

                        TSingletonM<Main>.GetInstance().StartCoroutine(_DelayShowTvGuide(3));
                    });
                });
            }
            // 返回键引导
            else if (3 == m_guideId)
            {
                // Steps 3 and 4 each show only one side background, right or left, and leave
                // m_tvGuideText as it was.
                m_goTvGuideBgk.SetActive(false);
                m_goTvGuideBgkMid.SetActive(false);
                m_goTvGuideBgkDec.SetActive(false);
                m_goTvGuideBgr.SetActive(true);
                m_goTvGuideBgl.SetActive(false);

                //播放音效    大家将遥控器上的返回按钮按一边
                //提示效果    关闭界面，退出海洋
                PlaySoundCb(470004, m_audioSource, (clipLen) =>
                {
                    uint clipLength = (uint)(clipLen * 1000);
                    m_guideTimerId = TimerHeap.AddTimer(clipLength, 0, () =>
                    {
                        TSingleton<AppSettings>.GetInstance().SaveTvGuideId(m_guideId);
                        _HideTvGuidePanel();

                        TSingletonM<Main>.GetInstance().StartCoroutine(_DelayShowTvGuide(4));
                    });
                });
            }
            // RF键引导
            else if (4 == m_guideId)
            {
                m_goTvGuideBgk.SetActive(false);
                m_goTvGuideBgkMid.SetActive(false);
                m_goTvGuideBgkDec.SetActive(false);
                m_goTvGuideBgr.SetActive(false);
                m_goTvGuideBgl.SetActive(true);

                //播放音效      大家将遥控器上的幽灵剑按钮按一边
                //提示效果    按住后唤出幽灵剑剑指向坐标    通过方向键进行校正
                PlaySoundCb(470003, m_audioSource, (clipLen) =>
                {
                    uint clipLength = (uint)(clipLen * 1000);
                    m_guideTimerId = TimerHeap.AddTimer(clipLength, 0, () =>
                    {
                        TSingleton<AppSettings>.GetInstance().SaveTvGuideId(m_guideId);
                        _HideTvGuidePanel();
                        // The last step ends the guide. It clears the guiding flag and re-enables
                        // world triggers, and no further step is queued.
                        m_bIsGuiding = false;
                        OceanProxy oceanProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<OceanProxy>();
                        oceanProxy.IsCanTrigger = true;
                    });
                });
            }

            // The panel is shown once the step is set up. The audio loads asynchronously, so
            // m_guideTimerId stays 0 until the clip has loaded.
            m_goTvGuidePanel.SetActive(true);
        }

        private void _HideTvGuidePanel()
        {
            // Cancelling both timers and setting their ids to 0 lets the next _ShowTvGuidePanel
            // pass its guards. Stopping the audio source cuts off the voice if the panel is hidden
            // early.
            TimerHeap.DelTimer(m_guideTimerId);
            TimerHeap.DelTimer(m_loopTimerId);
            m_guideTimerId = 0;
            m_loopTimerId = 0;
            if (null != m_audioSource)
            {
                m_audioSource.Stop();
            }
            m_goTvGuidePanel.SetActive(false);
        }

        public void PlaySoundCb(int voiceId, AudioSource audioSource, Action<float> cb)
        {
            // The voice id is turned into an asset name with the ogg suffix and into an asset
            // bundle name, and the clip then loads asynchronously.
            string voice = CommonVoiceParse.GetVoiceByID(voiceId);
            string assetName = Common.Utils.GetAssetName(voice, AssetSuffixEnum.ogg);
            string assetAbName = CommonVoiceParse.GetVoiceAbNameByID(voiceId);
            ResourceLoader.ResourceManagerNew resourceManagerNew = TSingleton<ResourceLoader.ResourceManagerNew>.GetInstance();
            resourceManagerNew.LoadAssetAsync<AudioClip>(assetName, assetAbName, (clip) =>
            {
                // On success the clip plays once at full volume, and cb receives its length in
                // seconds. If the clip is missing, only an error is logged and cb is never called,
                // so a guide step waiting on it never schedules its completion timer.
                if (null != clip)
                {
                    audioSource.clip = clip;
                    audioSource.volume = 1;
                    audioSource.loop = false;
                    audioSource.Play();

                    if (null != cb)
                    {
                        cb(clip.length);
                    }
                }
                else
                {
                    Debug.LogError("音频找不到错误！" + assetName + " -- Ab包名:" + assetAbName);
                }
            });
        }
        #endregion  // 电视版引导显示
    }
}
