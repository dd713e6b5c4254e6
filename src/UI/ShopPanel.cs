/*
 * Runs the VIP shop screen. Init wires two parallel sets of three purchase cards, a normal layout
 * and an alternate one used while the activity proxy reports National Day, and fills their prices
 * from data tables. Show then picks which set to display, refreshes the VIP labels and scales the
 * scroll view for wide screens. Mouse clicks and TV confirm keys both reach BuyGoods, which
 * records the goods id so PurchaseCompelete can adjust the layout afterwards. Each frame, OnUpdate
 * loads on demand the sprite of the strip image found at the bottom-centre of the camera view.
 * Card position, goods id and TV highlight share the mapping in GetIdByIndex.
 */
using System;
using System.Collections.Generic;
using COMMON;
using Core;
using DG.Tweening;
using proxy;
using purchase;
using ResourceLoader;
using UnityEngine;
using UnityEngine.UI;
using Vector3 = UnityEngine.Vector3;

namespace UI
{
    public class ShopPanel:UIBase
    {
        private Button m_backBtn;
        private ScrollRect m_sr;

        private Button m_restoreBtn;
        private Button m_restoreBtnNew;
        private GameObject m_cardRoot;
        private GameObject m_cardRootNew;
        private VerticalLayoutGroup m_contentLayout;
        private GameObject m_tipGo;
        private LocalizedText m_tipText;
        private GameObject m_Tips;
        private Button m_TipsExchangeBtn;
        private GameObject m_TipsNew;
        private Button m_drawGiftBtn;
        private GameObject m_crown;
        private GameObject m_crownNew;
        private RectTransform m_contentLayoutRt;
        private Vector3 m_contentLayoutPos;
        private GameObject m_srContent;
        private RectTransform m_srContentRt;
        private Vector2 m_srContentTempsize;
        private LocalizedText m_vipCrownText;
        private LocalizedText m_vipCrownTextNew;
        /// <summary>
        /// When false, TV confirm and TV left/right selection are ignored.
        /// </summary>
        bool m_isCanBuy = true;
        /// <summary>
        /// Holds six card transforms: indices 0–2 come from cardLayout and 3–5 from cardLayoutNew.
        /// UpdatePrice indexes this list directly.
        /// </summary>
        private List<Transform> m_vipCardTrans;
        /// <summary>
        /// Holds buy buttons in the same six-entry order. ShowOrHideBuyBtn toggles their parents.
        /// </summary>
        private List<Button> m_buyBtnList;
        private Button m_activityBtn;
        /// <summary>
        /// Goods id of the last BuyGoods call, read later by PurchaseCompelete.
        /// </summary>
        private int buyId;
        private proxy.ActivityProxy m_activityProxy;
        /// <summary>
        /// Screen aspect divided by the 1920x1080 aspect. Init clamps values of 1 or less to 1;
        /// larger values scale the scroll view in FixScreenSize.
        /// </summary>
        private float screenFitSize;
        /// <summary>
        /// Strip image transforms, indexed by the number in their "Image_i" child name. m_imgList
        /// holds their Image components in the same order.
        /// </summary>
        Transform[] m_imgTrans = null;
        private List<Image> m_imgList;
        /// <summary>
        /// TV-selected card, kept in 0..2 and turned into a goods id by GetIdByIndex.
        /// </summary>
        private int m_iSelectUIidx;
        /// <summary>
        /// When set, the next confirm key-up is consumed without buying and the flag clears.
        /// </summary>
        private bool m_isIgnoreUp = false;
        int m_iSelectQrcodeIdx = 0;
        /// <summary>
        /// Set by a key-down while this panel is TV top, and cleared after each handled key-up and
        /// on Hide. A key-up whose key-down happened elsewhere is therefore ignored.
        /// </summary>
        private bool m_bCanDealUpEvent = false;

