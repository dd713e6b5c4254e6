/*
 * Drives a wardrobe screen: it builds one button per shop entry that has a clothes row, shows only
 * the items of the chosen category, and dresses a preview model as owned items are clicked.
 * Unowned items open a buy dialog whose confirm checks the balance and sends a purchase request,
 * and the "BuyGoodsBack" event then unlocks the item and equips it. Init must create the role data
 * before the list is built, since icons pick the boy or girl variant from it. Key-up events from a
 * TV remote move a highlight over a two-column item grid, the category buttons and the dialog's
 * two buttons, and call the same handlers as clicks. Leaving the panel saves the outfit only when
 * it differs from the role's current one.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;
using UnityEngine.UI;
using Core;
using Core.Network;
using ExcelParser;
using proxy;
using CLIENT;
using COMMON;
using ROLE;
using DG.Tweening;

/*
 *   换装界面
 */

namespace UI
{
    public class ClothesPanel : UIBase
    {
        private Transform m_centerPart;
        private Transform m_leftPart;
        private Transform m_rightPart;
        private Transform m_suitBg;
        private Transform m_swimmingBg;
        private RectTransform m_swimmingTop;
        private RectTransform m_suitTop;
        private Transform m_suits;
        private Transform m_swimmings;
        private Text m_shell;
        private Button m_back_btn;
        private Button m_top_btn;
        private Button m_down_btn;
        private Button m_suitBtn;
        private Button m_swimmingBtn;
        private ScrollRect m_scrollRect;
        private RectTransform m_rectContentTrans;
        private RawImage m_rawImage;
        private GameObject m_clothesItem;

        private GameObject m_playerModel;
        private GameObject m_modelParent;

        /// <summary>
        /// Every created item, keyed by its shop id. It is filled once in InitClothesList and used
        /// to find items on click and on purchase replies; Add throws if two shop entries share an
        /// id.
        /// </summary>
        private Dictionary<int, ClothesItem> clothesItemDic;
        /// <summary>
        /// Preview role built from the player's surface. OnClickItem edits its surface, and
        /// OnClickBack compares that surface with the player's to decide whether to save.
        /// </summary>
        private RoleData m_roleData;
        /// <summary>
        /// The highlighted item for each clothes type, so picking a new item of a type can clear
        /// the old highlight of that same type.
        /// </summary>
        private Dictionary<int, ClothesItem> m_selectedItemDic;
        private Image m_suitBtnImg;
        private Image m_swimmingBtnImg;
        private Image m_buyIcon;
        private Button m_buyConfirmBtn;
        private Button m_buyCancelBtn;
        private Text m_costLabel;
        private GameObject m_buyView;

        private ClothesProxy clothesproxy;
        private RoleDataProxy roleProxy;

        private Transform cameraTrans;
        /// <summary>
        /// Shop id of the last clicked item; OnClickConfirm buys this id.
        /// </summary>
        private int selectedId;

        /// <summary>
        /// Page count for the up/down arrows, recomputed per category in OnClickSuitType;
        /// m_curPageIndex stays within 0 to m_totalPageNum - 1.
        /// </summary>
        private int m_totalPageNum;
        private int m_curPageIndex;
        /// <summary>
        /// Current category, 1-based so that category button index + 1 gives it. It stays -1 until
        /// the first OnClickSuitType call, which lets that call skip hiding a previous highlight.
        /// </summary>
        private int selectedType = -1;

        #region TV预留接口相关
        /// <summary>
        /// Highlight objects of the category buttons in child order; index i opens category i + 1.
        /// </summary>
        private List<GameObject> m_tvRightBtnSelectList = new List<GameObject>();
        private int m_iSelecRightBtnIdx = 0;//右侧按钮选中 索引
        /// <summary>
        /// Highlight objects of the current category's items, kept in the same order as
        /// m_tvCurShowClothesItemList so one index serves both lists.
        /// </summary>
        private List<GameObject> m_tvContentBtnSelectList = new List<GameObject>();
        private int m_iSelectContentBtnIdx = 0;//content服装按钮 选中 索引
        private List<ClothesItem> m_tvCurShowClothesItemList = new List<ClothesItem>();//当前分类的衣服
        private List<GameObject> m_tvConfirmSelectList = new List<GameObject>();//confirm 按钮
        private int m_iSelectConfirmIdx = 0;//购买界面 confirm按钮 选中 索引
        private int m_iHorizontalIdx = 0;//0：content服装按钮 ；1：右侧按钮
        #endregion

