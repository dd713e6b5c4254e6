/*
 * Main menu with two buttons. One opens ItemTipPanel with a message and this panel's GameObject
 * packed into UIData. The other asks CustomScenesManager to load the Ocean001 scene.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class MainMenuPanel : UIBase
    {
        private Button m_battleBtn;
        private Button m_shopBtn;

        public MainMenuPanel()
        {
            LayerType = UILayerType.Top;//ui主界面在最上面
            PanelShowType = UIShowType.Normal;
            AssetBundleName = "ui_main";
            AssetName = "MainMenuPanel.prefab";
            HideNeedDestory = false;
        }

        public override void Init(GameObject go)
        {
            base.Init(go);
            m_shopBtn = Transform.Find("shopBtn").GetComponent<Button>();
            m_battleBtn = Transform.Find("battleBtn").GetComponent<Button>();
            m_shopBtn.onClick.AddListener(__OnOpenShopPanel);
            m_battleBtn.onClick.AddListener(__OnEnterBattle);
        }

        void __OnOpenShopPanel()
        {
            string itemMsg = "物品信息";
            // The order matters: ItemTipPanel.Show reads index 0 as the string and index 1 as the
            // GameObject.
            object[] dataContent = { itemMsg ,this.GameObject};
            UIData data = new UIData();
            data.data = dataContent;
            EventDispatcher.TriggerEvent("ShowUIPanel", PanelType.ItemTipPanel, data);
        }


        void __OnEnterBattle()
        {
            TSingletonM<CustomScenesManager>.GetInstance().LoadOceanScene(GameSceneType.Ocean001, 0, 0);
        }
    }
}
