/*
 * Runs one answer option of a two-option question panel. InitItem must be called first: it caches
 * the child objects and hooks up the button. SetContainerData then resets the option, sets its
 * "A."/"B." label and correctness flag, and loads its picture into either the Judge or the Choose
 * view. A click plays a sound and fills a result image on a timer; the fill then decides which
 * QuestionPartChooseResult event is raised. m_IsRight and m_IsChoose are set by SetContainerData
 * and read by the click handler.
 */
namespace UI
{
    using Core;
    using DG.Tweening;
    using ExcelParser;
    using ResourceLoader;
    using UnityEngine;
    using UnityEngine.UI;
    public class QuestionItem
    {
        private Button m_ChooseBtn;

        private GameObject m_Judge;
        private Image m_JudgeImg;

        private GameObject m_Choose;
        private Image m_ChooseImg;

        private GameObject m_Smile;
        private GameObject m_Cry;
        private Image m_SmileImg;
        private Image m_CryImg;

        private GameObject m_TempSmile;
        private GameObject m_TempCry;

        private Text m_AnswerText;
        private GameObject m_Conteinr;

        private bool m_IsRight = false;
        private bool m_IsChoose = false;

        private Material m_Material;

        private Image m_FoldImg;
        private GameObject m_RawImage;

        private ResourceManagerNew m_ResourceManagerNew;

        public void InitItem(Transform item, GameObject foldPage)
        {
            m_Conteinr = item.gameObject;

            m_ChooseBtn = item.Find("ChooseBtn").GetComponent<Button>();
            // Removing the listener before adding it keeps a repeated InitItem call from
            // subscribing OnClickChoose twice.
            m_ChooseBtn.onClick.RemoveListener(OnClickChoose);
            m_ChooseBtn.onClick.AddListener(OnClickChoose);

            m_Judge = item.Find("Judge/Mask").gameObject;
            m_JudgeImg = m_Judge.GetComponent<Image>();
            m_Choose = item.Find("Choose/Mask").gameObject;
            m_ChooseImg = m_Choose.GetComponent<Image>();

            m_AnswerText = item.Find("AnswerText").GetComponent<Text>();

            m_TempSmile = item.Find("Answer/SmileImg").gameObject;
            m_TempCry = item.Find("Answer/CryImg").gameObject;

            m_ResourceManagerNew = TSingleton<ResourceManagerNew>.GetInstance();

        }

        public void OnClickChoose()
        {
            // The result image belongs to whichever view SetContainerData activated, so m_IsChoose
            // must already be set.
            GameObject curObj = m_IsChoose ? m_Choose : m_Judge;
            Image imgResult = curObj.transform.Find("ResultImg").GetComponent<Image>();
            imgResult.gameObject.SetActive(true);
            imgResult.fillAmount = 0;

            GameObject objResult = m_TempSmile;
            if (!m_IsRight)
                objResult = m_TempCry;

            Image temImg = objResult.GetComponent<Image>();
            if (!m_IsRight)
                temImg = m_TempCry.GetComponent<Image>();

            imgResult.sprite = temImg.sprite;

            // The timer callbacks capture timerId so they can delete their own timer, and value so
            // both phases share one fill level.
            uint timerId = 0;

            float value = 0;
            // The button is disabled before the animation starts, so repeated clicks cannot start
            // overlapping timers.
            SetBtnState(false);
            __ResultAudioPlay(m_IsRight);
            // The drain only starts after the fill reaches 1. It reuses value, so a wrong answer
            // goes from 1 back down in 0.02 steps before raising the event with 1.
            System.Action notAnswer = () =>
            {
                timerId = TimerHeap.AddTimer(1, 1, () =>
                {
                    value -= 0.02f;
                    imgResult.fillAmount = value;
                    if (value <= 0f)
                    {
                        value = 0f;
                        TimerHeap.DelTimer(timerId);
                        Debug.Log("m_IsRight 1:" + m_IsRight + " value:" + value);
                        EventDispatcher.TriggerEvent("QuestionEventType.QuestionPartChooseResult", 1);
                    }
                });
            };

            // Each tick adds 0.02 to the fill, so going from 0 to full takes about 50 ticks. A
            // right answer then raises the event with 0 immediately.
            timerId = TimerHeap.AddTimer(1, 1, () =>
            {
                value += 0.02f;
                imgResult.fillAmount = value;
                if (value >= 1)
                {
                    TimerHeap.DelTimer(timerId);
                    Debug.Log("m_IsRight 0:" + m_IsRight + " value:" + value);
                    value = 1;
                    if (!m_IsRight)
                    {
                        notAnswer();
                    }
                    else
                    {
                        EventDispatcher.TriggerEvent("QuestionEventType.QuestionPartChooseResult", 0);
                    }
                }
            });

        }
        private void __ResultAudioPlay(bool right)
        {
            // The wrong-answer sound is used by default and is sent through the effect-sound
            // event. A right answer switches to another id and the speak-sound event, and first
            // raises RightToStopAudio.
            int id = 162002;
            string eventName = "SettingEvent.PlayEffectSound";
            if (right)
            {
                id = 162003;
                eventName = "SettingEvent.PlaySpeakSound";
                EventDispatcher.TriggerEvent("QuestionEventType.RightToStopAudio");
            }

            AudioFilesBean audioInfo = AudioFilesMgr.instance.GetDataById(id);
            string audio = audioInfo.AudioName;
            // The clip name from the table is turned into an ogg asset name before it is sent
            // together with its bundle name.
            audio = Common.Utils.GetAssetName(audio, AssetSuffixEnum.ogg);
            string abName = audioInfo.AbName;
            EventDispatcher.TriggerEvent(eventName, audio, abName);
        }