        public ClothesPanel()
        {
            LayerType = UILayerType.Top;  //界面类型
            PanelShowType = UIShowType.Normal;
            AssetBundleName = "maps_tropic01_ui_clothespanel";//包名
            AssetName = "ClothesPanel.prefab";  //物体名
            HideNeedDestory = true;  //切换界面是否需要删除

        }

        public override void Init(GameObject go)
        {
            base.Init(go);

            m_centerPart = Transform.Find("centerNode/centerPart");
            m_leftPart = Transform.Find("centerNode/leftPart");
            m_rightPart = Transform.Find("centerNode/rightPart");

            m_suits = m_rightPart.Find("suits");
            m_swimmings = m_rightPart.Find("swimmings");

            m_shell = m_leftPart.Find("shell/Text").GetComponent<Text>(); 

            m_back_btn = m_leftPart.Find("back_btn").GetComponent<Button>();
            m_top_btn = m_centerPart.Find("top_btn").GetComponent<Button>();
            m_down_btn = m_centerPart.Find("down_btn").GetComponent<Button>();
            cameraTrans = Transform.Find("ModelCam");
            m_scrollRect = m_centerPart.Find("scrollRect").GetComponent<ScrollRect>();
            m_rectContentTrans = m_centerPart.Find("scrollRect/viewPort/content").GetComponent<RectTransform>();
            m_clothesItem = m_centerPart.Find("clothItem").gameObject;
            m_modelParent = Transform.Find("ModelCam/model").gameObject;

            m_back_btn.onClick.AddListener(OnClickBack);
            m_top_btn.onClick.AddListener(OnClickUpArrows);
            m_down_btn.onClick.AddListener(OnClickDownArrows);
            clothesproxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<ClothesProxy>();
            roleProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>();

            m_buyView = Transform.Find("buyView").gameObject;
            m_buyConfirmBtn = Transform.Find("buyView/confirmBtn").GetComponent<Button>();
            m_buyCancelBtn = Transform.Find("buyView/cancelBtn").GetComponent<Button>();
            m_buyIcon = Transform.Find("buyView/icon").GetComponent<Image>();
            m_costLabel = Transform.Find("buyView/cost").GetComponent<Text>(); 
            m_buyConfirmBtn.onClick.AddListener(OnClickConfirm);
            m_buyCancelBtn.onClick.AddListener(OnClickCancel);

         
            // Must run before InitClothesList: it assigns m_roleData right away, and the list
            // reads IsBoy from it to pick icons. The model itself is set later, in a callback.
            LoadRoleModel();

            InitClothesList();

            // Four category highlights are registered. The up/down key bounds come from this
            // count, so a new category button needs a matching entry here.
            m_tvRightBtnSelectList.Add(m_suits.Find("suit/Select").gameObject);
            m_tvRightBtnSelectList.Add(m_suits.Find("suit (1)/Select").gameObject);
            m_tvRightBtnSelectList.Add(m_suits.Find("suit (2)/Select").gameObject);
            m_tvRightBtnSelectList.Add(m_suits.Find("suit (3)/Select").gameObject);

            // TV focus starts on the first category button. Passing -1 matches no index, so no
            // item is highlighted.
            m_iHorizontalIdx = 1;
            m_iSelecRightBtnIdx = 0;
            _SetUIRightBtnSelect(0);
            m_iSelectContentBtnIdx = 0;
            _SetUIContentBtnSelect(-1);

            // Cancel is added first, so index 0, the default focus, means cancel in TvInputKeyUp
            // and OnClickItem.
            m_tvConfirmSelectList.Add(this.Transform.Find("buyView/cancelBtn/Select").gameObject);
            m_tvConfirmSelectList.Add(this.Transform.Find("buyView/confirmBtn/Select").gameObject);
            _SetUIConfirmSelect(0);
            m_iSelectConfirmIdx = 0;

            m_shell.text = roleProxy.CurRoleData().star.ToString();

            // Hidden here and shown again in OnClickBack before the panel is destroyed.
            OceanWorldManager.GetInstance().ShowOceanCamera(false);
        }

