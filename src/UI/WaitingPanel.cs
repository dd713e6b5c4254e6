/*
 * Shows a blocking wait overlay that is driven by static calls. Open starts a timer, and Update
 * advances it each frame. When masking, the hand image appears at once; the grey background and
 * spinner join it after the delay, and everything hides when the duration is reached. All state is
 * static, so Open only takes effect after an instance's Start has run, and Close works by
 * shortening the running timer.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class WaitingPanel : MonoBehaviour
    {
        public GameObject m_background; // 灰色遮罩
        public GameObject m_circleImage; // 菊花
        public GameObject m_image; // 怪手

        /// <summary>
        /// Set only by Start; until then, Open calls are ignored.
        /// </summary>
        static bool m_bIsInit;
        static bool m_bIsOpen;
        static bool m_bIsMask;
        static float m_delayTime = 0.5f; // 菊花显示延迟时间
        static float m_showedTime;
        static float m_showDuration;

        // Use this for initialization
        void Start()
        {
            m_bIsInit = true;
            m_background = transform.Find("background").gameObject;
            m_circleImage = transform.Find("loading").gameObject;
            m_image = transform.Find("Image").gameObject;

            m_background.SetActive(false);
            m_circleImage.SetActive(false);
            m_image.SetActive(false);

            // 放在最前面，遮住一切
            transform.SetAsLastSibling();
        }

        // Update is called once per frame
        void Update()
        {
            if (!m_bIsOpen)
                return;
            m_showedTime += Time.deltaTime;
            if (m_bIsMask)
            {
                m_image.SetActive(true);
            }

            // With Open(3), the hand shows immediately if masked, the spinner and background
            // appear after 0.5 s, and all three hide at 3 s.
            if (m_showedTime > m_delayTime)
            {
                m_image.SetActive(true);
                m_background.SetActive(true);
                m_circleImage.SetActive(true);
                transform.SetAsLastSibling();
            }

            if (m_showDuration > 0 && m_showedTime >= m_showDuration)
            {
                m_showDuration = 0;
                m_bIsOpen = false;
                m_background.SetActive(false);
                m_circleImage.SetActive(false);
                m_image.SetActive(false);
            }
        }

        public static void Open(float time, bool isMask = true, float delayTime = 0.5f)
        {
            if (time <= 0)
                return;
            if (!m_bIsInit)
                return;

            m_bIsMask = isMask;
            m_delayTime = delayTime;
            m_showedTime = 0;
            m_showDuration = time;
            m_bIsOpen = true;
        }

        public static void Close(bool isDelay = false)
        {
            // Restarting the timer with a short duration makes Update hide the panel 0.1 s or 0.5
            // s later. A 0.1 s close before the default 0.5 s delay hides it before the spinner
            // ever appears.
            m_showedTime = 0;
            m_showDuration = 0.1f;
            if (isDelay)
                m_showDuration = 0.5f;
        }
    }
}