        /// <summary>
        /// Highlight objects of the normal-layout cards. Their list position is the TV selection
        /// index.
        /// </summary>
        List<GameObject> m_tvButtonSelectList = new List<GameObject>();
        List<GameObject> m_tvQrcodeSelectList = new List<GameObject>();

        public ShopPanel()
        {
            LayerType = UILayerType.Guide;
            PanelShowType = UIShowType.Normal;
            AssetBundleName = "maps_tropic01_ui_shoppanel";
            AssetName = "ShopPanel.prefab";
            HideNeedDestory = true;
        }

        public override void Init(GameObject go)
        {
            base.Init(go);
            m_backBtn = Transform.Find("BackBtn").GetComponent<Button>();
            m_sr = Transform.Find("Scroll View").GetComponent<ScrollRect>();
            m_restoreBtn = Transform.Find("Scroll View/Viewport/Content/crownText/RestoreBtn").GetComponent<Button>();
            m_restoreBtnNew = Transform.Find("Scroll View/Viewport/Content/crownTextNew/RestoreBtn").GetComponent<Button>();
            m_cardRoot = Transform.Find("Scroll View/Viewport/Content/cardLayout").gameObject;
            m_cardRootNew = Transform.Find("Scroll View/Viewport/Content/cardLayoutNew").gameObject;
            m_contentLayout = Transform.Find("Scroll View/Viewport/Content/contentLayout").GetComponent<VerticalLayoutGroup>();
            m_contentLayoutRt = m_contentLayout.GetComponent<RectTransform>();
            m_contentLayoutPos = m_contentLayoutRt.position;
            m_srContent = Transform.Find("Scroll View/Viewport/Content").gameObject;
            m_srContentRt = m_srContent.GetComponent<RectTransform>();
            m_srContentTempsize = m_srContentRt.sizeDelta;
            m_vipCrownText = Transform.Find("Scroll View/Viewport/Content/crownText").GetComponent<LocalizedText>();
            m_vipCrownTextNew = Transform.Find("Scroll View/Viewport/Content/crownTextNew").GetComponent<LocalizedText>();
            m_contentLayout = Transform.Find("Scroll View/Viewport/Content/contentLayout").GetComponent<VerticalLayoutGroup>();
            m_tipGo = Transform.Find("Scroll View/Viewport/Content/tips").gameObject;
            m_tipText = Transform.Find("Scroll View/Viewport/Content/tips/Text").GetComponent<LocalizedText>();

            m_Tips = Transform.Find("Scroll View/Viewport/Content/tips").gameObject;
            m_TipsExchangeBtn = m_Tips.transform.Find("duihuan").GetComponent<Button>();

            m_TipsNew = Transform.Find("Scroll View/Viewport/Content/tipsNew").gameObject;
            m_drawGiftBtn = Transform.Find("Scroll View/Viewport/Content/tipsNew/DrawBtn").GetComponent<Button>();

            m_crown = Transform.Find("Scroll View/Viewport/Content/crownText").gameObject;
            m_crownNew = Transform.Find("Scroll View/Viewport/Content/crownTextNew").gameObject;
            m_activityBtn = Transform.Find("activityBtn").GetComponent<Button>();
            m_vipCardTrans = new List<Transform>();
            m_buyBtnList = new List<Button>();
            m_activityProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<ActivityProxy>();
            m_backBtn.onClick.AddListener(OnClickBack);
            m_activityBtn.onClick.AddListener(OnActivityClick);

            m_restoreBtn.onClick.AddListener(RestoreClick);
            m_restoreBtnNew.onClick.AddListener(RestoreClick);
            m_TipsExchangeBtn.onClick.AddListener(OnExchangeClick);

           // First loop covers the three cards of cardLayout. Each closure captures its own id
           // because id is declared inside the loop body. For example, i = 1 gives a button that
           // buys id 8.
           for (var i = 0; i < 3; i++)
           {
               var id = GetIdByIndex(i);
               var card = m_cardRoot.transform.GetChild(i);
               var buyBtn = card.Find("buyBtn/Image").GetComponent<Button>();
               var tag = card.Find("tag").gameObject;
               // Only the first two cards have their tag toggled. Card 0 shows its tag when
               // buy-one-get-two is off, card 1 when it is on. The flag is read only here.
               if ( i == 0 )
               {
                   tag.SetActive(!m_activityProxy.IsBuyOneGetTwo);
               }
               else if ( i == 1 )
               {
                   tag.SetActive(m_activityProxy.IsBuyOneGetTwo);
               }
               
               buyBtn.onClick.AddListener(() =>
               {
                   // Reports a click statistic per goods id before buying. Ids other than 6, 7 and
                   // 8 skip reporting but still buy.
                   switch ( id )
                   {
                       case 6:
                           DataStatisticsManager.SetPointData("click_open18_uv", PointDataType.UV, InterfaceType.PayInterface);
                           break;
                       case 7:
                           DataStatisticsManager.SetPointData("click_open588_uv", PointDataType.UV, InterfaceType.PayInterface);
                           break;
                       case 8:
                           DataStatisticsManager.SetPointData("click_open168_uv", PointDataType.UV, InterfaceType.PayInterface);
                           break;
                   }
                   BuyGoods(id);
               });
               
               m_buyBtnList.Add(buyBtn);
               m_vipCardTrans.Add(card);
               UpdatePrice(i);
           }
           
           // Repeats the wiring for cardLayoutNew, appending to the same lists so these cards take
           // indices 3–5. UpdatePrice(i+3) maps them back to goods ids.
           for (var i = 0; i < 3; i++)
           {
               var id = GetIdByIndex(i);
               var card = m_cardRootNew.transform.GetChild(i);
               var buyBtn = card.Find("buyBtn/Image").GetComponent<Button>();
               buyBtn.onClick.AddListener(() =>
               {
                   switch ( id )
                   {
                       case 6:
                           DataStatisticsManager.SetPointData("click_open18_uv", PointDataType.UV, InterfaceType.PayInterface);
                           break;
                       case 7:
                           DataStatisticsManager.SetPointData("click_open588_uv", PointDataType.UV, InterfaceType.PayInterface);
                           break;
                       case 8:
                           DataStatisticsManager.SetPointData("click_open168_uv", PointDataType.UV, InterfaceType.PayInterface);
                           break;
                   }
                   BuyGoods(id);
               });
               
               m_buyBtnList.Add(buyBtn);
               m_vipCardTrans.Add(card);
               UpdatePrice(i+3);
           }
            GetImgTrans();
            // Both restore buttons keep their RestoreClick listener but start hidden.
            m_restoreBtn.gameObject.SetActive(false);
            m_restoreBtnNew.gameObject.SetActive(false);
            // Example: at 2340x1080, 2.1667 × 0.5625 ≈ 1.219, so the view is scaled. At 1920x1080
            // the result is exactly 1 and takes the clamp branch.
            screenFitSize = Screen.width / (float)Screen.height * 1080/1920;
            Debug.LogError($"screenFitSize = {screenFitSize}");
            if( screenFitSize <= 1)
            {
                screenFitSize = 1;
                // At 16:9 or narrower, Image_9 is placed at a fixed local position.
                Transform.Find("Scroll View/Viewport/Content/contentLayout/Image_9").localPosition = new Vector3(0, -12973.75f, 0);
            }


            m_tvButtonSelectList.Add(m_cardRoot.transform.Find("cardItem_forever/Select").gameObject);
            m_tvButtonSelectList.Add(m_cardRoot.transform.Find("cardItem_year/Select").gameObject);
            m_tvButtonSelectList.Add(m_cardRoot.transform.Find("cardItem_month/Select").gameObject);
        }

