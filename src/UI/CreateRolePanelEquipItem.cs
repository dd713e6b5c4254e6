/*
 * A clickable entry in the role-creation equipment list. Start makes sure the entry has a Button
 * and sends its clicks to OnClickButton. A click plays the sound for AudioFiles entry 130001,
 * broadcasts this entry's index as "UIMsgSelectRoleEquip" and calls PlayerLookCloth on the owning
 * panel. Init must run before any click, because it supplies that panel and the two backgrounds
 * the select effects switch.
 */
using ExcelParser;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class CreateRolePanelEquipItem : MonoBehaviour
    {
        public GameObject m_itemBg;
        public GameObject m_selectBg;

        private CreateRolePanel m_rolePanel;
        private int m_index;

        public int index
        {
            set
            {
                this.m_index = value;
            }
            get
            {
                return this.m_index;
            }
        }

        private void Start()
        {
            // A Button is added only when none exists, so the listener below always has a target.
            if (base.transform.GetComponent<Button>() == null)
            {
                base.gameObject.AddComponent<Button>();
            }
            base.GetComponent<Button>().onClick.AddListener(new UnityEngine.Events.UnityAction(this.OnClickButton));
        }

        public void Init(CreateRolePanel rolePanel)
        {
            this.m_rolePanel = rolePanel;
            // Init overwrites anything assigned to these public fields. A missing Blue or SelectBg
            // child makes Find return null, and reading .gameObject then throws.
            this.m_itemBg = base.transform.Find("Blue").gameObject;
            this.m_selectBg = base.transform.Find("SelectBg").gameObject;
        }

        public void OnClickButton()
        {
            Core.EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", string.Format("{0}.{1}", DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001).AudioName, AssetSuffixUtils.GetAssetSuffixString(AssetSuffixEnum.ogg)), DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001).AbName);
            Core.EventDispatcher.TriggerEvent<int>("UIMsgSelectRoleEquip", this.index);
            this.m_rolePanel.PlayerLookCloth();
        }

        /// <summary>
        /// The two effect methods are exact opposites, so exactly one of the two backgrounds is
        /// visible after either call.
        /// </summary>
        public void OnShowSelectEffect()
        {
            this.m_itemBg.SetActive(false);
            this.m_selectBg.SetActive(true);
        }

        public void OnShowNoSelectEffect()
        {
            this.m_itemBg.SetActive(true);
            this.m_selectBg.SetActive(false);
        }
    }
}
