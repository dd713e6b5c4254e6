/*
 * Builds one card per row of the OceanCreature table the first time it is shown, and keeps those
 * cards for later shows. Each card is a copy of the hidden Item template and holds the creature's
 * name, a sprite loaded asynchronously, and a click that plays the spoken name. Back plays the
 * button sound and shows MainPagePanel with this panel listed for hiding.
 */
using System;
using Common;
using Core;
using ResourceLoader;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    /// <summary>
    /// "Meet the sea animals" from the main page: a card for each creature of OceanCreature with
    /// its picture and name; touching a card says the name. Back returns to the main page.
    /// </summary>
    public class OceanAnimalsPanel : UIBase
    {
        private Transform m_content;
        private GameObject m_itemTemplate;
        private bool m_isBuilt;

        public OceanAnimalsPanel()
        {
            LayerType = UILayerType.Normal;
            PanelShowType = UIShowType.Normal;
            AssetBundleName = "maps_tropic01_ui_oceananimalspanel";
            AssetName = "OceanAnimalsPanel.prefab";
            HideNeedDestory = true;
        }

        public override void Init(GameObject go)
        {
            base.Init(go);
            m_content = Transform.Find("Animals/Content");
            m_itemTemplate = m_content.Find("Item").gameObject;
            // The template stays inactive so it never shows as a card itself; AddItem activates
            // each copy.
            m_itemTemplate.SetActive(false);
            SetChildClick("BtnBack", OnClickBack);
        }

        public override void Show(UIData data, Action showCallback)
        {
            base.Show(data, showCallback);
            // Cards are built once per panel instance; without this guard every Show would add
            // another full set.
            if (m_isBuilt)
            {
                return;
            }
            m_isBuilt = true;
            // Cards appear in the order the table's dictionary enumerates its rows, not sorted by
            // id.
            foreach (var pair in ExcelParser.DataMgrBase<OceanCreatureMgr>.instance.idDataDic)
            {
                AddItem(((OceanCreatureBean)pair.Value).ID);
            }
        }

        private void AddItem(int id)
        {
            GameObject item = UnityEngine.Object.Instantiate(m_itemTemplate, m_content);
            item.name = id.ToString();
            item.SetActive(true);
            item.transform.Find("Name").GetComponent<Text>().text = CreatureParse.GetName(id);
            Image icon = item.transform.Find("Icon").GetComponent<Image>();
            // The icon is set when the load finishes, so a card shows the template's image until
            // then; the callback captures this card's own Image.
            TSingleton<ResourceManagerNew>.GetInstance().LoadAssetAsync<Sprite>(Utils.GetAssetName(CreatureParse.GetCard(id), AssetSuffixEnum.png), CreatureParse.GetCreatureSpriteAB(id), sprite =>
            {
                icon.sprite = sprite;
            });
            // id is this call's parameter, so each card's listener keeps its own creature id.
            item.GetComponent<Button>().onClick.AddListener(() => OnClickAnimal(id));
        }

        private void OnClickAnimal(int id)
        {
            string voice = Utils.GetAssetName(CreatureParse.GetNameVoice(id), AssetSuffixEnum.ogg);
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", voice, CreatureParse.GetNameVoiceAB(id));
        }

        private void OnClickBack()
        {
            AudioFilesBean audio = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001);
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", audio.AudioName + ".ogg", audio.AbName);
            UIData data = new UIData();
            data.needHidePanelList.Add(PanelType.OceanAnimalsPanel);
            EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.MainPagePanel, data);
        }
    }
}