        /// <summary>
        /// Shows only the highlight at idx. An idx outside the list hides every highlight.
        /// </summary>
        void _SetUIButtonSelect(int idx)
        {
            for (int i = 0; i < m_tvButtonSelectList.Count; i++)
            {
                m_tvButtonSelectList[i].SetActive(i == idx);
            }
        }

        void GetImgTrans()
        {
            // Children are looked up by the name "Image_" + i, not by sibling order, so array
            // index i always matches the name's number.
            GameObject go = Transform.Find("Scroll View/Viewport/Content/contentLayout").gameObject;
            m_imgTrans = new Transform[go.transform.childCount];
            m_imgList = new List<Image>();
            for (int i = 0; i < go.transform.childCount; i++)
            {
                var item = go.transform.Find("Image_" + i);
                m_imgTrans[i] = item;
                Image img = item.GetComponent<Image>();
                // Sprites are cleared so PreLoadPic sees null and loads each image only when it
                // becomes current.
                img.sprite = null;
                m_imgList.Add(img);
            }
        }

        void OnExchangeClick()
        {
            UIData uid = new UIData();
            // Passes -1 instead of a goods id, so the purchase panel opens with no item chosen.
            uid.data = new object[]{PanelToPurchase.Shop,-1};
            EventDispatcher.TriggerEvent("ShowUIPanel", PanelType.PurchasePanel, uid);
        }

