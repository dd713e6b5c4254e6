/*
 * Drives one tappable star in the connect-the-stars game, forwarding pointer input to a
 * ConnectStarController that shares its ConnectStarData. InitItem must run first, because every
 * handler uses the cached controller and child components. A pointer has to stay over a star for a
 * short delay before hover reaches the controller: entering starts a timer, and exit, press or
 * Release cancel it. A press skips that delay and reports the click at once. ConnectStarData
 * carries the item type, index and label for each star.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using ConnectStar;

namespace ConnectStar
{
    public class ConnectStarItem : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler
    {
        private Transform m_transform;
        private Image m_background;
        private Text m_text;
        private Animation m_anim;
        private ConnectStarController m_ctrl;
        private ConnectStarData m_data;
        private ConnectStarController.ConnectStarItemType m_connectStarItemType;
        /// <summary>
        /// Id of the pending hover timer, or 0 when none is scheduled. Every path that clears it
        /// also deletes the timer first.
        /// </summary>
        private uint m_holdOnTimer;
        /// <summary>
        /// Delay handed to TimerHeap.AddTimer before a hover is reported to the controller.
        /// </summary>
        private uint m_holdOnTime = 100;
        /// <summary>
        /// Also used as the child object name in InitItem, so the animated node and its clip share
        /// this name.
        /// </summary>
        private const string Animation_Shake = "star_zoom";
        private const string Animation_Idle = "star_idle";

        public void InitItem(ConnectStarController ctl, Transform root, ConnectStarData data, ConnectStarController.ConnectStarItemType connectStarItemType)
        {
            m_transform = root;
            // Lookups go through the root parameter, not this component's own transform. The paths
            // assume the star prefab layout "star_zoom/yuan1/num".
            m_anim = m_transform.Find(Animation_Shake).GetComponent<Animation>();
            m_text = m_transform.Find("star_zoom/yuan1/num").GetComponent<Text>();
            m_background = m_transform.Find("star_zoom/yuan1").GetComponent<Image>();
            m_text.text = data.showContent;
            m_ctrl = ctl;
            m_data = data;
            m_connectStarItemType = connectStarItemType;
        }

        /// <summary>
        /// Cancels a pending hover callback so it cannot reach the controller after this star goes
        /// away.
        /// </summary>
        public void Release()
        {
            if(m_holdOnTimer!=0)
            {
                TimerHeap.DelTimer(m_holdOnTimer);
                m_holdOnTimer = 0;
            }
        }

        public void PlayShake() {
            m_anim.Play(Animation_Shake);
        }

        /// <summary>
        /// Stops the zoom clip and blends back to the idle clip rather than leaving the star frozen
        /// mid-zoom.
        /// </summary>
        public void StopShake() {
            m_anim.Stop(Animation_Shake);
            m_anim.CrossFade(Animation_Idle);
        }

        public void ChangeColor(Color color) {
            m_background.color = color;
        }

        public void OnPointerEnter(PointerEventData eventData) {
            // Hover is ignored until the controller reports it has finished initializing.
            if (!m_ctrl.IsInitFinish())
            {
                return;
            }
            // Re-entering restarts the delay instead of stacking a second callback.
            if(m_holdOnTimer!=0)
            {
                TimerHeap.DelTimer(m_holdOnTimer);
                m_holdOnTimer = 0;
            }
            // The controller only hears about hover if the pointer is still here when this timer
            // fires; OnPointerExit cancels it.
            m_holdOnTimer = TimerHeap.AddTimer(m_holdOnTime, 0, () => {

                m_ctrl.OnPointEnterHandler(m_data);
            });

        }

        public void OnPointerExit(PointerEventData eventData) {
            if (m_holdOnTimer != 0)
            {
                TimerHeap.DelTimer(m_holdOnTimer);
                m_holdOnTimer = 0;
            }

            // The background is reset to white on every exit, whether or not the hover was ever
            // reported.
            ChangeColor(Color.white);
            m_ctrl.OnPointerExitHandler(m_data);
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            // The pending hover is cancelled before the init check, so a press during
            // initialization still drops it.
            if (m_holdOnTimer != 0)
            {
                TimerHeap.DelTimer(m_holdOnTimer);
                m_holdOnTimer = 0;
            }
            if (!m_ctrl.IsInitFinish()) {
                return;
            }
            // eventData is passed through unchanged; the TV key path in ConnectStarPanel calls
            // this with null.
            m_ctrl.OnPointerClickHandle(m_data,eventData);
        }
    }

    /// <summary>
    /// Plain data shared between a star and its controller. showContent becomes the star's label in
    /// InitItem.
    /// </summary>
    public class ConnectStarData
    {
        public ConnectStarController.ConnectStarItemType connectStarItemType;
        public int index;
        public string showContent;
    }
}
