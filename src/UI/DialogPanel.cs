/*
 * Popup that builds three button slots once in Init, then on each Show fills the title, the
 * content and as many slots as the DialogAction has button ids, hiding the rest. A click passes
 * that slot's id to the DialogAction and hides the panel only if no new action replaced it
 * meanwhile.
 */
using System;
using System.Collections.Generic;
using Core;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    /// <summary>
    /// The dialog of DialogSystem: data { title, content, DialogAction }. Each button of the
    /// DialogAction gets a slot with its Msg label; pressing it runs its action and closes the
    /// dialog, unless the action opened a new dialog in it.
    /// </summary>
    public class DialogPanel : UIBase
    {
        /// <summary>
        /// Slots Buttons/Button0 to Button2 must exist in the prefab; button ids beyond the third
        /// get no slot.
        /// </summary>
        private const int MaxButtonCount = 3;

        private Text m_titleText;
        private Text m_contentText;
        private List<Button> m_buttonList = new List<Button>();
        private List<Text> m_buttonTextList = new List<Text>();
        private DialogAction m_dialogAction;

        public DialogPanel()
        {
            LayerType = UILayerType.Popup;
            PanelShowType = UIShowType.Normal;
            AssetBundleName = "maps_tropic01_ui_dialogpanel";
            AssetName = "DialogPanel.prefab";
            HideNeedDestory = false;
        }

        public override void Init(GameObject go)
        {
            base.Init(go);
            m_titleText = Transform.Find("Title").GetComponent<Text>();
            m_contentText = Transform.Find("Content/Text").GetComponent<Text>();
            for (int i = 0; i < MaxButtonCount; i++)
            {
                Button button = Transform.Find("Buttons/Button" + i).GetComponent<Button>();
                // A copy per iteration, so each listener captures its own index rather than the
                // shared loop variable.
                int index = i;
                button.onClick.AddListener(() => OnClickButton(index));
                m_buttonList.Add(button);
                m_buttonTextList.Add(button.transform.Find("Text").GetComponent<Text>());
            }
        }

        public override void Show(UIData data, Action showCallback)
        {
            base.Show(data, showCallback);
            string title = (string)data.data[0];
            // A null or empty title hides the title object.
            m_titleText.gameObject.SetActive(!string.IsNullOrEmpty(title));
            SetText(m_titleText, title);
            SetText(m_contentText, (string)data.data[1]);
            m_dialogAction = (DialogAction)data.data[2];
            List<string> buttonIds = m_dialogAction.ButtonIds;
            for (int i = 0; i < m_buttonList.Count; i++)
            {
                bool used = i < buttonIds.Count;
                m_buttonList[i].gameObject.SetActive(used);
                if (used)
                {
                    // Each button id is a localization id held as a string and parsed to int; a
                    // non-numeric id throws FormatException.
                    SetText(m_buttonTextList[i], LocalizationConfig.GetInstance().GetStringByName(int.Parse(buttonIds[i])));
                }
            }
        }

        private void OnClickButton(int index)
        {
            // Kept locally because Invoke may show a new dialog, whose Show replaces
            // m_dialogAction before control returns here.
            DialogAction dialogAction = m_dialogAction;
            dialogAction.Invoke(dialogAction.ButtonIds[index]);
            // Reference equality: if the action opened another dialog in this panel, the panel
            // stays visible.
            if (m_dialogAction == dialogAction)
            {
                EventDispatcher.TriggerEvent<PanelType>("HideUIPanel", PanelType.DialogPanel);
            }
        }
    }
}