        public override void Destroy()
        {
            base.Destroy();
        }

        public override void AddNotify()
        {
            base.AddNotify();
            EventDispatcher.AddEventListener("PurchaseCompelete", PurchaseCompelete);
            EventDispatcher.AddEventListener<List<ItemPair>>("ActivityEventType.ActivitySuccessTips",ShowSuccess);
            EventDispatcher.AddEventListener<int>("TvInputKeyDown", TvInputKeyDown);
            EventDispatcher.AddEventListener<int>("TvInputKeyUp", TvInputKeyUp);
        }

        public override void RemoveNotify()
        {
            base.RemoveNotify();
            EventDispatcher.RemoveEventListener("PurchaseCompelete", PurchaseCompelete);
            EventDispatcher.RemoveEventListener<List<ItemPair>>("ActivityEventType.ActivitySuccessTips",ShowSuccess);
            EventDispatcher.RemoveEventListener<int>("TvInputKeyDown", TvInputKeyDown);
            EventDispatcher.RemoveEventListener<int>("TvInputKeyUp", TvInputKeyUp);
        }

        void TvInputKeyDown(int keyCode)
        {
            if (TSingletonM<UIManager>.GetInstance().TvNeedTopPanel != PanelType.ShopPanel)
            {
                return;
            }

            // Arms the next key-up. See m_bCanDealUpEvent.
            m_bCanDealUpEvent = true;
        }

        void TvInputKeyUp(int keyCode)
        {
            if (TSingletonM<UIManager>.GetInstance().TvNeedTopPanel == PanelType.ShopPanel)
            {
                if (!m_bCanDealUpEvent)
                {
                    return;
                }
                m_bCanDealUpEvent = false;

                // Codes 23 and 66 buy the selected card. With the default selection 2, the id is
                // 6.
                if (keyCode == 23 || keyCode == 66)
                {
                    if (m_isIgnoreUp)
                    {
                        m_isIgnoreUp = false;
                        return;
                    }

                    if (m_isCanBuy)
                    {
                        var id = GetIdByIndex(m_iSelectUIidx);

                        switch ( id )
                        {
                            case 6:
                                DataStatisticsManager.SetPointData("click_open18_uv", PointDataType.UV, InterfaceType.PayInterface);
                                break;
                            case 7:
                                DataStatisticsManager.SetPointData("click_open588_uv", PointDataType.UV, InterfaceType.PayInterface);
                                break;
                            case 8:
                                DataStatisticsManager.SetPointData("click_open168_uv", PointDataType.UV, InterfaceType.PayInterface);
                                break;
                        }
                        BuyGoods(id);
                    }
                }
                else if (keyCode == 4)
                {
                    OnClickBack();
                }
                else if (keyCode == 19)
                {
                    float y = m_srContentRt.localPosition.y;
                    m_srContentRt.DOLocalMoveY(y - 900, 0.3f);
                }
                else if (keyCode == 20)
                {
                    float y = m_srContentRt.localPosition.y;
                    m_srContentRt.DOLocalMoveY(y + 900, 0.3f);
                }
                else if (keyCode == 21)
                {
                    if (m_isCanBuy)
                    {
                        if (m_iSelectUIidx > 0)
                        {
                            m_iSelectUIidx --;
                        }
                        _SetUIButtonSelect(m_iSelectUIidx);
                    }
                }
                else if (keyCode == 22)
                {
                    if (m_isCanBuy)
                    {
                        if (m_iSelectUIidx < m_tvButtonSelectList.Count - 1)
                        {
                            m_iSelectUIidx ++;
                        }
                        _SetUIButtonSelect(m_iSelectUIidx);
                    }
                }
            }
        }

