using UnityEngine;
using System;
using System.Collections.Generic;
using Core;
using Core.Network;

namespace proxy
{
    public class GuideContentProxy : ProxyBase
    {
        private bool m_bInit = false;
        public const string MsgEnterGuideStep = "GuideContentProxy.MsgGuideStep";
        public const string MsgFinishGuideStep = "GuideContentProxy.MsgFinishGuideStep";
        public const string MsgEventGuideFingerAni = "GuideContentProxy.MsgEventGuideFingerAni";

        private GuideEventType m_curGuideFlow = GuideEventType.GUIDE_DEFAULT;
        public GuideEventType CurGuideFlow
        {
            get { return m_curGuideFlow; }
            set { m_curGuideFlow = value; }
        }


        private RoleDataProxy m_roleDataProxy = null;

        public override void Init()
        {
            base.Init();
            m_roleDataProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>();
        }

        public override void Destory()
        {
            base.Destory();
        }

        public override void AddNotify()
        {
            base.AddNotify();
            // 监听完成引导步骤
            EventDispatcher.AddEventListener<GuideEventType>(MsgFinishGuideStep, OnHandleFinishGuideStep);

            // 记录服务器发来的引导数据
            ushort notifyNewGuidInfo = Convert.ToUInt16(CLIENT.GAME_MSG_ID.NotifyNewGuidInfo);
            EventDispatcher.AddEventListener<MessagePackage>(notifyNewGuidInfo.ToString(), OnNotifyNewGuidInfo);

            // 保存新手引导响应
            short resSaveNewGuidID = Convert.ToInt16(CLIENT.GAME_MSG_ID.ResSaveNewGuid);
            EventDispatcher.AddEventListener<MessagePackage>(resSaveNewGuidID.ToString(), OnSaveNewGuideRespone);
        }

        public override void RemoveNotify()
        {
            base.RemoveNotify();
            // 移除监听完成引导步骤
            EventDispatcher.RemoveEventListener<GuideEventType>(MsgFinishGuideStep, OnHandleFinishGuideStep);

            // 记录服务器发来的引导数据
            ushort notifyNewGuidInfo = Convert.ToUInt16(CLIENT.GAME_MSG_ID.NotifyNewGuidInfo);
            EventDispatcher.RemoveEventListener<MessagePackage>(notifyNewGuidInfo.ToString(), OnNotifyNewGuidInfo);

            // 保存新手引导响应
            short resSaveNewGuidID = Convert.ToInt16(CLIENT.GAME_MSG_ID.ResSaveNewGuid);
            EventDispatcher.RemoveEventListener<MessagePackage>(resSaveNewGuidID.ToString(), OnSaveNewGuideRespone);
        }

        private void OnNotifyNewGuidInfo(MessagePackage data)
        {
            ROLE.NewGuidData newGuidData = ROLE.NewGuidData.Parser.ParseFrom(data.body);
            for (int i = 0; i < newGuidData.Step.Count; i++)
            {
                GuideEventType type = (GuideEventType)newGuidData.Step[i];
                if (m_roleDataProxy.CurRoleData().guideEventDic.ContainsKey(type))
                {
                    m_roleDataProxy.CurRoleData().guideEventDic[type] = GuideEventState.Over;
                }
                else
                {
                    m_roleDataProxy.CurRoleData().guideEventDic.Add(type, GuideEventState.Over);
                }
            }
        }

        public void NewGuideStepRequest(int id)
        {
            m_roleDataProxy.CurRoleData().guideStepList.Add(id);
            ROLE.NewGuidData data = new ROLE.NewGuidData();
            data.Step.Add(id);
            MessagePackage package = GetMessagePackage((int)CLIENT.GAME_MSG_ID.ReqSaveNewGuid, data);
            EventDispatcher.TriggerEvent<MessagePackage>("NetworkEventType.SendMessageToGameServereRequest", package);
        }

