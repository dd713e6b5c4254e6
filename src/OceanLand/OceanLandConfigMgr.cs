using System;
using Abs;
using Core;
using Core.Network;
using CLIENT;
using proxy;
using QUESTION;

namespace OceanLand
{
    /// <summary>
    /// 海陆boss场景读表：当前题目取自服务器下发的题目，当前生物是题目的答案
    /// </summary>
    public class OceanLandConfigMgr : AbsConfigMgr
    {
        private int m_curQuestionId;

        public override void Init()
        {
            EventDispatcher.AddEventListener<MessagePackage>(Convert.ToUInt16(GAME_MSG_ID.NotifySendQuestionB).ToString(), OnSendQuestion);
        }

        public override void Destroy()
        {
            EventDispatcher.RemoveEventListener<MessagePackage>(Convert.ToUInt16(GAME_MSG_ID.NotifySendQuestionB).ToString(), OnSendQuestion);
        }

        private void OnSendQuestion(MessagePackage mp)
        {
            m_curQuestionId = SendQuestion.Parser.ParseFrom(mp.body).Question;
        }

        public ExcelParser.DeepseaQuestionsBean GetCurQuestionConf()
        {
            return DeepseaQuestionsMgr.instance.GetDataById(m_curQuestionId);
        }

        public OceanCreatureBean GetCreatureBean(int id)
        {
            return OceanCreatureMgr.instance.GetDataById(id);
        }

        public OceanCreatureDes_enBean GetCurCreatureDesEnBean()
        {
            return OceanCreatureDes_enMgr.instance.GetDataById(GetCurAnswer());
        }

        public OceanCreatureDes_zh_CNBean GetCurCreatureDesCNBean()
        {
            return OceanCreatureDes_zh_CNMgr.instance.GetDataById(GetCurAnswer());
        }

        private int GetCurAnswer()
        {
            return TSingleton<ProxyManager>.GetInstance().GetProxyByType<OceanLandProxy>().GetCurAnswer();
        }
    }
}
