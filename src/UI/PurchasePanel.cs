/*
 * Lists up to three wares from the Ware table in fixed slots and starts the store purchase for the
 * ware whose Buy button is pressed. Show filters the table by data[1] (-1 for all), sorts the ids
 * in ascending order and fills slot i with the i-th id. m_wareIdList keeps that slot-to-ware
 * mapping, and OnClickBuy reads it by slot index. PurchaseCompelete hides the panel; PurchaseFail
 * shows an error dialog and leaves it open. Both listeners are added in AddNotify and removed in
 * RemoveNotify.
 */
using System;
using System.Collections.Generic;
using Core;
using purchase;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    /// <summary>
    /// The wares of the Ware table: data { PanelToPurchase, ware id }, where -1 lists every ware
    /// and another id only that one. Buy starts the store's purchase; the panel closes when the
    /// server reports a new purchase.
    /// </summary>
    public class PurchasePanel : UIBase
    {
        /// <summary>
        /// Number of slots, Ware0 to Ware2; wares past the third in sorted order get no slot.
        /// </summary>
        private const int SlotCount = 3;

        /// <summary>
        /// Slot transforms in index order; slot i shows m_wareIdList[i].
        /// </summary>
        private List<Transform> m_wareSlotList = new List<Transform>();
        private List<int> m_wareIdList = new List<int>();

        public PurchasePanel()
        {
            LayerType = UILayerType.Guide;
            PanelShowType = UIShowType.Normal;
            AssetBundleName = "maps_tropic01_ui_purchasepanel";
            AssetName = "PurchasePanel.prefab";
            HideNeedDestory = true;
        }

        public override void Init(GameObject go)
        {
            base.Init(go);
            for (int i = 0; i < SlotCount; i++)
            {
                Transform slot = Transform.Find("Wares/Ware" + i);
                // Copied so each listener keeps its own slot; capturing i itself would give all
                // three listeners the final value 3.
                int index = i;
                slot.Find("BuyBtn").GetComponent<Button>().onClick.AddListener(() => OnClickBuy(index));
                m_wareSlotList.Add(slot);
            }
            SetChildClick("BtnClose", OnClickClose);
        }

        public override void AddNotify()
        {
            base.AddNotify();
            EventDispatcher.AddEventListener("PurchaseCompelete", OnPurchaseComplete);
            EventDispatcher.AddEventListener("PurchaseFail", OnPurchaseFail);
        }

        public override void RemoveNotify()
        {
            base.RemoveNotify();
            EventDispatcher.RemoveEventListener("PurchaseCompelete", OnPurchaseComplete);
            EventDispatcher.RemoveEventListener("PurchaseFail", OnPurchaseFail);
        }

        public override void Show(UIData data, Action showCallback)
        {
            base.Show(data, showCallback);
            // data[1] must be a boxed int.
            int wareId = (int)data.data[1];
            m_wareIdList.Clear();
            foreach (var pair in ExcelParser.DataMgrBase<WareMgr>.instance.idDataDic)
            {
                int id = ((WareBean)pair.Value).ID;
                // An id that is not in the table leaves the list empty, and every slot is hidden.
                if (wareId == -1 || wareId == id)
                {
                    m_wareIdList.Add(id);
                }
            }
            // Sorted so slot order follows ware id, not dictionary order; for example, ids 3, 1
            // and 2 fill Ware0, Ware1 and Ware2 with 1, 2 and 3.
            m_wareIdList.Sort();
            for (int i = 0; i < m_wareSlotList.Count; i++)
            {
                Transform slot = m_wareSlotList[i];
                // Slots without a ware are hidden; for example, a single ware leaves Ware1 and
                // Ware2 off.
                slot.gameObject.SetActive(i < m_wareIdList.Count);
                if (i >= m_wareIdList.Count)
                {
                    continue;
                }
                WareBean ware = ExcelParser.DataMgrBase<WareMgr>.instance.GetDataById(m_wareIdList[i]);
                slot.Find("Days").GetComponent<Text>().text = ware.Duration.ToString();
                // CNY is shown as stored; Duration is shown as its number.
                slot.Find("Price").GetComponent<Text>().text = ware.CNY;
            }
        }

        private void OnClickBuy(int index)
        {
            PlayBtnAudio();
            // Only shown slots can be pressed, and each of those has an entry in m_wareIdList.
            TSingleton<PurchaseManager>.GetInstance().Pay(m_wareIdList[index]);
        }

        private void OnClickClose()
        {
            PlayBtnAudio();
            EventDispatcher.TriggerEvent<PanelType>("HideUIPanel", PanelType.PurchasePanel);
        }

        private void OnPurchaseComplete()
        {
            // Any completion that arrives while the panel is listening closes it.
            EventDispatcher.TriggerEvent<PanelType>("HideUIPanel", PanelType.PurchasePanel);
        }

        /// <summary>
        /// The store or the channel SDK ended the payment unpaid: said the way a failed payment is
        /// said elsewhere (error 10007); the panel stays open and nothing is unlocked.
        /// </summary>
        private void OnPurchaseFail()
        {
            TSingleton<DialogSystem>.GetInstance().ShowErrorDialogPanel(10007, null, null, null);
        }

        private void PlayBtnAudio()
        {
            // Plays the button sound from the AudioFiles row that GetDataById returns, adding .ogg
            // to its AudioName.
            AudioFilesBean audio = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001);
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", audio.AudioName + ".ogg", audio.AbName);
        }
    }
}