        private void SetBtnState(bool state)
        {
            m_ChooseBtn.enabled = state;
        }

        private void SetItemChildState()
        {
            SetChildNoActive(m_Judge);
            SetChildNoActive(m_Choose);
        }

        /// <summary>
        /// Clears the label and flags, re-enables and empties both mask images, then hides both
        /// views and their direct children.
        /// </summary>
        public void Reset()
        {
            m_AnswerText.text = string.Empty;

            m_IsRight = false;
            m_IsChoose = false;

            m_JudgeImg.enabled = true;
            m_ChooseImg.enabled = true;

            m_JudgeImg.fillAmount = 0;
            m_ChooseImg.fillAmount = 0;
            SetItemChildState();
        }

        /// <summary>
        /// Only the target and its direct children are deactivated; deeper descendants keep their
        /// own active flags.
        /// </summary>
        private void SetChildNoActive(GameObject target)
        {
            target.SetActive(false);
            int childCount = target.transform.childCount;
            for (int i = 0; i < childCount; i++)
            {
                var go = target.transform.GetChild(i).gameObject;
                go.SetActive(false);
            }
        }

        public void SetContainerData(QuestionData data, bool isChoose, int index)
        {
            Reset();
            m_IsRight = data.isRight;
            string format = "A.{0}";
            // Only index 1 gives "B."; every other index gives "A.". For example, panel "Cat" with
            // index 1 shows "B.Cat".
            if (index == 1)
            {
                format = "B.{0}";
            }
            m_AnswerText.text = string.Format(format, data.panel);
            m_IsChoose = isChoose;
            m_Judge.SetActive(!m_IsChoose);
            m_Choose.SetActive(m_IsChoose);
            GameObject tempObj = m_IsChoose ? m_Choose : m_Judge;
            // From here on, m_JudgeImg refers to the TargetImg of the active view, so later Reset
            // calls enable and clear that image instead of the Judge mask.
            m_JudgeImg = tempObj.transform.Find("TargetImg").GetComponent<Image>();
            string name = Common.Utils.GetAssetName(data.panel_pic, AssetSuffixEnum.png);
            string abName = data.panel_picAbName;
            Debug.Log("pic:" + name);
            Debug.Log("abName:" + abName);
            // The load completes asynchronously. TargetImg is shown even when the sprite is null,
            // but then ResultImg and Img stay hidden, as Reset left them.
            TSingleton<ResourceManagerNew>.GetInstance().LoadAssetAsync<Sprite>(name, abName, (spr) =>
            {
                m_JudgeImg.gameObject.SetActive(true);
                if (spr == null)
                {
                    Debug.Log("prefab == null");
                    return;
                }
                m_JudgeImg.sprite = spr;
                m_JudgeImg.SetNativeSize();
                Image imgResult = tempObj.transform.Find("ResultImg").GetComponent<Image>();
                imgResult.gameObject.SetActive(true);
                imgResult.fillAmount = 0;
                GameObject imgObj = tempObj.transform.Find("Img").gameObject;
                imgObj.SetActive(true);
            });

        }
    }
}
