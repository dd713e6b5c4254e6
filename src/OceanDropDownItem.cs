/*
 * Drives one entry of a drop-down list that stays in sync through a shared event. Init caches the
 * parts, marks entry 10001 as checked, fills both texts and subscribes. A click broadcasts the
 * item's ID, and every subscribed item then checks itself only if the ID is its own. UnInit must
 * be called to drop the subscription.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;
using UI;
using proxy;

public class OceanDropDownItem : MonoBehaviour
{
    public GameObject m_checkObj;
    public Text m_checkText;
    public Text m_noText;
    private int m_id;

    public void Init(int id)
    {
        m_id = id;
        m_checkObj = transform.Find("Check").gameObject;
        m_checkText = transform.Find("Check/Text").GetComponent<Text>();
        m_noText = transform.Find("NoText").GetComponent<Text>();

        if (m_id == 10001)
        {
            m_checkObj.SetActive(true);
            m_noText.gameObject.SetActive(false);
        }
        else
        {
            m_checkObj.SetActive(false);
            m_noText.gameObject.SetActive(true);
        }

        // The text key is 320000 + id − 10000, so id 10002 reads string 320002; the checked and
        // unchecked texts share it.
        string strText = TSingleton<LocalizationConfig>.GetInstance().GetStringByName(320000 + m_id - 10000);
        m_checkText.text = strText;
        m_noText.text = strText;

        GetComponent<Button>().onClick.AddListener(OnClickDropDownItem);

        EventDispatcher.AddEventListener<int>("MapPanel.MsgDropDowmChange", OnMsgDropDowmChange);
    }

    public void UnInit()
    {
        EventDispatcher.RemoveEventListener<int>("MapPanel.MsgDropDowmChange", OnMsgDropDowmChange);
    }

    public void OnClickDropDownItem()
    {
        // IDs above 10003 do not broadcast, so those items never change the selection.
        if (m_id > 10003)
            return;

        EventDispatcher.TriggerEvent<int>("MapPanel.MsgDropDowmChange", m_id);
    }

    public void OnMsgDropDowmChange(int id)
    {
        if (m_id == id)
        {
            m_checkObj.SetActive(true);
            m_noText.gameObject.SetActive(false);
        }
        else
        {
            m_checkObj.SetActive(false);
            m_noText.gameObject.SetActive(true);
        }
    }
}