        private void InitClothesList()
        {
            // The content stays hidden while items are added and is shown only after
            // OnClickSuitType(1) has hidden the items of other categories.
            m_rectContentTrans.gameObject.SetActive(false);
            clothesItemDic = new Dictionary<int, ClothesItem>();
            m_selectedItemDic = new Dictionary<int, ClothesItem>();

            ClothesBean clothesBean;

            string iconName;
            string assetName;

            // One item per shop entry; entries with no clothes row get no item.
            foreach (IDataBean cluster in shopMgr.instance.idDataDic.Values)
            {
                shopBean bean = (shopBean)cluster;

                clothesBean = ExcelParser.DataMgrBase<ClothesMgr>.instance.GetDataById(bean.ShopId);
                if (clothesBean == null)
                {
                    continue;
                }
                ClothesItem item = GameObject.Instantiate(m_clothesItem).GetComponent<ClothesItem>();

                item.transform.SetParent(m_rectContentTrans);
                item.transform.localScale = Vector3.one;

                item.gameObject.SetActive(true);

                item.data = bean;
                // Boy and girl variants use different icon names and bundles; the icon name gets
                // ".png" appended.
                if (m_roleData.IsBoy())
                {
                    iconName = clothesBean.IconBoy + ".png";
                    assetName = clothesBean.AbIconBoy;
                }
                else
                {
                    iconName = clothesBean.IconGirl + ".png";
                    assetName = clothesBean.AbIconGirl;
                }

                // Locked means not owned; clicking a locked item opens the buy dialog instead of
                // equipping it.
                item.SetLock(!clothesproxy.HaveClothes(bean.ShopId));
                item.costLabel.text = bean.Price.ToString();
                item.type = clothesBean.Type;
                // The item whose id equals the role's equipped id for its type starts highlighted.
                // It is recorded so that a later pick of the same type can clear it.
                if (roleProxy.CurRoleData().equipDic[(EquipType)clothesBean.Type].ID == bean.ShopId)
                {
                    m_selectedItemDic[item.type] = item;
                    item.Selected(true);
                }
                
                clothesItemDic.Add(bean.ShopId, item);
                // bean is declared by the foreach, so each closure keeps its own entry's shop id.
                item.gameObject.GetComponent<Button>().onClick.AddListener(() =>
                {
                    PlayBtnAudio();
                    OnClickItem(bean.ShopId);
                });

                ResourceLoader.ResourceManagerNew resouceManager = Core.TSingleton<ResourceLoader.ResourceManagerNew>.GetInstance();

                // The icon is set when the load finishes, and a null sprite leaves the prefab's
                // image. The buy dialog copies whatever sprite the item holds at click time.
                resouceManager.LoadAssetAsync<Sprite>(iconName, assetName, (Sprite sprite) =>
                {
                    if (sprite != null)
                    {
                        item.icon.sprite = sprite;
                        item.icon.SetNativeSize();
                    }
                });
            }

            for (int i = 0; i < m_suits.childCount; i++)
            {
                // Copied into a fresh local because the loop variable i is one variable shared by
                // every closure; without the copy, each button would see the final value. Child i
                // opens category i + 1, so child 0 opens category 1.
                int temp = i + 1;
                m_suits.GetChild(i).GetComponent<Button>().onClick.AddListener(() => OnClickSuitType(temp));
            }

            // Shows category 1 first and fills the TV item lists for it.
            OnClickSuitType(1);
            m_rectContentTrans.gameObject.SetActive(true);

        }

        public override void Show(UIData data, System.Action showCallback)
        {
            base.Show(data, showCallback);
        }