        public override void Show(UIData data, Action showCallback)
        {
            base.Show(data, showCallback);
            var o = TSingleton<ProxyManager>.GetInstance().GetProxyByType<OceanProxy>();
            // The gift entrance is considered only when the reward time is positive.
            if (o.GuoqingRewardtime > 0)//国庆
            {
                ShowGiftEntrance(o.GuoqingRewardtime);
            }
            m_TipsExchangeBtn.gameObject.SetActive(false);
            // A value of 1 puts the scroll view at its top.
            m_sr.verticalNormalizedPosition = 1;
            m_activityProxy.CheckActivityOpen(2);
            RefrashCard();
            // SVip players lose the activity button unless the ocean proxy reports an open
            // activity.
            if (TSingleton<ProxyManager>.GetInstance().GetProxyByType<PurchaseProxy>().CurVipType == VipType.SVip)
            {
                if (!TSingleton<ProxyManager>.GetInstance().GetProxyByType<OceanProxy>().IsOpenActivity)
                {
                    m_activityBtn.gameObject.SetActive(false);
                }
            }
            
            FixScreenSize();
            // The layout is chosen on every Show, so a change in the National Day flag applies the
            // next time the shop opens.
            if (m_activityProxy.IsNationalDay)
            {
                ShowNewView(1);
            }
            else
            {
                ShowNewView(0);
            }
            // Each Show resets the TV selection to card 2 (goods id 6).
            m_iSelectUIidx = 2;
            _SetUIButtonSelect(2);
        }

        public override void Hide()
        {
            base.Hide();
            // Clearing the flag means a key-up after reopening needs a fresh key-down on this
            // panel.
            m_bCanDealUpEvent = false;
        }

        /// <summary>
        /// Maps card index to goods id: 0 → 7, 1 → 8, and anything else, including 2 or negatives,
        /// → 6.
        /// </summary>
        private int GetIdByIndex(int index)
        {
            int id = 0;
                
            if (index == 0)
            {
                id = 7;
            }
            else if (index == 1)
            {
                id = 8;
            }
            else
            {
                id = 6;
            }
            return id;
        }

        public static string GetSystemLanguage()
        {
            return "CN";
        }

        /// <summary>
        /// Accepts indices 0–5. For example, 4 folds to 1, giving goods id 8 and the
        /// fourth-from-zero card in the new layout. The price comes from the Ware_android row's CNY
        /// wrapped in a size tag. When the original-price text is empty, its child "Text" is
        /// hidden.
        /// </summary>
        private void UpdatePrice(int index)
        {
           var newindex = index;

           newindex = index>2?index-3:index;

           var id = GetIdByIndex(newindex);
           var wareBean = ExcelParser.DataMgrBase<WareMgr>.instance.GetDataById(id);
           var ware_androidBean = ExcelParser.DataMgrBase<Ware_androidMgr>.instance.GetDataById(id);
           
           var card = m_vipCardTrans[index];
           var price = card.Find("price").GetComponent<Text>();
           var oriPrice = card.Find("oriPrice").GetComponent<Text>();
           price.text = GetPrice(string.Format("<size=68>{0}</size>", ware_androidBean.CNY),newindex );
           oriPrice.text = GetOriPrice(ware_androidBean.Original_CNY,newindex);
           if (string.IsNullOrEmpty(oriPrice.text))
           {
               oriPrice.transform.Find("Text").gameObject.SetActive(false);
           }
        }

