/*
 * Runs a play and rest cycle. A one-shot study timer counts down a configured play time, then a
 * rest timer keeps an anti-addiction panel up for a configured rest time, after which a new study
 * timer starts. Both durations, in seconds, come from ParentCenterMgr rows picked by two ids that
 * an event can change. Those ids, the rest start, the rest state, the daily counters and the last
 * login time persist in a local JSON file. Init restores the file and zeroes the counters on a new
 * day, then InitAddictionEvent starts the cycle, resuming an unexpired rest.
 */
using UnityEngine;
using System;
using ExcelParser;
using UI;
using Core;
using Newtonsoft.Json;

namespace proxy
{
    public class ParentCenterProxy : ProxyBase
    {
        // Sent to ParentCheckPanel as data[0] (the calling panel) and data[1] (its AntiAddictionPanelEvent).
        public enum ParentCenterSetType
        {
            ParentCenter = 11,
        }

        public enum ParentCheckResult
        {
            Setting = 0,
            Success = 1,
        }

        private const string ParentCenterDataConfigFileName = "ParentCenterProxyLocalData.json";

        [JsonProperty("StudyTime")]
        public int m_studyTimeResID { get; set; }

        [JsonProperty("RestTime")]
        public int m_restTimeResID { get; set; }

        [JsonProperty("BeginRestTime")]
        public long m_beginRestTime { get; set; }

        /// <summary>
        /// Private members are still serialized because of JsonProperty, which lets Init copy them
        /// back from the loaded instance.
        /// </summary>
        [JsonProperty("LastLoginedTime")]
        private long m_lastLoginedTime;

        [JsonProperty("RestState")]
        private bool m_bRestState;

        [JsonProperty("CurStudyAniNum")]
        private int m_curStudyAniCount;

        [JsonProperty("CurRankNum")]
        public int m_curRankCount;
        private long m_loginedTime;
        /// <summary>
        /// Timer ids, where zero means no timer is held; each method checks this before deleting a
        /// timer.
        /// </summary>
        public uint m_studyTimerID;
        public uint m_restTimerID;
        public bool CanOpenAntiPanel
        {
            get { return m_bCanOpenAntiPanel; }
            set { m_bCanOpenAntiPanel = value; }
        }
        public bool m_bCanOpenAntiPanel = true;

        /// <summary>
        /// Replaced in Init by global config row 30001 when that row exists.
        /// </summary>
        private long m_restDistance = 600;
        /// <summary>
        /// m_bAppPause marks a background period during play. m_appBackGroundTime sums its seconds
        /// until the next study timer expiry uses them up.
        /// </summary>
        private bool m_bAppPause;
        private long m_appPauseTime;
        private long m_appBackGroundTime;
        public bool m_bOpenMode;
        // 账号注销
        public bool m_QuiteAcc;

        public override void Init()
        {
            base.Init();
            // When something loads, the loaded ParentCenterProxy's persisted fields are copied
            // onto this instance; when nothing loads, the ids default to rows 5 and 6.
            object tempParentCenterProxy = LoadData<ParentCenterProxy>(ParentCenterDataConfigFileName);
            if (tempParentCenterProxy != null)
            {
                ParentCenterProxy centerProxy = (ParentCenterProxy)tempParentCenterProxy;
                m_studyTimeResID = centerProxy.m_studyTimeResID;
                m_restTimeResID = centerProxy.m_restTimeResID;
                m_beginRestTime = centerProxy.m_beginRestTime;
                m_curStudyAniCount = centerProxy.m_curStudyAniCount;
                m_curRankCount = centerProxy.m_curRankCount;
                m_bRestState = centerProxy.m_bRestState;
                m_lastLoginedTime = centerProxy.m_lastLoginedTime;

            }
            else
            {
                m_studyTimeResID = 5;
                m_restTimeResID = 6;
            }

            if (DataMgrBase<GlobalconfigMgr>.instance.GetDataById(30001) != null)
            {
                m_restDistance = DataMgrBase<GlobalconfigMgr>.instance.GetDataById(30001).Value1;
            }

            var timer = DateTime.Now;
            var dayTime = timer.Date;
            var lastTimer = ConvertIntDateTime(m_lastLoginedTime);
            // Whole-day gap between today and the last login date. A login at 23:50 yesterday
            // gives 1 and resets both counters. A last login dated after today gives a negative
            // value and resets them too.
            var interval = (dayTime - lastTimer.Date).Days;
            if (interval >= 1 || interval < 0)
            {
                m_curStudyAniCount = 0;
                m_curRankCount = 0;
            }

            // Both stamps are refreshed only after the comparison, so the next save records this
            // session.
            m_loginedTime = GetCurrentUnixTime();
            m_lastLoginedTime = GetCurrentUnixTime();
        }

        public override void Destory()
        {
            SaveData(ParentCenterDataConfigFileName);
            base.Destory();
        }

        public override void AddNotify()
        {
            base.AddNotify();
            EventDispatcher.AddEventListener<bool>(Main.OnApplicationPauseMsg, OnApplicationPause);
            EventDispatcher.AddEventListener<ParentCenterBean>("AntiAddictionChangeMsg", OnAntiAddictionChange);
            EventDispatcher.AddEventListener<AntiPanelState>("AntiAddictionEventType.StateForAntiAddiction", __AntiAddictionState);
        }