        public override void AddNotify()
        {
            Core.EventDispatcher.AddEventListener<int>("BuyGoodsBack", OnResBuyGoodsResponse) ;
            // The race star event name is the message id converted to ushort and then to a string.
            // RemoveNotify builds it the same way, so the listener really is removed.
            ushort notifyRaceStarID = System.Convert.ToUInt16(GAME_MSG_ID.NotifyRaceStar);
            Core.EventDispatcher.AddEventListener<MessagePackage>(notifyRaceStarID.ToString(), OnNotifyRaceStar);
            Core.EventDispatcher.AddEventListener<int>("TvInputKeyUp", TvInputKeyUp);

            base.AddNotify();
        }
        public override void RemoveNotify()
        {
            Core.EventDispatcher.RemoveEventListener<int>("BuyGoodsBack", OnResBuyGoodsResponse) ;
            ushort notifyRaceStarID = System.Convert.ToUInt16(GAME_MSG_ID.NotifyRaceStar);
            Core.EventDispatcher.RemoveEventListener<MessagePackage>(notifyRaceStarID.ToString(), OnNotifyRaceStar);
            Core.EventDispatcher.RemoveEventListener<int>("TvInputKeyUp", TvInputKeyUp);

            base.RemoveNotify();
        }

        private void TvInputKeyUp(int keyCode)
        {
            // Key events are ignored unless the UI manager names this panel as the one taking TV
            // input.
            if (TSingletonM<UIManager>.GetInstance().TvNeedTopPanel != PanelType.ClothesPanel)
            {
                return;
            }
            //中间确定按键 
            if (keyCode == 23 || keyCode == 66)
            {
                // While the buy dialog is open, the confirm key acts on the dialog's focused
                // button and leaves the grid alone.
                if (this.m_buyView.gameObject.activeSelf)
                {
                    if (m_iSelectConfirmIdx == 0)//Cancel
                    {
                        OnClickCancel();
                    }
                    else//Confirm
                    {
                        OnClickConfirm();
                    }
                }
                else
                {
                    // Only a focused item selects something. With a category button focused the
                    // key does nothing, since moving up or down has already opened that category.
                    if (m_iHorizontalIdx == 0)
                    {
                        PlayBtnAudio();
                        OnClickItem(m_tvCurShowClothesItemList[m_iSelectContentBtnIdx].data.ShopId);
                    }
                }
            }
            //返回键 
            else if (keyCode == 4)
            {
                if (m_buyView.gameObject.activeSelf)
                {
                    OnClickCancel();
                }
                else
                {
                    OnClickBack();
                }
            }
            //左键 
            else if (keyCode == 21)
            {
                // In the dialog, left always focuses cancel (index 0) and right always focuses
                // confirm (index 1).
                if (m_buyView.gameObject.activeSelf)
                {
                    m_iSelectConfirmIdx = 0;
                    _SetUIConfirmSelect(m_iSelectConfirmIdx);
                }
                else
                {
                    if (m_iHorizontalIdx == 1)//如果选中右边类型按钮；切换到content按钮
                    {
                        m_iHorizontalIdx = 0;
                        _SetUIRightBtnSelect(-1);
                        m_iSelectContentBtnIdx = 0;
                        _SetUIContentBtnSelect(m_iSelectContentBtnIdx);
                    }
                    else
                    {
                        // Inside the grid, left steps back one item and stops at the first item.
                        // It never wraps to the category column.
                        if (m_iSelectContentBtnIdx > 0)
                        {
                            m_iSelectContentBtnIdx--;
                            _SetUIContentBtnSelect(m_iSelectContentBtnIdx);
                        }
                    }
                }
            }
            //右键 
            else if (keyCode == 22)
            {
                if (m_buyView.gameObject.activeSelf)
                {
                    m_iSelectConfirmIdx = 1;
                    _SetUIConfirmSelect(m_iSelectConfirmIdx);
                }
                else
                {
                    // Right steps forward through the items. From the last item it moves focus to
                    // the category button used last and clears the item highlight. With a category
                    // button focused, right does nothing.
                    if (m_iHorizontalIdx == 0)
                    {
                        if (m_iSelectContentBtnIdx < m_tvContentBtnSelectList.Count - 1)
                        {
                            this.m_iSelectContentBtnIdx++;
                            _SetUIContentBtnSelect(m_iSelectContentBtnIdx);
                        }
                        else
                        {
                            m_iHorizontalIdx = 1;
                            _SetUIRightBtnSelect(m_iSelecRightBtnIdx);
                            _SetUIContentBtnSelect(-1);
                        }
                    }
                }
            }
            //上键 
            else if (keyCode == 19)
            {
                if (m_iHorizontalIdx == 1)
                {
                    if (m_iSelecRightBtnIdx > 0)
                    {
                        m_iSelecRightBtnIdx--;
                    }
                    _SetUIRightBtnSelect(m_iSelecRightBtnIdx);
                    // Every index opens category index + 1. This matches the down-key mapping,
                    // where index 1 opens category 2.
                    OnClickSuitType(m_iSelecRightBtnIdx + 1);
                }
                else
                {
                    // Items sit two per row, so up moves back by two; indexes 0 and 1 form the top
                    // row and stay put. Example: index 3 goes to 1.
                    if (m_iSelectContentBtnIdx > 1)
                    {
                        m_iSelectContentBtnIdx -= 2;
                        _SetUIContentBtnSelect(m_iSelectContentBtnIdx);
                    }
                }
            }
            //下键 
            else if (keyCode == 20)
            {
                if (m_iHorizontalIdx == 1)
                {
                    if (m_iSelecRightBtnIdx < m_tvRightBtnSelectList.Count-1)
                    {
                        m_iSelecRightBtnIdx++;
                    }
                    _SetUIRightBtnSelect(m_iSelecRightBtnIdx);
                    // The down key opens category index + 1, so right-panel index 0 maps to
                    // category 1 and index 3 maps to category 4, matching the up key. Going down
                    // from index 0 moves to index 1 and opens category 2, and at the bottom index
                    // the same category is chosen again, which returns early.
                    OnClickSuitType(m_iSelecRightBtnIdx + 1);
                }
                else
                {
                    // Down moves ahead by two only while a full step stays in range. Example: with
                    // 5 items, index 2 goes to 4, but index 3 stays, since 3 is not below 3.
                    if (m_iSelectContentBtnIdx < m_tvContentBtnSelectList.Count - 2)
                    {
                        m_iSelectContentBtnIdx += 2;
                        _SetUIContentBtnSelect(m_iSelectContentBtnIdx);
                    }
                }
            }
            
        }

