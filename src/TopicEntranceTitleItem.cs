/*
 * Labels a topic entrance in the 3D ocean scene with the topic's localized name and a shop cart
 * marker shown while the topic is still locked. Init must run first, since the language and
 * purchase callbacks reuse the objects it looks up.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using proxy;

public class TopicEntranceTitleItem : MonoBehaviour
{
    private float m_offSet = 8.0f;
    private LocalizedText m_text;
    private Canvas m_canvas;
    private GameObject m_shopCar;
    private GameObject m_cameraGo;
    private int m_topicId;

    /// <summary>
    /// Runs in LateUpdate so the label copies the camera's facing after the camera has moved this
    /// frame, keeping it turned like a billboard.
    /// </summary>
    private void LateUpdate()
    {
        if (m_cameraGo !=null)
        {
            transform.forward = m_cameraGo.transform.forward;
        }
    }

    public void Init(int topicId)
    {
        m_topicId = topicId;
        m_cameraGo = OceanWorldManager.GetInstance().GetOceanCamera();
        m_text = transform.Find("titleText").GetComponent<LocalizedText>();
        m_shopCar = transform.Find("shopCar").gameObject;
        m_text.SetLocalizationName(GetTitle(topicId));
        CheckAndActiveShowCar();
    }

    private string GetTitle(int topicId)
    {
        // Only Chinese and English have name tables; any other language, or a topic ID missing
        // from the table, yields an empty string.
        if (LocalizationConfig.GetInstance().GetCurLanguage() == LanguageDefine.CN)
        {
            var data = TopiceName_zh_CNMgr.instance.GetDataById(topicId);

            if (null==data)
            {
                Debug.Log("课题名字未找到->"+topicId);
                return string.Empty;
            }

            return data.Name;
        }
        else if (LocalizationConfig.GetInstance().GetCurLanguage() ==LanguageDefine.EN)
        {
            var data = TopiceName_enMgr.instance.GetDataById(topicId);

            if (null == data)
            {
                Debug.Log("课题名字未找到->" + topicId);
                return string.Empty;
            }

            return data.Name;
        }

        return string.Empty;
    }

    public void OnLanguageChanged()
    {
        Debug.LogError("----->"+ GetTitle(m_topicId));
        m_text.SetLocalizationName(GetTitle(m_topicId));
    }

    public void OnPurchaseCompelete()
    {
        CheckAndActiveShowCar();
    }

    private void CheckAndActiveShowCar()
    {
        // The cart is toggled both ways, so calling this again after a purchase hides it.
        if (ProxyManager.GetInstance().GetProxyByType<PurchaseProxy>().IsUnlockTopic(m_topicId))
        {
            m_shopCar.SetActive(false);
        }
        else
        {
            m_shopCar.SetActive(true);
        }
    }
}
