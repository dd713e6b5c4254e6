/*
 * Popup panel that shows a text message passed in through UIData and closes itself by raising the
 * "HideUIPanel" event with its own PanelType. Init binds the text and the three buttons from the
 * prefab. Show fills the text. The ok, cancel and close buttons all route to the same hide
 * handler.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class ItemTipPanel : UIBase
    {
        Text m_content;
        Button m_okBtn;
        Button m_cancelBtn;
        Button m_closeBtn;
        public ItemTipPanel()
        {

            LayerType = UILayerType.Popup;
            PanelShowType = UIShowType.ReverseSwitch;
            AssetBundleName = "maps_tropic01_ui_itemtippanel";
            AssetName = "ItemTipPanel.prefab";
            HideNeedDestory = true;
        }

        public override void Init(GameObject go)
        {
            base.Init(go);
            m_content = Transform.Find("bg/content").GetComponent<Text>();
            m_okBtn = Transform.Find("bg/okBtn").GetComponent<Button>();
            m_cancelBtn = Transform.Find("bg/cancelBtn").GetComponent<Button>();
            m_closeBtn = Transform.Find("bg/closeBtn").GetComponent<Button>();
            m_okBtn.onClick.AddListener(__OnOk);
            m_cancelBtn.onClick.AddListener(__OnOk);
            m_closeBtn.onClick.AddListener(__OnOk);

        }

        public override void Show(UIData data, System.Action showCallback)
        {
            base.Show(data, showCallback);
            // Show expects data.data[0] to be a string and data.data[1] to be a GameObject, which
            // is the order MainMenuPanel packs them in. When data.data is null, the text from the
            // previous showing is left as it was.
            if (data.data != null)
            {
                m_content.text = (string)data.data[0];
                GameObject go = (GameObject)data.data[1];
                Debug.LogError("数据来源:" + go.name);
            }
        }

        void __OnOk()
        {
            Core.EventDispatcher.TriggerEvent("HideUIPanel", PanelType.ItemTipPanel);
        }
    }
}