        /// <summary>
        /// Shows the highlight at idx and hides all others; -1 hides every one. The two helpers
        /// below follow the same pattern.
        /// </summary>
        private void _SetUIRightBtnSelect(int idx)
        {
            for (int i = 0; i < m_tvRightBtnSelectList.Count; i++)
            {
                if (i == idx)
                {
                    m_tvRightBtnSelectList[i].SetActive(true);
                }
                else
                {
                    m_tvRightBtnSelectList[i].SetActive(false);
                }
            }
        }
        /// <summary>
        /// This list is rebuilt by OnClickSuitType, so idx always refers to the current category's
        /// items.
        /// </summary>
        private void _SetUIContentBtnSelect(int idx)
        {
            for (int i = 0; i < m_tvContentBtnSelectList.Count; i++)
            {
                if (i == idx)
                {
                    m_tvContentBtnSelectList[i].SetActive(true);
                }
                else
                {
                    m_tvContentBtnSelectList[i].SetActive(false);
                }
            }
        }
        private void _SetUIConfirmSelect(int idx)
        {
            for (int i = 0; i < m_tvConfirmSelectList.Count; i++)
            {
                if (i == idx)
                {
                    m_tvConfirmSelectList[i].SetActive(true);
                }
                else
                {
                    m_tvConfirmSelectList[i].SetActive(false);
                }
            }
        }

        /// <summary>
        /// Turns the preview model about its vertical axis only. A drag of 10 pixels to the right
        /// subtracts 20 degrees. It is attached as the drag handler only at the end of PlayerMove,
        /// when m_playerModel is already set.
        /// </summary>
        public void OnDragModel(UnityEngine.EventSystems.PointerEventData eventData)
        {
            float eulerAngleY = m_playerModel.transform.localRotation.eulerAngles.y;
            eulerAngleY += -eventData.delta.x * 2;
            m_playerModel.transform.localRotation = Quaternion.Euler(0, eulerAngleY, 0);
        }

