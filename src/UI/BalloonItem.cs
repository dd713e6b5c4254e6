/*
 * Balloon for a word-matching shooting game. Init finds the named children, fills the word text
 * from the word table by ID and routes clicks on the balloon image to OnClickSelf. OnClickSelf
 * raises UIBallonSelectMsg with this balloon; KeyOprShootBalloon lets key input do the same.
 * CheckAnswer compares a shot ID with the balloon's ID. On a miss it plays the scratch, jitter and
 * sound. On a hit it hides the balloon and plays the break effect. Update shows the balloon again
 * once it sinks below m_hideY. Every fifth frame it also raises the TV auto-skip event. Init must
 * run before Update or CheckAnswer, because the child references are null until then.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Core;
using ResourceLoader;
using Common;
using ExcelParser;
using DG.Tweening;

namespace UI
{
    public class BalloonItem : MonoBehaviour
    {

        private Image m_balloonIcon; //气球图片
        private Image m_fishIcon; //气球内容图片
        private GameObject m_brokenEffect; //气球破碎特效
        private GameObject m_scratchEffect; //搔痒特效
        private DOTweenAnimation m_jitterEffect;//抖动动画
        /// <summary>
        /// This ID is also the row key into the word table and becomes the GameObject's name.
        /// </summary>
        private int m_fishID; //气球里生物的ID。

        /// <summary>
        /// Set by a correct hit. While it is true, IfCanOprBalloon returns false. Update clears it
        /// and restores the visuals once the balloon falls below m_hideY.
        /// </summary>
        private bool m_bHide = false;
        /// <summary>
        /// World-space Y below which a hidden balloon is shown again.
        /// </summary>
        private float m_hideY = -10.0f;
        private Text m_WordText;
        private string m_Word = string.Empty;

		//是否为电视选中态
		private bool m_bIsTvSelect = false;
		public bool IsTvSelect
		{
			get { return m_bIsTvSelect; }
			set { m_bIsTvSelect = value; }
		}

		//电视自动选中模式最低操作Y坐标
		private float m_fTvSkipY = -10.0f;
		public float TvSkipY
		{
			get { return m_fTvSkipY; }
			set { m_fTvSkipY = value; }
		}

		//气泡ID
		public int FishID
		{
			get
			{
				return m_fishID;
			}
			set
			{
				m_fishID = value;
			}
		}

		/// <summary>
		/// 初始化气球
		/// </summary>
		/// <param name="fishID">气球内容ID</param>
		/// <param name="isClockWise">是否顺时针，主要区分气球里动物的朝向（顺时针朝左，逆时针朝右）</param>
		public void Init(int fishID, bool isClockWise)
        {
            m_fishID = fishID;
            // For example, ID 12 names the object "12".
            transform.name = m_fishID.ToString();
            // The child names are fixed. If a child is missing, Find returns null and the
            // GetComponent call throws.
            m_balloonIcon = transform.Find("BalloonIcon").GetComponent<Image>();
            m_fishIcon = transform.Find("FishIcon").GetComponent<Image>();
            m_brokenEffect = transform.Find("balloon_broken").gameObject;
            m_scratchEffect = transform.Find("ballon_scratch").gameObject;
            m_jitterEffect = m_balloonIcon.gameObject.GetComponent<DOTweenAnimation>();
            // Only the word text is shown; the fish icon starts hidden.
            m_fishIcon.gameObject.SetActive(false);

            m_WordText = transform.Find("WordText").GetComponent<Text>();
            m_WordText.text = string.Empty;

            
            InitWordBallon(isClockWise);

            EventTriggerListener.Get(m_balloonIcon.gameObject).onClick = OnClickSelf;
        }

        public void UnInit()
        {
        }

        private void Update()
        {
            // Checks run on every fifth frame only: frame 100 checks, frames 101 to 104 skip.
            if (Time.frameCount % 5 == 0)
            {
				Vector3 vec = transform.position;
				if (vec.y < m_fTvSkipY && m_bIsTvSelect)
				{
					// This fires on each checked frame while the condition holds, so listeners get
					// it repeatedly until IsTvSelect is cleared or the balloon is moved.
					Core.EventDispatcher.TriggerEvent("UIBalloonEventType.UIBallonTvAutoSkip", this);
				}
			}

            if (m_bHide)
            {
                Vector3 vec = transform.position;
                // The visuals come back only after the hidden balloon has dropped below m_hideY.
                if (vec.y < m_hideY)
                {
                    m_bHide = false;

                    m_balloonIcon.gameObject.SetActive(true);
                    m_WordText.gameObject.SetActive(true);
                    m_scratchEffect.SetActive(false);
                    m_brokenEffect.SetActive(false);
                }
            }
        }

        /// <summary>
        /// 根据射击的ID， 判断射击的气泡是否和当前气泡ID对应
        /// </summary>
        /// <param name="answer">射击气泡ID</param>
        public void CheckAnswer(int answer)
        {
            if (answer != m_fishID)
            {
                // Turning the effect off and then on restarts it, even if it was already active.
                m_scratchEffect.SetActive(false);
                m_scratchEffect.SetActive(true);
                // DORestart rewinds the jitter tween and DOPlay runs it, so a repeated miss
                // replays the shake from the start.
                m_jitterEffect.DORestart();
                m_jitterEffect.DOPlay();
                // Audio row 140007 is the miss sound. Its name and bundle come from the same row.
                EventDispatcher.TriggerEvent("SettingEvent.PlayEffectSound", Utils.GetAssetName(ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(140007).AudioName, AssetSuffixEnum.ogg), ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(140007).AbName);
                return;
            }

            // From here until Update restores the balloon, IfCanOprBalloon rejects it.
            m_bHide = true;
            m_brokenEffect.SetActive(false);
            m_brokenEffect.SetActive(true);
            m_balloonIcon.gameObject.SetActive(false);
            m_fishIcon.gameObject.SetActive(false);
            m_WordText.gameObject.SetActive(false);
            //播放射击气泡成功音效
            EventDispatcher.TriggerEvent("SettingEvent.PlayEffectSound", Utils.GetAssetName(ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(140006).AudioName, AssetSuffixEnum.ogg), ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(140006).AbName);

        }

        //生物气泡
        private void InitFishIcon(bool isClockWise)
        {
            OceanCreatureBean creatureBean = DataMgrBase<OceanCreatureMgr>.instance.GetDataById(m_fishID);
            if (creatureBean == null)
            {
                Debug.LogError("InitFishIcon:" + m_fishID);
                return;
            }

            //动物静态图
            string name = Utils.GetAssetName(CreatureParse.GetCard(m_fishID), AssetSuffixEnum.png);

            TSingleton<ResourceManagerNew>.GetInstance().LoadAssetAsync(name, CreatureParse.GetCreatureSpriteAB(m_fishID), (Sprite prefab) =>
            {
                if (prefab == null)
                {
                    Debug.LogError("BalloonItem.Init.obj == null");
                    return;
                }
                m_fishIcon.sprite = prefab;
                m_fishIcon.SetNativeSize();

                float r = CreatureParse.GetScale(m_fishID);
                m_fishIcon.transform.localScale = new Vector3(r, r, r);


                if (isClockWise)
                {
                    m_fishIcon.transform.localEulerAngles = new Vector3(0, 0, -40);
                }
            });
        }

        void InitWordBallon(bool isClockWise)
        {
            m_WordText.text = GetWordInfo(m_fishID);
            m_WordText.gameObject.SetActive(transform ? true : false);
            // For clockwise layouts the fish icon is tilted by -40 degrees about z, even while it
            // is hidden.
            if (isClockWise)
            {
                m_fishIcon.transform.localEulerAngles = new Vector3(0, 0, -40);
            }
        }
        
        private void OnClickSelf(PointerEventData go)
        {
            // The event carries this balloon, so the listener knows which one was chosen.
            EventDispatcher.TriggerEvent(UIBalloonEventType.UIBallonSelectMsg, this);
           
        }

        private string GetWordInfo(int id)
        {
            WordBean student = ExcelParser.DataMgrBase<WordMgr>.instance.GetDataById(id);
            // A missing word row leaves the balloon with empty text.
            if(student == null)
            {
                return string.Empty;
            }
            return student.WordText;
        }

        /// <summary>
        /// 返回当前气泡所在的位置
        /// </summary>
        /// <returns>气泡当前的坐标</returns>
        public Vector2 GetBalloonPos()
        {
            // The Vector3 position converts to Vector2, which drops z.
            return transform.position;
        }

        /// <summary>
        /// 判断当前气泡是否可以操作
        /// </summary>
        public bool IfCanOprBalloon( float fHi )
        {
            if (m_bHide)
            {
                return false;
            }
            // The comparison is strict: a balloon exactly at fHi cannot be operated.
            return transform.position.y > fHi;
        }

        public void KeyOprShootBalloon()
        {
            // It passes null pointer data; OnClickSelf does not read its argument.
            OnClickSelf(null);
        }
    }
}