        public override void RemoveNotify()
        {
            base.RemoveNotify();
            EventDispatcher.RemoveEventListener<bool>(Main.OnApplicationPauseMsg, OnApplicationPause);
            EventDispatcher.RemoveEventListener<ParentCenterBean>("AntiAddictionChangeMsg", OnAntiAddictionChange);
            EventDispatcher.RemoveEventListener<AntiPanelState>("AntiAddictionEventType.StateForAntiAddiction", __AntiAddictionState);
        }

        public void InitAddictionEvent()
        {
            // A full study timer starts when not resting or when the saved rest began more than
            // the rest duration ago; otherwise rest resumes. For example, a 600 s rest that began
            // 200 s ago gets a 400 s timer from OpenRestTimer.
            if (GetCurrentUnixTime() - m_beginRestTime > DataMgrBase<ParentCenterMgr>.instance.GetDataById(m_restTimeResID).Times || !m_bRestState)
            {
                m_bRestState = false;
                // Times is in seconds while the timer takes milliseconds.
                var allTime = DataMgrBase<ParentCenterMgr>.instance.GetDataById(m_studyTimeResID).Times * 1000f;
                uint intAllTime = (uint) allTime;
                m_studyTimerID = TimerHeap.AddTimer(intAllTime, 0, AddicctionTimerCallBack);
                SaveData();
                Debug.Log("重新开启定时器，剩余时间为： "+ intAllTime);
            }
            else
            {
                OpenRestTimer();
            }

        }

        public void SaveData()
        {
            SaveData(ParentCenterDataConfigFileName);
        }

        public bool GetRestState()
        {
            return m_bRestState;
        }

        // 账号注销
        public bool IsQuiteAcc()
        {
            return m_QuiteAcc;
        }
        public void SetQuiteAccState(bool state)
        {
            m_QuiteAcc = state;
        }

        private void OnAntiAddictionChange(ParentCenterBean bean)
        {
            // Type 1 picks the study row and type 2 the rest row; other types do nothing. Running
            // timers keep their old length until they are next created.
            if(bean.Type == 0)
            {
                return;
            }

            if (bean.Type == 1)
            {
                m_studyTimeResID = bean.Id;
            }
            else if(bean.Type == 2)
            {
                m_restTimeResID = bean.Id;
            }
        }


        void __AntiAddictionState(AntiPanelState state)
        {
            var musicEvent = "SettingEvent.StopMusic";
            var speakEvent = "SettingEvent.StopSpeakSound";
            // Opening the panel stops music and, two seconds later, speech. Closing triggers only
            // the continue-music event, because the delayed block checks for Open.
            musicEvent = state == AntiPanelState.Open ? "SettingEvent.StopMusic" : "SettingEvent.ContinueMusic";
            speakEvent = state == AntiPanelState.Open ? "SettingEvent.StopSpeakSound" : "SettingEvent.ContinueSpeakSound";
            EventDispatcher.TriggerEvent(musicEvent);
            var speakSource = TSingletonM<SoundManager>.GetInstance().m_defaultSpeakSource;
            TimerHeap.AddTimer(2000, 0, () => {
                if(state == AntiPanelState.Open)
                EventDispatcher.TriggerEvent(speakEvent);
            });
        }
        public void AddicctionTimerCallBack()
        {
            // Clears the spent one-shot id before deciding whether to start another.
            if (m_studyTimerID != 0)
            {
                TimerHeap.DelTimer(m_studyTimerID);
                m_studyTimerID = 0;
            }

            // Background time during play is granted back as an extra study timer capped at one
            // full study duration. For example, 90 s away with a 60 s study time schedules 60 s.
            // The pause bookkeeping is then cleared.
            if (m_bAppPause)
            {
                uint tId = (uint)m_appBackGroundTime;
                if (m_appBackGroundTime > DataMgrBase<ParentCenterMgr>.instance.GetDataById(m_studyTimeResID).Times)
                    tId = (uint)DataMgrBase<ParentCenterMgr>.instance.GetDataById(m_studyTimeResID).Times;

                Debug.Log("添加计时器，时间为：" + tId);
                m_studyTimerID = TimerHeap.AddTimer(tId * 1000, 0, AddicctionTimerCallBack);
                m_appBackGroundTime = 0;
                m_bAppPause = false;
                return;
            }

            // Otherwise play is over: rest starts now and is saved, so a restart resumes it.
            m_beginRestTime = GetCurrentUnixTime();
            OpenRestTimer();
            SaveData();
        }

        public void RestTimerCallBack()
        {
            if (m_restTimerID != 0)
            {
                TimerHeap.DelTimer(m_restTimerID);
                m_restTimerID = 0;
            }
            // Ends rest, starts the next study period, hides the panel and announces the close so
            // audio resumes.
            m_bRestState = false;
            OpenAddicctionTimer();
            EventDispatcher.TriggerEvent<PanelType>("HideUIPanel", PanelType.AntiAddictionPanel);
            EventDispatcher.TriggerEvent<AntiPanelState>("AntiAddictionEventType.StateForAntiAddiction", AntiPanelState.Close);
            SaveData();
        }