        private void OnClickItem(int id)
        {
            // Stored before the ownership check, so the dialog's confirm knows which item to buy.
            selectedId = id;
            if (!clothesproxy.HaveClothes(id))
            {
                Core.EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", TSingleton<LocalizationConfig>.GetInstance().GetVoiceNameWithLanguage(261001), CommonVoiceParse.GetVoiceAbNameByID(261001));
                // An unowned item only opens the buy dialog with its icon and price; nothing is
                // equipped.
                m_buyView.SetActive(true);
                m_buyIcon.sprite = clothesItemDic[id].icon.sprite;
                m_costLabel.text = clothesItemDic[id].costLabel.text;

                //解锁购买界面的按钮处理
                m_iSelectConfirmIdx = 0;
                _SetUIConfirmSelect(m_iSelectConfirmIdx);
                return;
            }

            int type = DataMgrBase<ClothesMgr>.instance.GetDataById(id).Type;
            // Clicking the item already chosen for its type does nothing. Otherwise the previous
            // pick of that type loses its highlight.
            if (m_selectedItemDic.ContainsKey(type))
            {
                if (m_selectedItemDic[type].data.ShopId == id)
                {
                    return;
                }
                m_selectedItemDic[type].Selected(false);
            }
            m_selectedItemDic[type] = clothesItemDic[id];
            m_selectedItemDic[type].Selected(true);
            // Only these five types write into the surface. Any other type still reaches
            // UpdateWithSurface and ChangeEquipment with the surface unchanged.
            if (type == (int)EquipType.Hair)
            {
                m_roleData.surface.Hair = id;
            }
            else if (type == (int)EquipType.Face)
            {
                m_roleData.surface.Face = id;
            }
            else if (type == (int)EquipType.Chest)
            {
                m_roleData.surface.Cloth = id;
            }
            else if (type == (int)EquipType.Pants)
            {
                m_roleData.surface.Trousers = id;
            }
            else if (type == (int)EquipType.Feet)
            {
                m_roleData.surface.Shoes = id;
            }

            // The edited surface is applied to the role data before the model is re-dressed for
            // the changed type.
            m_roleData.UpdateWithSurface(m_roleData.surface);

            PlayerSkinManager.ChangeEquipment(m_roleData, (EquipType)type, m_playerModel, false);
        }

        private void OnClickSuitType(int type)
        {
            PlayBtnAudio();
            // Re-clicking the open category returns early, so the page index and TV lists are
            // kept.
            if (selectedType == type)
            {
                return;
            }

            if (selectedType != -1)
            {
                // GetChild(1) of a category button is its highlight, and category t is child t -
                // 1.
                m_suits.GetChild(selectedType - 1).GetChild(1).gameObject.SetActive(false);
            }

            selectedType = type;
            m_suits.GetChild(selectedType - 1).GetChild(1).gameObject.SetActive(true);

            int typeCount = 0;
            m_curPageIndex = 0;

            // Both TV lists are rebuilt together in dictionary order, so their indexes stay
            // aligned.
            m_tvContentBtnSelectList.Clear();
            m_tvCurShowClothesItemList.Clear();

            foreach (ClothesItem _item in clothesItemDic.Values)
            {
                if (_item.type == selectedType)
                {
                    m_tvContentBtnSelectList.Add(_item.transform.Find("tvSelect").gameObject);
                    m_tvCurShowClothesItemList.Add(_item);
                    _item.gameObject.SetActive(true);
                    typeCount++;
                }
                else
                {
                    _item.gameObject.SetActive(false);
                }
            }

            // Pages are typeCount * 6 / 4, rounded up. For example, 3 items give 18 / 4 = 4.5, so
            // 5 pages; 0 items give 0 pages.
            m_totalPageNum = Mathf.CeilToInt((typeCount * 6) / 4f);
        }


