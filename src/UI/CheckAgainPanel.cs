/*
 * Popup panel that, on each Show, fills its text with localized message QuestionMsgId and wires
 * its two buttons: OK calls Application.Quit, Cancel sends HideUIPanel for this panel.
 */
using System;
using Core;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    /// <summary>
    /// Asks before the game quits: confirm quits the application, cancel closes the question.
    /// </summary>
    public class CheckAgainPanel : UIBase
    {
        /// <summary>
        /// Id passed to LocalizationConfig for the question text.
        /// </summary>
        private const int QuestionMsgId = 100011;

        public CheckAgainPanel()
        {
            LayerType = UILayerType.Popup;
            PanelShowType = UIShowType.Normal;
            AssetBundleName = "maps_tropic01_ui_checkagainpanel";
            AssetName = "CheckAgainPanel.prefab";
            HideNeedDestory = true;
        }

        public override void Init(GameObject go)
        {
            base.Init(go);
            SetChildClick("BtnOk", OnClickOk);
            SetChildClick("BtnCancel", OnClickCancel);
        }

        public override void Show(UIData data, Action showCallback)
        {
            base.Show(data, showCallback);
            // Looked up on every Show, not once in Init.
            SetChildText("Content/Text", LocalizationConfig.GetInstance().GetStringByName(QuestionMsgId));
        }

        private void OnClickOk()
        {
            // Application.Quit has no effect in the Unity editor, so the panel stays open there.
            Application.Quit();
        }

        private void OnClickCancel()
        {
            EventDispatcher.TriggerEvent<PanelType>("HideUIPanel", PanelType.CheckAgainPanel);
        }
    }
}
