/*
 * Resolves the scene's table rows from the state held by OceanLandProxy. The question row comes
 * from the current question id. The English and Chinese creature description rows come from the
 * current answer id. Init and Destroy keep no state.
 */
using Abs;
using Core;
using proxy;

namespace OceanLand
{
    /// <summary>
    /// 海陆boss场景读表：当前题目取自服务器下发的题目，当前生物是题目的答案
    /// </summary>
    public class OceanLandConfigMgr : AbsConfigMgr
    {
        public override void Init()
        {
        }

        public override void Destroy()
        {
        }

        public ExcelParser.DeepseaQuestionsBean GetCurQuestionConf()
        {
            return DeepseaQuestionsMgr.instance.GetDataById(TSingleton<ProxyManager>.GetInstance().GetProxyByType<OceanLandProxy>().GetCurQuestion());
        }

        public OceanCreatureBean GetCreatureBean(int id)
        {
            return OceanCreatureMgr.instance.GetDataById(id);
        }

        public OceanCreatureDes_enBean GetCurCreatureDesEnBean()
        {
            // The current answer is a creature id, so it keys the description tables directly.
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