        /// <summary>
        /// Index 0 returns the sized price unchanged. Indices 1 and 2 insert it into a localized
        /// template; any other index formats with message id 0.
        /// </summary>
        private string GetPrice(string str,int index)
        {
            if (string.IsNullOrEmpty(str))
            {
                return string.Empty;
            }

            int strId = 0;
            if ( index == 0)
            {
                return str;
            }
            else if(index == 1)
            {
                strId = 262402;
            }
            else if (index ==2)
            {
                strId = 262205;
            }
            
            var s =  string.Format(MsgParse.GetMsg(strId), str);
            return s;
        }
        
        /// <summary>
        /// All three indices format through a localized template. A null or empty original price
        /// yields an empty string, which UpdatePrice uses to hide the strikeout child.
        /// </summary>
        private string GetOriPrice(string str,int index)
        {
            if (string.IsNullOrEmpty(str))
            {
                return string.Empty;
            }

            int strId = 0;
            if ( index == 0)
            {
                strId = 262102;
            }
            else if(index == 1)
            {
                strId = 262202;
            }
            else if (index ==2)
            {
                strId = 262302;
            }
            var _s =  string.Format(MsgParse.GetMsg(strId), str);
            return _s;
        }

        private void BuyGoods(int id)
        {
            PlayBtnAudio();
            // Stored so PurchaseCompelete knows which goods finished.
            buyId = id;
            // In console mode the purchase panel is not opened. Only a network reconnect is
            // requested.
            if (AppConst.ConsoleGameMode)
            {
                TSingleton<ProxyManager>.GetInstance().GetProxyByType<LoginProxy>().ReconnectNetwork();
            }
            else
            {
                UIData uid = new UIData();
                uid.data = new object[] {PanelToPurchase.Shop, id};
                EventDispatcher.TriggerEvent("ShowUIPanel", PanelType.PurchasePanel, uid);
            }

        }

        public void PlayBtnAudio()
        {
            // Plays UI sound 130001 by firing an event with its file name plus ".ogg" and its
            // bundle name.
            var audioBean = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001);
            EventDispatcher.TriggerEvent("SettingEvent.PlayUISound", audioBean.AudioName + ".ogg", audioBean.AbName);
        }

        private void RefrashCard()
        {
            // Both crown labels get the same text so either layout shows it. Vip and TimeoutVip
            // include the expiry date; SVip hides every buy button. Other types change nothing.
            var provider = TSingleton<ProxyManager>.GetInstance().GetProxyByType<PurchaseProxy>();
            var vt = provider.CurVipType;
            Debug.Log("vt =" + vt);
            if (vt == VipType.Normal)
            {
                m_vipCrownText.SetLocalizationName(262006);
                m_vipCrownTextNew.SetLocalizationName(262006);
               ShowOrHideBuyBtn(true);
            }
            else if (vt == VipType.Vip)
            {
                m_vipCrownText.SetLocalizationName(262007,GetTimeOutStr());
                m_vipCrownTextNew.SetLocalizationName(262007,GetTimeOutStr());
                ShowOrHideBuyBtn(true);
            }
            else if(vt == VipType.TimeoutVip)
            {
                m_vipCrownText.SetLocalizationName(262008,GetTimeOutStr());
                m_vipCrownTextNew.SetLocalizationName(262008,GetTimeOutStr());
                ShowOrHideBuyBtn(true);
            }
            else if (vt == VipType.SVip)
            {
                m_vipCrownText.SetLocalizationName(262009);
                m_vipCrownTextNew.SetLocalizationName(262009);
                ShowOrHideBuyBtn(false);
            }
        }