        public void OnSaveNewGuideRespone(MessagePackage data)
        {
            ROLE.NewGuidData newGuidData = ROLE.NewGuidData.Parser.ParseFrom(data.body);
            for (int i = 0; i < newGuidData.Step.Count; i++)
            {
                for (int j = 0; j < m_roleDataProxy.CurRoleData().guideStepList.Count; j++)
                {
                    if (newGuidData.Step[i] == m_roleDataProxy.CurRoleData().guideStepList[j])
                    {
                        m_roleDataProxy.CurRoleData().guideStepList.RemoveAt(j);
                    }
                }
            }
        }

        public void InitGuideInfo()
        {
            if (m_bInit)
            {
                return;
            }
            m_bInit = true;
            List<GuideEventType> list = new List<GuideEventType>();
            foreach (KeyValuePair<GuideEventType, GuideEventState> item in m_roleDataProxy.CurRoleData().guideEventDic)
            {
                if (item.Value == GuideEventState.Doing)
                {
                    list.Add(item.Key);
                }
            }
            for (int i = 0; i < list.Count; i++)
            {
                GuideEventType type = list[i];
                if (m_roleDataProxy.CurRoleData().guideEventDic.ContainsKey(type))
                {
                    m_roleDataProxy.CurRoleData().guideEventDic[type] = GuideEventState.None;
                }
            }
        }

