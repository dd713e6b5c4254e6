/*
 * Drives one train card in a practice sequence. MoveTrain loads the word picture when the ID is
 * not zero, then starts the Move coroutine. An ID of 0 plays the finish effects instead. Move
 * blocks TV operation, waits 1s, turns on the tweens and effects and plays a sound. After a
 * further 2.5s it turns them off, stores the icon position in PracticeTitleAppearPanel.flyPos and
 * allows TV operation again. PlayEffect shows correct or incorrect feedback, and TurnOverCard
 * flips the card. Start caches the shared speak AudioSource that PlayCreatureSounds uses.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Xsl;
using ExcelParser;
using DG.Tweening;
using Core;
using Common;
using ResourceLoader;

namespace UI
{
    public class TrainItem : MonoBehaviour
    {
        public List<DOTweenVisualManager> tweenList;
        public GameObject effect;
        public GameObject effect2;
        public GameObject correctEffect;
        public GameObject incorrectEffect;
        public DOTweenAnimation correctTween;
        public GameObject finishEffect;
        public GameObject finishEffect2;

        public Image icon;
        private int iconId;
        private bool m_bCanTvOpr = false;
        private AudioSource m_audioSource;

        /// <summary>
        /// Turns every visual manager on or off. The effect object restarts when enabling and stays
        /// off when disabling. effect2 is reactivated in both cases.
        /// </summary>
        void TweenEnable(bool enable)
        {
            foreach (DOTweenVisualManager tween in tweenList)
            {
                tween.enabled = enable;
            }
            effect.SetActive(false);
            effect.SetActive(enable);
            effect2.SetActive(false);
            effect2.SetActive(true);
        }

        void Start()
        {
            // PlayCreatureSounds depends on this cached source being set first.
            m_audioSource = TSingletonM<SoundManager>.GetInstance().m_defaultSpeakSource;
        }

        void PlayCreatureSounds(int id)
        {
            string file = Utils.GetAssetName(CreatureParse.GetNameVoice(id), AssetSuffixEnum.ogg);
            ResourceManagerNew rm = TSingleton<ResourceManagerNew>.GetInstance();
            rm.LoadAssetAsync<AudioClip>(file, CreatureParse.GetNameVoiceAB(id), clip =>
            {
                if (clip != null)
                {
                    m_audioSource.clip = clip;
                    m_audioSource.volume = 1f;
                    m_audioSource.loop = false;
                    m_audioSource.Play();

                    // The delay is in milliseconds: a 2.4s clip gives 2400, so the second voice
                    // starts when the first ends.
                    TimerHeap.AddTimer((uint)(clip.length * 1000), 0, () =>
                    {
                        // This reuses the captured file variable for the alternate voice, chosen
                        // by passing true.
                        file = Utils.GetAssetName(CreatureParse.GetNameVoice(id, true), AssetSuffixEnum.ogg);
                        if(!string.IsNullOrEmpty(file))
                        {
                            EventDispatcher.TriggerEvent("SettingEvent.PlaySpeakSound", file, CreatureParse.GetNameVoiceAB(id, true));
                        }
                        
                    });
                }
            });
        }

        /// <summary>
        /// 火车载物品飞出去的动效
        /// </summary>
        /// <param name="id"></param>
        public void MoveTrain(int id = 0)
        {
            // With an ID of 0 the current icon is kept.
            if (id != 0)
            {
                LoadIconTextrue(id);
            }
            StartCoroutine(Move(id));
        }

        IEnumerator Move(int id)
        {
            // The flag stays false for the whole 3.5s sequence (1s plus 2.5s), so IfCanTvOpr
            // rejects input until the end.
            m_bCanTvOpr = false;

            if (id == 0)
            {
                finishEffect.SetActive(false);
                finishEffect.SetActive(true);
                finishEffect2.SetActive(false);
                finishEffect2.SetActive(true);
                correctTween.DORestart();
                correctTween.DOPlay();
            }
            yield return new WaitForSeconds(1f);
            
            TweenEnable(true);
            if(id == 0)
                Core.EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayEffectSound", Utils.GetAssetName("Yingfangchengji"), ConstEntity.SOUNDS_BUNDLE_NAME + "/Yingfangchengji" + AssetSuffixEnum.ogg);
            else if (id != 0)
            {
                AudioFilesBean data = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(140010);
                // Here the asset name is the table name with ".ogg" appended directly.
                Core.EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayEffectSound", data.AudioName + ".ogg", data.AbName);
            }
            yield return new WaitForSeconds(2.5f);

            TweenEnable(false);
            // This static field is shared: whichever train finishes last sets the fly-out
            // position.
            PracticeTitleAppearPanel.flyPos = icon.transform.position;

            m_bCanTvOpr = true;
        }

        /// <summary>
        /// 如果绿火车能被操作到返回true
        /// </summary>
        /// <returns></returns>
        public bool IfCanTvOpr()
        {
            return m_bCanTvOpr;
        }

        /// <summary>
        /// 翻转卡牌
        /// </summary>
        public void TurnOverCard()
        {
            // The card is the icon's great-grandparent, so this depends on that exact hierarchy.
            Transform card = icon.transform.parent.parent.parent;

            // The card turns edge-on over 0.25s and child 0 is shown while it is invisible. The
            // second tween waits 0.25s and then turns the card back in 0.2s, 0.45s in total.
            Tween tween = card.DOLocalRotate(new Vector3(0, -90, 0), 0.25f);
            tween.onComplete = () => 
            {
                card.transform.GetChild(0).gameObject.SetActive(true);
            };
            tween = card.DOLocalRotate(new Vector3(0, 0, 0), 0.2f).SetDelay(0.25f);
        }

        public void PlayEffect(bool isCorrect)
        {
            if (isCorrect)
            {
                // Turning the effect off and then on restarts it on every call.
                correctEffect.SetActive(false);
                correctEffect.SetActive(true);
                correctTween.DORestart();
                correctTween.DOPlay();
            }
            else
            {
                incorrectEffect.SetActive(false);
                incorrectEffect.SetActive(true);
            }
        }

        /// <summary>
        /// 加载图片
        /// </summary>
        void LoadImageTextrue(int id)
        {
            iconId = id; 
            OceanCreatureBean bean = ExcelParser.DataMgrBase<OceanCreatureMgr>.instance.GetDataById(id);
            ResourceManagerNew rm = TSingleton<ResourceManagerNew>.GetInstance();
            // The prefab name is the model name up to its first underscore: "A_B" gives "A". A
            // missing creature row makes bean.ID throw.
            rm.LoadAssetAsync<GameObject>(Utils.GetAssetName(CreatureParse.GetModel(bean.ID).Split('_')[0], AssetSuffixEnum.prefab), CreatureParse.GetPuzzleCardPrefabAB(bean.ID), model =>
            {
                icon.sprite = model.GetComponent<Image>().sprite;
                icon.SetNativeSize();
                icon.transform.localScale = new Vector3(bean.ScaleW, bean.ScaleW, 1);
                icon.rectTransform.anchoredPosition = new Vector2(bean.PosX, bean.PosY);
            });
        }

        public void LoadIconTextrue(int id)
        {
            WordBean bean = ExcelParser.DataMgrBase<WordMgr>.instance.GetDataById(id);
            ResourceManagerNew rm = TSingleton<ResourceManagerNew>.GetInstance();
            // A missing word row makes bean throw. The new sprite keeps the icon's current size,
            // because SetNativeSize is not called.
            rm.LoadAssetAsync<Sprite>(bean.WordPicture+".png", bean.Picture_Abname, sprite =>
            {
                icon.sprite = sprite;
            });
        }

    }
}