        private string GetTimeOutStr()
        {
            // Formats the proxy's expiry timestamp, converted by GetTime, as a local yyyy-MM-dd
            // date.
            var provider = TSingleton<ProxyManager>.GetInstance().GetProxyByType<PurchaseProxy>();
            var expirationTime = provider.ExpirationTime;
            var dt = GetTime(expirationTime);
            Debug.Log("会员到期时间" + dt.ToString("yyyy-MM-dd hh:mm:ss"));
            return dt.ToString("yyyy-MM-dd");
        }

        private void ShowOrHideBuyBtn(bool isShow)
        {
            foreach (var btn in m_buyBtnList)
            {
               // Toggles the parent of each Image button, so the whole buyBtn object of all six
               // cards is shown or hidden.
               btn.transform.parent.gameObject.SetActive(isShow);
            }
        }
        
        public static DateTime GetTime(long TimeStamp, bool AccurateToMilliseconds = false)
        {
            // Converts a Unix timestamp by adding ticks (100 ns each) to the local-time epoch.
            // Seconds × 10,000,000 or milliseconds × 10,000. For example, 86400 seconds lands one
            // day after the epoch.
            DateTime dt = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
            if (AccurateToMilliseconds)
            {
                return dt.AddTicks(TimeStamp * 10000);            //精确到毫秒的值是timeStamp* 10000
            }
            return dt.AddTicks(TimeStamp * 10000000);
        }

        private void ShowGiftEntrance(ulong time)
        {
            var p = TSingleton<ProxyManager>.GetInstance().GetProxyByType<PurchaseProxy>();
            // Only players who already bought goods 8 get the gift view.
            if (!p.HaveBuyGoods(8))
            {
                return;
            }

            // The current UTC time in whole seconds is compared with the reward time before
            // choosing the view.
            var ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
            var clientTime = Convert.ToUInt64(ts.TotalSeconds);
            SetGiftView(clientTime < time);
        }

        private void SetGiftView(bool active)
        {
            // Visibility depends on popup 107's State: 0 shows the old tips, any other state shows
            // the new tips.
            var pop = m_activityProxy.GetPopupByID(107);
            var r = pop.State == 0;
            m_TipsNew.SetActive(!r);
            m_Tips.SetActive(r);
        }

        private void OnActivityClick()
        {
            UIData uid = new UIData();
            // Listing the shop in needHidePanelList hides it when the activity panel opens.
            uid.needHidePanelList.Add(PanelType.ShopPanel);
            EventDispatcher.TriggerEvent("ShowUIPanel", PanelType.ActivityPanel, uid);
        }

        private void FixScreenSize()
        {
            // Example: with a fit of 1.219, the scroll view scales by 1.219 and moves to y = (1 −
            // 1.219) × 540 ≈ −118.3.
            if (screenFitSize <= 1)
            {
                return;
            }

            Vector2 s = new Vector2(screenFitSize, screenFitSize);
            m_sr.transform.localScale = s;
            m_sr.transform.localPosition = new Vector3(0, (1-screenFitSize) * 540, 0);
        }

        private void ShowNewView(int id)
        {
            // Id 0 only swaps the card roots. The positions set by the other branch stay as they
            // are.
            if (id == 0)
            {
                m_cardRoot.SetActive(true);
                m_cardRootNew.SetActive(false);
            }
            else
            {
                m_cardRoot.SetActive(false);
                m_cardRootNew.SetActive(true);
                // Any non-zero id shows the new cards and moves the content and both tip blocks to
                // fixed local positions.
                m_contentLayoutRt.localPosition = new Vector3(0,4891, 0);
                m_Tips.transform.localPosition = new Vector3(0, 4991, 0);
                m_TipsNew.transform.localPosition = new Vector3(0,5001, 0);
            }
        }

