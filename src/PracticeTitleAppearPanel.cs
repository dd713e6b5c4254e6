/*
 * Shows a word prompt for the current practice step. The static PlayTitleAppear stores the word id
 * and asks the UI system to open this panel. Show then fills the prompt with a picture or the word
 * text, bounces it in, and plays the word's voice. After a timer it flies a star effect to flyPos,
 * slides the prompt out and raises events that hide the panel. PlayTitleAppear must set wordId
 * before Show reads it.
 */
using UI;
using UnityEngine;
using Core;
using ExcelParser;
using proxy;
using DG.Tweening;
using UnityEngine.UI;
using Common;

public class PracticeTitleAppearPanel : UIBase
{
    /// <summary>
    /// Static so PlayTitleAppear can set it before any panel instance exists; Show reads it later,
    /// when the UI system opens the panel.
    /// </summary>
    private static int wordId;
    public PracticeTitleAppearPanel()
    {
        LayerType = UILayerType.Guide;
        PanelShowType = UIShowType.Normal;
        AssetBundleName = "maps_tropic01_ui_practicetitleappearpanel";
        AssetName = "PracticeTitleAppearPanel.prefab";
        HideNeedDestory = true;
    }


    public GameObject m_tipsObj;
    private Transform flyEffect;
    public override void Init(GameObject go)
    {
        base.Init(go);
        m_tipsObj = Transform.Find("TipsImage").gameObject;
        flyEffect = Transform.Find("sharing_ stars_fei");
        m_tipsObj.SetActive(false);
    }

    public static Vector3 flyPos = new Vector3(-2, -2, 0);
    public override void Show(UIData data, System.Action showCallback)
    {
        base.Show(data, showCallback);

        var bean = WordMgr.instance.GetDataById(wordId);
        var Proxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<PracticeMainProxy>();

        // Seconds before the prompt enters. The Appearance step adds 3 (5 s in total); Food and
        // the other steps keep 2 s.
        float playtime = 2.0f;
        m_tipsObj.SetActive(true);
        // In the Food step a masked image replaces the text. The sprite loads asynchronously, so
        // the prompt can show before its picture is set.
        if (Proxy.GetCurPracticeState() == PracticeStep.Food)
        {
            m_tipsObj.transform.Find("train_qier/move/kuang/mask").gameObject.SetActive(true);
            m_tipsObj.transform.Find("train_qier/move/kuang/Text").gameObject.SetActive(false);
            var image = m_tipsObj.transform.Find("train_qier/move/kuang/mask/Image").GetComponent<Image>();
            var resourcesManager = TSingleton<ResourceLoader.ResourceManagerNew>.GetInstance();
            resourcesManager.LoadAssetAsync<Sprite>(bean.WordPicture + ".png", bean.Picture_Abname, (sprite)=>
            {
                image.sprite = sprite;
            });
        }
        else if (Proxy.GetCurPracticeState() == PracticeStep.Appearance)
        {
            playtime += 3;
            m_tipsObj.transform.Find("train_qier/move/kuang/Text").GetComponent<Text>().text = bean.WordText;
        }
        else
        {
            m_tipsObj.transform.Find("train_qier/move/kuang/Text").GetComponent<Text>().text = bean.WordText;
        }
        // From() starts the prompt at local X -2000 and bounces it back to its placed position
        // over 1.5 s, after playtime.
        var tweener = m_tipsObj.transform.DOLocalMoveX(-2000, 1.5f).SetEase(Ease.OutBounce).From().SetDelay(playtime);
        tweener.onComplete = () =>
        {
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", Utils.GetAssetName(bean.WordVoice, AssetSuffixEnum.ogg), bean.Voice_Abname);
        };

        // Delay in milliseconds: ceil(2 + 3) * 1000 = 5000, or 8000 for Appearance, which is 1.5 s
        // after the entry tween ends.
        TimerHeap.AddTimer((uint)Mathf.CeilToInt(playtime + 3) * 1000, 0, () =>
        {
            // Skips the effect and the exit if the panel was hidden before the timer fired.
            if (GetActiveSelf() == false)
                return;
            flyEffect.gameObject.SetActive(true);
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", AudioFilesMgr.instance.GetDataById(164005).AudioName + ".ogg", AudioFilesMgr.instance.GetDataById(164005).AbName);
            flyEffect.DOMove(flyPos, 1).OnComplete(() =>
            {
                flyEffect.gameObject.SetActive(false);
                // Tells the main panel the effect has landed, before the prompt slides out to the
                // right.
                EventDispatcher.TriggerEvent("PracticeMainPanel.PracticeTitleEffectlOver");
                m_tipsObj.transform.DOLocalMoveX(2000, 1).SetEase(Ease.InExpo).OnComplete(() =>
                {
                    m_tipsObj.SetActive(false);
                    //销毁
                    EventDispatcher.TriggerEvent("PracticeMainPanel.PracticeTitleAppearPanel");
                    EventDispatcher.TriggerEvent<PanelType>("HideUIPanel", PanelType.PracticeTitleAppearPanel);
                });
            });
        });
    }

    public static void PlayTitleAppear(int word=0)
    {
        wordId = word;
        EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.PracticeTitleAppearPanel, new UIData());
    }
}