        public bool IsNeedEnterGuideFlow(GuideEventType type)
        {
            bool result = true;

            // 已经完成的直接返回false
            if (IsFinishGuideFlow(type))
            {
                return false;
            }
            
            // 判断上一步的所有步骤完成时才允许激活
            if (type == GuideEventType.GUIDE_MOVE_ROTATE
                || type == GuideEventType.GUIDE_MOVE_ROTATE_WAITING
                || type == GuideEventType.GUIDE_MOVE_FORWARD
                || type == GuideEventType.GUIDE_MAP_VOICEGUIDE)
            {
                result = this.IsFinishGuideFlow(type - 1);
            }
            else if (type == GuideEventType.GUIDE_SHOW_MAPBUTTON)
            {
                result = this.IsFinishGuideFlow(GuideEventType.GUIDE_MOVE_ROTATE);
            }
            else if (type == GuideEventType.GUIDE_OCEAN_LEARNVIEW_WAITING)
            {
                result = true;
                if (!this.IsFinishGuideFlow(GuideEventType.GUIDE_MAP_VOICEGUIDE)
                    || this.IsFinishGuideFlow(GuideEventType.GUIDE_OCEAN_LEARNSLIDER))
                {
                    result = false;
                }
            }
            else if (type == GuideEventType.GUIDE_OCEAN_LEARNVIEW)
            {
                result = this.IsFinishGuideFlow(GuideEventType.GUIDE_OCEAN_LEARNVIEW_WAITING);
            }
            else if (type == GuideEventType.GUIDE_OCEAN_LEARNVIEW_TRANSFORM)
            {
                result = true;
                if (!this.IsFinishGuideFlow(GuideEventType.GUIDE_TOPIC_CLOSETO)
                    || !this.IsFinishGuideFlow(GuideEventType.GUIDE_OCEAN_LEARNSLIDER))
                {
                    result = false;
                }
            }
            else if (type == GuideEventType.GUIDE_TOPIC_CLOSETO_WAITING)
            {
                result = this.IsFinishGuideFlow(GuideEventType.GUIDE_MOVE_ROTATE);
            }
            else if (type == GuideEventType.GUIDE_RACE_ENTRANCE)
            {
                result = false;
            }
            else if (type == GuideEventType.GUIDE_RACE_CLICK_MATCH)
            {
                result = false;
            }
            else if(type == GuideEventType.GUIDE_GARBAGE_CLOSETO)
            {
                result = this.IsFinishGuideFlow(GuideEventType.GUIDE_TOPIC_CLOSETO);
            }

            if (result)
            {
                if(CurGuideFlow == type)
                {
                    return false;
                }
                CurGuideFlow = type;
                if (m_roleDataProxy.CurRoleData().guideEventDic[CurGuideFlow] == GuideEventState.Doing)
                {
                    return false;
                }
                else if (m_roleDataProxy.CurRoleData().guideEventDic[CurGuideFlow] == GuideEventState.None)
                {
                    m_roleDataProxy.CurRoleData().guideEventDic[CurGuideFlow] = GuideEventState.Doing;
                    switch (type)
                    {
                        case GuideEventType.GUIDE_MOVE_FORWARD:
#if UNITY_ANDROID
                            DataStatisticsManager.SetPointData("StartForwardGuide", PointDataType.Guide, InterfaceType.PayInterface);
#endif
                            YouMengManager.SetGuideData("StartForwardGuide");
                            break;
                        case GuideEventType.GUIDE_MOVE_ROTATE:
#if UNITY_ANDROID
                            DataStatisticsManager.SetPointData("StartCameraGuide", PointDataType.Guide, InterfaceType.PayInterface);
#endif
                            YouMengManager.SetGuideData("StartCameraGuide");
                            break;
                        case GuideEventType.GUIDE_OCEAN_LEARNVIEW_WAITING:
                            break;
                        case GuideEventType.GUIDE_OCEAN_LEARNVIEW:
                            break;
                        case GuideEventType.GUIDE_OCEAN_LEARNSLIDER:
                            break;
                        case GuideEventType.GUIDE_TOPIC_CLOSETO_WAITING:
                            break;
                        case GuideEventType.GUIDE_TOPIC_CLOSETO:
#if UNITY_ANDROID
                            DataStatisticsManager.SetPointData("StartTopicGuide", PointDataType.Guide, InterfaceType.PayInterface);
#endif
                            YouMengManager.SetGuideData("StartTopicGuide");
                            break;
                        case GuideEventType.GUIDE_SHOW_MAPBUTTON:
                            break;
                        case GuideEventType.GUIDE_MAP_VOICEGUIDE:
                            break;
                        case GuideEventType.GUIDE_HANDBOOK_PUZZLE:
                            break;
                        case GuideEventType.GUIDE_HANDBOOK_FOOD:
                            break;
                        case GuideEventType.GUIDE_NAME_PRACTICE:
                            break;
                        case GuideEventType.GUIDE_APPEARANCE_PRACTICE:
                            break;
                        case GuideEventType.GUIDE_FOOD_PRACTICE:
                            break;
                        default:
                            break;
                    }
                    return true;
                }
            }
            
            return result;
        }

        public bool IsFinishGuideFlow(GuideEventType type)
        {
            if (m_roleDataProxy.CurRoleData().bFinishGuide)
            {
                return m_roleDataProxy.CurRoleData().bFinishGuide;
            }
            else if (!m_roleDataProxy.CurRoleData().guideEventDic.ContainsKey(type))
            {
                m_roleDataProxy.CurRoleData().guideEventDic.Add(type, GuideEventState.None);
                return false;
            }

            return m_roleDataProxy.CurRoleData().guideEventDic[type] == GuideEventState.Over;
        }

        public bool IsFinishGuide()
        {
            return true;
        }

        public bool IsSaveFinishGuideFlow(GuideEventType type)
        {
            if (m_roleDataProxy.CurRoleData().bFinishGuide)
            {
                return false;
            }
            else if (m_roleDataProxy.CurRoleData().guideEventDic.ContainsKey(type))
            {
                return m_roleDataProxy.CurRoleData().guideEventDic[type] == GuideEventState.Doing;
            }
            
            return false;
        }