        public override void OnUpdate(float deltaTime)
        {
            base.OnUpdate(deltaTime);
            PreLoadPic();
        }

        private void PreLoadPic()
        {
            // Runs every frame. It loads only while the current image still has no sprite.
            var res = TSingleton<ResourceManagerNew>.GetInstance();
            var index = GetPicIndex();
            if (m_imgList[index].sprite == null)
            {
                // Image index i loads asset "i+1", with "_en" appended in English. For example,
                // index 0 loads "1" or "1_en" from the purchase icon bundle.
                var id = (index + 1) + string.Empty;
                if (TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage() == LanguageDefine.EN)
                {
                    id += "_en";
                }

                var assetName =  Common.Utils.GetAssetName(id, AssetSuffixEnum.png);
                var bundelName = "maps_tropic01_icon_purchase";
                res.LoadAssetAsync<Sprite>(assetName, bundelName, sp =>
                {
                    // The callback writes to the captured index, so it fills the image that was
                    // current when the load began, then resizes it to the sprite.
                    m_imgList[index].sprite = sp;
                    m_imgList[index].SetNativeSize();
                });
            }
        }

        private int GetPicIndex()
        {
            var index = 0;
            // Viewport (0.5, 0) is the bottom-centre of the UI camera.
            Vector3 v = new Vector3(0.5f, 0, 0);
            Vector3 pos = TSingletonM<UIManager>.GetInstance().Canvas.worldCamera.ViewportToWorldPoint(v);
            for (int i = 0; i < m_imgTrans.Length; i++)
            {
                // Picks the first image whose world y is at or below that point. If none
                // qualifies, index 0 is returned.
                if (pos.y >= m_imgTrans[i].position.y)
                {
                    index = i;
                    break;
                }
            }
            return index;
        }
        
        private void RestoreClick()
        {
            Debug.LogError("restore click!");
            PlayBtnAudio();
            // Restore goes straight to the purchase manager. The card view updates only when later
            // events fire.
            TSingleton<PurchaseManager>.GetInstance().Restore();
        }

        private void PurchaseCompelete()
        {
            // After any purchase the labels refresh. Goods 8 during National Day switches to the
            // new tips; goods 7 returns to the normal card layout.
            RefrashCard();
            if (buyId == 8&&m_activityProxy.IsNationalDay)
            {
                m_TipsNew.SetActive(true);
                m_Tips.SetActive(false);
            }

            if (buyId == 7)
            {
                ShowNewView(0);
            }
        }

        private void ShowSuccess(List<ItemPair> itemList)
        {
            // Delays the refresh by 500 timer units after the activity success event.
            TimerHeap.AddTimer(500, 0, () =>
            {
                RefrashCard();
            });
        }


        private void OnClickBack()
        {
            // Resets the card layout before hiding so the next Show starts from the normal view.
            PlayBtnAudio();
            ShowNewView(0);
            EventDispatcher.TriggerEvent("HideUIPanel", PanelType.ShopPanel);
            var pro = TSingleton<ProxyManager>.GetInstance().GetProxyByType<PurchaseProxy>();
            var type = pro.CurVipType;
            // SVip players get a "not new" event. Otherwise a pending popup is shown, but only
            // when the main scene is active.
            if (type == VipType.SVip)
            {
                EventDispatcher.TriggerEvent("PlayerIsNew", false);
            }
            else if (m_activityProxy.CurrPopup != null && TSingletonM<CustomScenesManager>.GetInstance().CurGameScene == GameSceneType.Main)
            {
                UIData uid = new UIData();
                uid.data = new object[]{ m_activityProxy.CurrPopup };
                EventDispatcher.TriggerEvent("ShowUIPanel", PanelType.PopupPanel,uid);
            }
        }
    }
}