        /// <summary>
        /// Drops the rest timer but keeps m_bRestState and m_beginRestTime, so the remaining rest
        /// can still be worked out from the saved start.
        /// </summary>
        public void AppPauseRestTimer()
        {
            if (m_restTimerID != 0)
            {
                Debug.Log("进入后台，关闭定时器， id："+ m_restTimerID);
                TimerHeap.DelTimer(m_restTimerID);
                m_restTimerID = 0;
            }
        }

        public void ContinueRestTimer(float remainTime)
        {
            if(m_restTimerID != 0)
            {
                TimerHeap.DelTimer(m_restTimerID);
                m_restTimerID = 0;
            }

            // If the rest already ran out while away, rest ends after one second; otherwise the
            // caller's remaining seconds are used. remainTime is cast before scaling, so 12.7
            // gives 12000 ms.
            if (GetCurrentUnixTime() - m_beginRestTime > DataMgrBase<ParentCenterMgr>.instance.GetDataById(m_restTimeResID).Times)
            {
                if (m_restTimerID != 0)
                {
                    TimerHeap.DelTimer(m_restTimerID);
                    m_restTimerID = 0;
                }

                m_restTimerID = TimerHeap.AddTimer(1000, 0, RestTimerCallBack);
            }
            else
            {
                m_bRestState = true;
                m_restTimerID = TimerHeap.AddTimer((uint)remainTime*1000, 0, RestTimerCallBack);
                Debug.Log("后台返回并继续定时器，id : "+ m_restTimerID  +"剩余时间为： "+remainTime);
            }


        }
        public void OpenAddicctionTimer()
        {
            // Replaces any running study timer with a full-length one.
            if (m_studyTimerID != 0)
            {
                TimerHeap.DelTimer(m_studyTimerID);
                m_studyTimerID = 0;
            }

            var allTime = DataMgrBase<ParentCenterMgr>.instance.GetDataById(m_studyTimeResID).Times * 1000f;
            uint intAllTime = (uint)allTime;
            m_studyTimerID = TimerHeap.AddTimer(intAllTime, 0, AddicctionTimerCallBack);
            Debug.Log("定时器结束，开启新的定时器，剩余时间为： " + intAllTime);
        }

        public void OpenRestTimer(bool isReset = false)
        {
            // Rest state is set before the CanOpenAntiPanel check, so pause tracking and
            // InitAddictionEvent treat the game as resting even when no timer is created.
            m_bRestState = true;
            Debug.LogError("~~~~~~~~~~~~~~~~OpenRestTimer");
            if (!CanOpenAntiPanel)
                return;
            var resiTime = 0.0f;
            // isReset starts a full rest now. Otherwise the remaining time is the duration minus
            // the seconds since m_beginRestTime, for example 600 − 250 = 350 s.
            if (isReset)
            {
                m_beginRestTime = GetCurrentUnixTime();
            }
            else
            {
                resiTime = (GetCurrentUnixTime() - m_beginRestTime);
            }
            resiTime = DataMgrBase<ParentCenterMgr>.instance.GetDataById(m_restTimeResID).Times - resiTime;
            m_restTimerID = TimerHeap.AddTimer((uint)resiTime * 1000, 0, RestTimerCallBack);
            // The panel is shown each time a rest timer is created.
            EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.AntiAddictionPanel, new UIData());
        }

        public long GetCurrentUnixTime()
        {
            // Whole seconds from the epoch to the local clock (10,000,000 ticks per second), minus
            // 28800 seconds. ConvertIntDateTime adds the same amount back, so the pair round-trips
            // and Init compares local dates.
            DateTime dt_1970 = new DateTime(1970, 1, 1);
            DateTime dt2 = DateTime.Now;
            long times = (dt2.Ticks - dt_1970.Ticks) / 10000000;
            return times - 28800;
        }

        private DateTime ConvertIntDateTime(long unixTime)
        {
            DateTime dt_1970 = new DateTime(1970, 1, 1);
            return new DateTime((unixTime + 28800) * 10000000 + dt_1970.Ticks);
        }

        public void AddStudyHandbookCount()
        {
            // Counters are saved at once and zeroed by Init on a new day.
            m_curStudyAniCount++;
            SaveData();
        }

        public void AddRankOverCount()
        {
            m_curRankCount++;
            SaveData();
        }

        private void OnApplicationPause(bool pause)
        {

            // Background time is tracked only outside rest. Pausing records the moment, and
            // resuming adds the elapsed seconds, so a pause at 1000 and a resume at 1045 adds 45.
            if (pause)
            {
                if (!m_bRestState)
                {
                    m_appPauseTime = GetCurrentUnixTime();
                    m_bAppPause = true;
                }
            }
            else
            {
                if (!m_bRestState)
                {
                    var allPause = GetCurrentUnixTime() - m_appPauseTime;
                    m_appBackGroundTime = m_appBackGroundTime + allPause;
                }
            }
        }
    }
}