        public void OnHandleFinishGuideStep(GuideEventType type)
        {
            if (type == GuideEventType.GUIDE_OCEAN_LEARNSLIDER)
            {
                this.ChangeGuideEventState(GuideEventType.GUIDE_OCEAN_LEARNVIEW_WAITING);
                this.ChangeGuideEventState(GuideEventType.GUIDE_OCEAN_LEARNVIEW);
            }
            if (CurGuideFlow == type)
            {
                this.ChangeGuideEventState(type);
                if(type != GuideEventType.GUIDE_TOPIC_CLOSETO)
                {
                    EventDispatcher.TriggerEvent(MsgEnterGuideStep);
                }
                this.NewGuideStepRequest((int)type);
                TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>().SaveData();
            }
        }

        public void ChangeGuideEventState(GuideEventType type)
        {
            if (m_roleDataProxy.CurRoleData().guideEventDic.ContainsKey(type))
            {
                m_roleDataProxy.CurRoleData().guideEventDic[type] = GuideEventState.Over;
            }
            else
            {
                m_roleDataProxy.CurRoleData().guideEventDic.Add(type, GuideEventState.Over);
            }
            switch (type)
            {
                case GuideEventType.GUIDE_MOVE_FORWARD:
#if UNITY_ANDROID
                    DataStatisticsManager.SetPointData("FinishForwardGuide", PointDataType.Guide, InterfaceType.PayInterface);
#endif
                    YouMengManager.SetGuideData("FinishForwardGuide");
                    break;
                case GuideEventType.GUIDE_MOVE_ROTATE:
#if UNITY_ANDROID
                    DataStatisticsManager.SetPointData("FinishCameraGuide", PointDataType.Guide, InterfaceType.PayInterface);
#endif
                    YouMengManager.SetGuideData("FinishCameraGuide");
                    break;
                case GuideEventType.GUIDE_OCEAN_LEARNVIEW_WAITING:
                    break;
                case GuideEventType.GUIDE_OCEAN_LEARNVIEW:
                    break;
                case GuideEventType.GUIDE_OCEAN_LEARNSLIDER:
                    break;
                case GuideEventType.GUIDE_TOPIC_CLOSETO_WAITING:
                    break;
                case GuideEventType.GUIDE_TOPIC_CLOSETO:
#if UNITY_ANDROID
                    DataStatisticsManager.SetPointData("FinishTopicGuide", PointDataType.Guide, InterfaceType.PayInterface);
#endif
                    YouMengManager.SetGuideData("FinishTopicGuide");
                    break;
                case GuideEventType.GUIDE_SHOW_MAPBUTTON:
                    break;
                case GuideEventType.GUIDE_MAP_VOICEGUIDE:
                    break;
                case GuideEventType.GUIDE_HANDBOOK_PUZZLE:
                    break;
                case GuideEventType.GUIDE_HANDBOOK_FOOD:
                    break;
                case GuideEventType.GUIDE_NAME_PRACTICE:
                    break;
                case GuideEventType.GUIDE_APPEARANCE_PRACTICE:
                    break;
                case GuideEventType.GUIDE_FOOD_PRACTICE:
                    break;
                default:
                    break;
            }
        }

        public void OnGMFinishGuideEventFlow(GuideEventType type)
        {
            NewGuideStepRequest((int)type);
            this.ChangeGuideEventState(type);
        }

        public bool IsOpenRace()
        {
            int num = 0;
            Dictionary<int, PracticeData>.Enumerator enumerator = TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>().CurRoleData().practiceDataDic.GetEnumerator();
            while (enumerator.MoveNext())
            {
                var item = enumerator.Current;
                PracticeData value = item.Value;
                for (int i = 0; i < value.finishStep.Length; i++)
                {
                    if (i == (int)GameConstant.PRACTICE_REGION.APPEARANCE || i == (int)GameConstant.PRACTICE_REGION.FAVORITE || i == (int)GameConstant.PRACTICE_REGION.FOOD)
                    {
                        if (value.finishStep[i] == 1)
                        {
                            num++;
                        }
                    }
                }
            }
            return num >= 3;
        }


    }
}