        private void OnClickBack()
        {
            PlayBtnAudio();
            COMMON.Surface surface = this.roleProxy.CurRoleData().surface;
            // A save request is sent only when the edited surface differs from the player's, so
            // backing out without changes sends nothing.
            if (!m_roleData.surface.Equals(surface))
            {
                clothesproxy.SaveWardrobeRequest(m_roleData.surface);
            }

            OceanWorldManager.GetInstance().ShowOceanCamera(true);

            //返回主界面
            EventDispatcher.TriggerEvent<PanelType>("DestoryUIPanel", PanelType.ClothesPanel);
        }
        private void OnResBuyGoodsResponse(int id)
        {
            // Purchase reply: the item is unlocked and then passed through OnClickItem, which
            // equips it on the preview once the proxy reports it as owned.
            clothesItemDic[id].SetLock(false);
            OnClickItem(id);
        }
        private void OnClickConfirm()
        {
            PlayBtnAudio();
            // The dialog closes before the balance check, so a failed check leaves only the error
            // dialog on screen.
            m_buyView.SetActive(false);
            shopBean shopBean = shopMgr.instance.GetDataById(selectedId);
            // Money type 1 is checked against shell and type 2 against star. Any other type skips
            // the check and goes straight to the request.
            if (shopBean.MoneyType == 1)
            {
                if (roleProxy.CurRoleData().shell < shopBean.Price)
                {
                    Core.EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", TSingleton<LocalizationConfig>.GetInstance().GetVoiceNameWithLanguage(261100), TSingleton<LocalizationConfig>.GetInstance().GetVoiceAssetBundelWithLanguage(261100));
                    TSingleton<DialogSystem>.GetInstance().ShowErrorDialogPanel(10007, null, null, null);
                    return;
                }
            }
            else if (shopBean.MoneyType == 2)
            {
                if (roleProxy.CurRoleData().star < shopBean.Price)
                {
                    Core.EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", TSingleton<LocalizationConfig>.GetInstance().GetVoiceNameWithLanguage(261100), TSingleton<LocalizationConfig>.GetInstance().GetVoiceAssetBundelWithLanguage(261100));
                    TSingleton<DialogSystem>.GetInstance().ShowErrorDialogPanel(10007, null, null, null);
                    return;
                }
            }

            // The result comes back through the "BuyGoodsBack" event, which is handled by
            // OnResBuyGoodsResponse.
            clothesproxy.BuyGoodsResRequest(roleProxy.CurRoleData().roleId, selectedId);
        }

        private void OnClickCancel()
        {
            PlayBtnAudio();
            m_buyView.SetActive(false);
        }

        private void OnClickSuit()
        {
            PlayBtnAudio();
            m_suitBg.gameObject.SetActive(true);
            m_swimmingBg.gameObject.SetActive(false);
            m_suitTop.anchoredPosition3D = new Vector3(-47, -17, 0);
            m_swimmingTop.anchoredPosition3D = new Vector3(133, 0, 0);
            m_suits.gameObject.SetActive(true);
            m_swimmings.gameObject.SetActive(false);
            m_swimmingBtnImg.color = new Color(1, 1, 1, 0.48f);
            m_suitBtnImg.color = new Color(1, 1, 1, 1);
            m_scrollRect.gameObject.SetActive(true);
        }

        private void OnClickSwimming()
        {

        }

        private void OnClickUpArrows()
        {
            PlayBtnAudio();
            // At page 0 the up arrow only plays the click sound.
            if (m_curPageIndex <= 0)
                return;
            m_curPageIndex = m_curPageIndex - 1;
            MoveScrollView(m_scrollRect);
        }

        public override void EnterAnimation(Action onComplete)
        {
            base.EnterAnimation(onComplete);

            // From() makes each part start offset by 1500 and slide back to its placed position
            // over 0.5 seconds: the center from above, and each side from its own side.
            m_centerPart.DOBlendableLocalMoveBy(new Vector3(0, 1500f, 0), 0.5f).From();
            m_leftPart.DOBlendableLocalMoveBy(new Vector3(-1500f, 0, 0), 0.5f).From();
            m_rightPart.DOBlendableLocalMoveBy(new Vector3(1500f, 0, 0), 0.5f).From();
        }

        private void OnClickDownArrows()
        {
            PlayBtnAudio();
            // With 0 or 1 pages this guard always returns, so MoveScrollView runs only when there
            // are at least two pages.
            if (m_curPageIndex >= m_totalPageNum - 1)
                return;
            m_curPageIndex = m_curPageIndex + 1;
            MoveScrollView(m_scrollRect);
        }

        private void MoveScrollView(ScrollRect scroll)
        {
            // Page p maps to 1 - p / (pages - 1), because a vertical normalized position of 1 is
            // the top. With 5 pages, page 2 scrolls to 0.5.
            float oneV = 1.0f / (m_totalPageNum - 1);
            float v = 1 - oneV * m_curPageIndex;
            float startValue = scroll.verticalNormalizedPosition;

            // The getter returns the position captured before the tween starts, so the half-second
            // tween always runs from there.
            DOTween.To(() => startValue, x => scroll.verticalNormalizedPosition = x, v, 0.5f);
        }

        public void PlayBtnAudio()
        {
            // Reads the click sound row from the audio table and appends ".ogg" to its name.
            AudioFilesBean audioFielsBean = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001);
            Core.EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", audioFielsBean.AudioName + ".ogg", audioFielsBean.AbName);
        }

        private void PlayerMove(float targetX)
        {
            //移动速度
            const float moveSpeed = 80f;
            //转身速度
            const float tempRotateSpeed = 0.3f;

            Vector3 tempPoint = m_playerModel.transform.position;
            // Only x changes; y and z are kept, in world space.
            Vector3 tempMovePoint = new Vector3(targetX, tempPoint.y, tempPoint.z);

            // If the model is already at the target, returning here also skips hooking up the drag
            // handler at the end of the chain.
            if (tempPoint == tempMovePoint)
            {
                return;
            }

            // The model first turns to face the target, then walks, then turns back to zero local
            // rotation and goes idle.
            Quaternion lookRotation = Quaternion.LookRotation(tempMovePoint - tempPoint);

            m_playerModel.transform.DORotateQuaternion(lookRotation, tempRotateSpeed).SetEase(Ease.Linear).OnComplete(() =>
            {
                MecanimBehaviour.AnimationKey tempKey = MecanimBehaviour.AnimationKey.Walk;
                float distance = Vector3.Distance(tempPoint, tempMovePoint);
                // The tween duration is the distance divided by the move speed.
                float tempMoveSpeed = distance / moveSpeed;
                m_playerModel.GetComponent<MecanimBehaviour>().PlayAnimation(tempKey, true);
                m_playerModel.transform.DOMove(tempMovePoint, tempMoveSpeed, false).SetEase(Ease.Linear).OnComplete(() =>
                {
                    //执行完动作后第一步，先把model的rotate 设回0
                    m_playerModel.transform.DOLocalRotate(Vector3.zero, tempRotateSpeed).SetEase(Ease.Linear).OnComplete(() =>
                    {
                        //归位转向之后，执行完idle动作之后
                        m_playerModel.GetComponent<MecanimBehaviour>().PlayAnimation(MecanimBehaviour.AnimationKey.Idle, true);
                        // Drag rotation is enabled only here, after the walk, so OnDragModel never
                        // runs before m_playerModel has been set.
                        EventTriggerListener.Get(m_rightPart.Find("Rotate/RotateObj").gameObject).onDrag = this.OnDragModel;
                    });
                });
            });
        }

        public override void Destroy()
        {
            // ModelCam is the parent of the model node, so the camera and the preview model are
            // removed together before the base teardown.
            UnityEngine.Object.DestroyImmediate(cameraTrans.gameObject);
            base.Destroy();
        }

        private void LoadRoleModel()
        {
            RoleDataProxy playerProxy = Core.TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>();

            m_roleData = RoleData.New();

            // The role data is built from a Surface made from the player's current surface.
            // OnClickItem later writes into m_roleData's surface, and OnClickBack compares it with
            // the player's.
            Surface surface = new Surface(playerProxy.CurRoleData().surface);
            m_roleData.UpdateWithSurface(surface);

            PlayerSkinManager.InstanceRoleModel(m_roleData, (playerModel) =>
            {
                m_playerModel = playerModel;
                m_playerModel.name = "child";
                m_playerModel.transform.SetParent(m_modelParent.transform);
                // Placed at local x 1.3; PlayerMove(0) then walks it to world x 0.
                m_playerModel.transform.localPosition = new Vector3(1.3f, 0, 0);
                m_playerModel.transform.localScale = Vector3.one;
                m_playerModel.transform.localEulerAngles = Vector3.zero;
                Common.Utils.SetLayer<SkinnedMeshRenderer>(m_modelParent.transform, 15);
                PlayerMove(0);
            }, m_modelParent, MecanimBehaviour.AnimationKey.Idle, true);
        }

        private void OnNotifyRaceStar(MessagePackage data)
        {
            // Parses the message body as RaceStar and shows its Star value in the same text that
            // Init filled from the role's star.
            RaceStar info = RaceStar.Parser.ParseFrom(data.body);
            m_shell.text = info.Star.ToString();
        }
    }
}
