/*
 * Runs a memory pairing game on a UI panel: six shells each hide a creature, three creatures
 * appear twice, and the player opens two shells at a time to find pairs. Init wires the six shell
 * buttons, hands, highlight objects and an idle shake timer. Show then reads the practice id, and
 * SetShells deals the shuffled creatures into the slots, so Show must run after Init. ClickShell
 * drives each attempt through TurnShell animations and delayed timers, sharing currentCreature,
 * matching, numList and the counters, and after three pairs it passes the score to
 * PracticeMainProxy. Remote keys move a highlight over the same six slot indices and call
 * ClickShell, so touch and remote share one state.
 */
using Common;
using Core;
using DG.Tweening;
using ResourceLoader;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using proxy;


namespace UI
{
    public class PairGamePanel : UIBase
    {
        /// <summary>
        /// Covers of the six slots, indexed by slot; each has the Button that opens it, and
        /// TurnShell hides or shows it.
        /// </summary>
        List<Transform> shellsList;
        /// <summary>
        /// Creature image under each slot, same index as shellsList; scale zero means hidden.
        /// </summary>
        List<Image> creaturesList;
        /// <summary>
        /// Creature id per slot, filled by SetShells in slot order; two slots with equal ids form a
        /// pair.
        /// </summary>
        List<int> creaturesIdList;
        List<Transform> handsList;

        Transform m_backBtn;
        /// <summary>
        /// Row key into the Animal_pair table, taken from the Show data before SetShells reads it.
        /// </summary>
        int practiceId;
        /// <summary>
        /// Time of the last single back press; a second press within 2.5 seconds leaves the panel.
        /// </summary>
        float clickTime;

        AudioSource m_audioSource;

        /// <summary>
        /// Slot opened first in the current attempt, or -1 when no shell is waiting for its
        /// partner.
        /// </summary>
        int currentCreature;

        /// <summary>
        /// Local offsets per slot that a hand moves to while it lifts or lowers its shell; each
        /// rest position is local zero.
        /// </summary>
        Vector3[] handPosList;
        Vector3[] shellPosList;

        /// <summary>
        /// Pairs found so far; reaching 3 ends the game.
        /// </summary>
        int correctNum;
        /// <summary>
        /// Number of attempts, counted on each second shell of an attempt, including pairs opened
        /// automatically.
        /// </summary>
        int allCount;
        Transform mask;
        Image rightImage;
        Button m_skipBtn;
        float speed = 0.4f;
        List<GameObject> effectHuanList;
        List<GameObject> effectNaList;

        /// <summary>
        /// Misses since the last pair; it is reset on a match, and at 3 the game opens a pair by
        /// itself.
        /// </summary>
        int wrongNum;
        /// <summary>
        /// Lock held from the second click of an attempt until it is resolved; it blocks clicks and
        /// remote navigation.
        /// </summary>
        bool matching;

        /// <summary>
        /// Slots not yet matched; the idle shake and the automatic pair pick from it, and the idle
        /// timer stops when it empties.
        /// </summary>
        List<int> numList;
        uint idleTimer;
        /// <summary>
        /// Seconds since the last action, counted by the idle timer; at 5 a random unmatched shell
        /// shakes.
        /// </summary>
        int idleIndex;

        /// <summary>
        /// Handle of the pending follow-up voice from PlayCreatureSounds, or 0 when none is
        /// pending.
        /// </summary>
        uint speakTimer;

        bool m_IsClickOnMain;
        GameObject m_tvSkipImageSelect;
        int m_iSelectUIidx;
        bool m_bSelectSkip;
        /// <summary>
        /// Highlight object per slot for remote navigation; matched slots keep their key with a
        /// null value, so Count stays 6.
        /// </summary>
        Dictionary<int, GameObject> m_tvUiSelectDic = new Dictionary<int, GameObject>();

        public PairGamePanel()
        {
            LayerType = UILayerType.Top;
            PanelShowType = UIShowType.Normal;
            AssetBundleName = "maps_tropic01_ui_pairgamepanel";
            AssetName = "PairGamePanel.prefab";
            // Sets how the base class loads and layers the panel, and marks it to be destroyed
            // when hidden.
            HideNeedDestory = true;
        }

        public override void Init(GameObject go)
        {
            base.Init(go);
            m_backBtn = Transform.Find("backBtn");
            m_backBtn.GetComponent<Button>().onClick.AddListener(OnClickBack);
            shellsList = new List<Transform>();
            creaturesList = new List<Image>();
            handsList = new List<Transform>();
            creaturesIdList = new List<int>();
            effectHuanList = new List<GameObject>();
            effectNaList = new List<GameObject>();
            numList = new List<int>();



            handPosList = new Vector3[6] {
                new Vector3(94, 500, 0),
                new Vector3(0, 526, 0),
                new Vector3(490, 270, 0),
                new Vector3(513, 478, 0),
                new Vector3(0, 549, 0),
                new Vector3(560, 346, 0)
            };

            shellPosList = new Vector3[6] {
                new Vector3(-96, 485, 0),
                new Vector3(0, 520, 0),
                new Vector3(409, 364, 0),
                new Vector3(592, 410, 0),
                new Vector3(-124, 546, 0),
                new Vector3(-94, 646, 0)
            };

            Transform shells = Transform.Find("shells");
            Transform hands = Transform.Find("hands");
            mask = Transform.Find("mask");
            rightImage = mask.Find("Image").GetComponent<Image>();
            m_skipBtn = Transform.Find("SkipBtn").GetComponent<Button>();
            m_skipBtn.onClick.AddListener(OnClickSkipBtn);
            speakTimer = 0;


            // Width over height; for example 2400x1080 gives about 2.22, which takes the first
            // branch, and 4:3 gives 1.33, which takes the second.
            float rate = Screen.width / (float)Screen.height;
            if (rate > 1.77f)
            {
                // For screens wider than 1.77 the background is resized to rate*1080 by
                // rate*1080/1.77; at rate 2.22 that is about 2400 by 1356.
                RectTransform rectTransform = Transform.Find("bg").GetComponent<RectTransform>();
                rectTransform.sizeDelta = new Vector2(rate * 1080, rate * 1080 / 1.77f);
            }

            if (rate <= 1.5f)
            {
                // On screens of 3:2 or narrower the shells and hands shrink to 90 percent.
                shells.localScale = new Vector3(0.9f, 0.9f, 1);
                hands.localScale = new Vector3(0.9f, 0.9f, 1);
            }
            currentCreature = -1;
            m_audioSource = TSingletonM<SoundManager>.GetInstance().m_defaultSpeakSource;
            allCount = 0;
            correctNum = 0;
            matching = false;
            wrongNum = 0;

            List<int> randomNumList = new List<int>();
            // numList starts with all six slots unmatched; randomNumList only feeds the pop-in
            // delays.
            for (int i = 0; i < 6; i++)
            {
                numList.Add(i);
                randomNumList.Add(i);
            }


            System.Random random = new System.Random();
            m_tvUiSelectDic.Clear();
            for (int i, j = 0; j < 6; j++)
            {
                i = random.Next(0, 6);
                Transform shell = shells.GetChild(j).GetChild(1);
                // Copy of j, so each button's closure keeps its own slot instead of the loop
                // variable.
                int index = j;
                shell.GetComponent<Button>().onClick.AddListener(
                    () =>
                    {
                        ClickShell(index);
                    });

                Transform hand = hands.GetChild(j).GetChild(0);
                Image image = shells.GetChild(j).GetChild(0).GetChild(0).GetComponent<Image>();
                shellsList.Add(shell);
                creaturesList.Add(image);
                image.transform.localScale = Vector3.zero;
                handsList.Add(hand);
                // Each shell starts at scale zero and pops in; the delay is temp*0.2 s, and since
                // every value in randomNumList stays within 0 to 5, delays range from 0 to 1.0 s.
                shells.GetChild(j).localScale = Vector3.zero;
                Tween tween = shells.GetChild(j).DOScale(Vector3.one, speed);
                tween.SetEase(Ease.OutBack);
                int temp = randomNumList[i];
                randomNumList[i] = randomNumList[j];
                randomNumList[j] = i;
                tween.SetDelay(temp * 0.2f);

                effectHuanList.Add(shells.GetChild(j).GetChild(2).gameObject);
                effectNaList.Add(shells.GetChild(j).GetChild(3).gameObject);

                // Child order per slot is 0 for the creature holder, 1 for the button cover, 2 and
                // 3 for the two effects, and "Select" for the remote highlight.
                m_tvUiSelectDic[index] = shells.GetChild(j).transform.Find("Select").gameObject;
            }

            // Passing -1 turns every highlight off until Show selects slot 0.
            _SetUIButtonSelect(-1);

            m_tvSkipImageSelect = Transform.Find("SkipBtn/Select").gameObject;



            AudioFilesBean data1 = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(163001);
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", data1.AudioName + ".ogg", data1.AbName);


            {
                string voiceName = CommonVoiceParse.GetVoiceByID(430007);
                string abName = CommonVoiceParse.GetVoiceAbNameByID(430007);
                EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", Common.Utils.GetAssetName(voiceName, AssetSuffixEnum.ogg), abName);
            }

            idleIndex = 0;
            // Ticks every second; it is skipped while the panel is inactive and deleted once all
            // pairs are matched.
            idleTimer = TimerHeap.AddTimer(1000, 1000, () =>
            {
                if (!GetActiveSelf())
                {
                    return;
                }
                if (numList.Count == 0)
                {
                    TimerHeap.DelTimer(idleTimer);
                    return;
                }

                idleIndex++;
                // Every fifth tick with no reset shakes one random unmatched shell; a match sets
                // idleIndex to -8, so the next shake comes 13 ticks later.
                if (idleIndex == 5)
                {
                    idleIndex = 0;
                    System.Random r = new System.Random();
                    int i = r.Next(0, numList.Count);
                    shellsList[numList[i]].DOShakeRotation(0.5f, new Vector3(0, 0, 20), 10, 90, true);
                }
            });
        }

        void ClickShell(int index)
        {
            // Any click, including a blocked one, restarts the idle count.
            idleIndex = 0;

            // Multi-touch presses are ignored, so two shells can't open from one gesture.
            if (Input.touchCount > 1)
            {
                return;
            }

            if (matching)
            {
                return;
            }

            // Tapping the shell that is already open is not a second choice.
            if (currentCreature == index)
            {
                return;
            }

            // Toggling off and on restarts the effect on an object that is already active.
            effectHuanList[index].SetActive(false);
            effectHuanList[index].SetActive(true);

            PlayCreatureSounds2(creaturesIdList[index]);

            if (currentCreature == -1)
            {
                TurnShell(index);
                currentCreature = index;
            }
            else
            {
                // Second shell of an attempt: the pair is judged 1.5 s later so both reveal
                // animations can finish, and matching stays true until then.
                allCount++;
                TurnShell(index);
                matching = true;


                TimerHeap.AddTimer(1500, 0, () =>
                    {
                        if (!GetActiveSelf())
                        {
                            return;
                        }

                        // currentCreature still holds the first slot here, because matching
                        // blocked any click that could change it during the wait.
                        if (creaturesIdList[index] == creaturesIdList[currentCreature])
                        {
                            idleIndex = -8;
                            wrongNum = 0;

                            AudioFilesBean data = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(163005);
                            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayEffectSound", data.AudioName + ".ogg", data.AbName);
                            correctNum++;
                            // Both matched creatures shrink away, and a copy of the creature grows
                            // to double size on the mask after 0.5 s.
                            creaturesList[currentCreature].transform.DOScale(Vector3.zero, speed).SetEase(Ease.InBack);
                            creaturesList[index].transform.DOScale(Vector3.zero, speed).SetEase(Ease.InBack);
                            rightImage.sprite = creaturesList[index].sprite;
                            rightImage.SetNativeSize();
                            rightImage.transform.localScale = Vector3.zero;

                            Tween tween = rightImage.transform.DOScale(new Vector3(2, 2, 1), speed);
                            tween.SetEase(Ease.OutBack);
                            tween.SetDelay(0.5f);

                            GameObject effect = mask.GetChild(1).gameObject;
                            effect.SetActive(false);
                            tween.onComplete = delegate ()
                            {
                                effect.SetActive(true);
                                PlayCreatureSounds(creaturesIdList[index]);
                            };

                            // The matched slots leave numList so the idle shake and the automatic
                            // pair skip them.
                            numList.Remove(index);
                            numList.Remove(currentCreature);

                            
                            // Clears the remote highlights of the matched slots and moves the
                            // selection to a remaining one.
                            _DealSelectRight(index, currentCreature);

                            currentCreature = -1;

                            mask.gameObject.SetActive(true);
                            // The large creature stays for 5 s before it shrinks; only then are
                            // input and the mask released, or the game ends.
                            TimerHeap.AddTimer(5000, 0, () =>
                            {
                                if (!GetActiveSelf())
                                {
                                    return;
                                }
                                tween = rightImage.transform.DOScale(Vector3.zero, speed);
                                tween.SetEase(Ease.InBack);
                                // After 5 s the panel's GameObject may already be gone, so the
                                // completion callback is not set.
                                if (GameObject == null)
                                {
                                    return;
                                }

                                tween.onComplete = delegate ()
                            {
                                // After the third pair, matching stays true and the mask stays up;
                                // 0.5 s later the proxy shows the reward with the score and then
                                // raises the next-game event.
                                if (correctNum == 3)
                                {
                                    TimerHeap.AddTimer(500, 0, () =>
                                        {
                                            if (!GetActiveSelf())
                                            {
                                                return;
                                            }
                                            PracticeMainProxy proxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<PracticeMainProxy>();
                                            Action act = () =>
                                            {
                                                EventDispatcher.TriggerEvent<PanelType, bool>("PracticeMainEventType.TopicNotficNextGame", PanelType.PairGamePanel, true);
                                            };
                                            proxy.AutoRewardEffectJumpNext(act, false, correctNum, allCount);
                                        });
                                }
                                else
                                {
                                    mask.gameObject.SetActive(false);
                                    matching = false;
                                }
                            };

                                data = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(163007);
                                EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayEffectSound", data.AudioName + ".ogg", data.AbName);
                            });

                        }
                        else
                        {
                            AudioFilesBean data = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(163006);
                            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayEffectSound", data.AudioName + ".ogg", data.AbName);
                            // The first slot is kept in temp1, since currentCreature is cleared
                            // before the delayed close runs.
                            int temp1 = currentCreature;
                            currentCreature = -1;
                            wrongNum++;



                            // Both shells close 0.3 s after the judgement, which is 1.8 s after
                            // the second click.
                            TimerHeap.AddTimer(300, 0, () =>
                            {
                                if (!GetActiveSelf())
                                {
                                    return;
                                }
                                TurnShell(index);
                                TurnShell(temp1);
                             });
                                
                            // At 0.8 s after the judgement the second slot's creature is hidden
                            // and input unlocks.
                            TimerHeap.AddTimer(800, 0, ()  =>
                            {
                                if (!GetActiveSelf())
                                {
                                    return;
                                }
                                creaturesList[index].transform.localScale = Vector3.zero;

                                matching = false;

                                // After three misses in a row, the game clicks a random unmatched
                                // slot and then the first other unmatched slot with the same id.
                                // Because currentCreature is -1, the first call opens and the
                                // second judges a match, which resets wrongNum.
                                if (wrongNum == 3)
                                {
                                    System.Random ra = new System.Random();
                                    int i = ra.Next(0, numList.Count);
                                    ClickShell(numList[i]);

                                    for (int j = 0; j < numList.Count; j++)
                                    {
                                        if (numList[j] != numList[i] && creaturesIdList[numList[j]] == creaturesIdList[numList[i]])
                                        {
                                            ClickShell(numList[j]);
                                            break;
                                        }
                                    }
                                }
                            });

                        } 
                    });
            }
        }

        /// <summary>
        /// Opens a closed shell or closes an open one, judged by whether the shell object is
        /// active.
        /// </summary>
        void TurnShell(int index)
        {
            Transform shell = shellsList[index];
            Image image = creaturesList[index];
            AudioFilesBean data = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(163002);
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", data.AudioName + ".ogg", data.AbName);
            if (shell.gameObject.activeSelf)
            {
                // Opening: the hand reaches the shell in 0.4 s, the shell slides aside from 0.4 s
                // to 0.8 s and then hides, and the creature pops in from 0.8 s to 1.2 s.
                Tween tween = shell.DOLocalMove(shellPosList[index], speed);
                tween.onComplete += delegate ()
                {
                    effectNaList[index].SetActive(false);
                    effectNaList[index].SetActive(true);
                    shell.gameObject.SetActive(false);
                    data = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(163003);
                    EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", data.AudioName + ".ogg", data.AbName);
                };
                tween.SetDelay(speed);

                Transform hand = handsList[index];
                tween = hand.DOLocalMove(handPosList[index], speed);
                tween.onComplete += delegate ()
                {
                    // The hand returns to rest once it has reached its offset.
                    hand.DOLocalMove(Vector3.zero, speed);
                };

                image.transform.localScale = Vector3.zero;

                tween = image.transform.DOScale(Vector3.one, speed);
                tween.SetEase(Ease.OutBack);
                tween.SetDelay(speed * 2);
            }
            else
            {
                // Closing: the shell is shown and slides back to rest over 0.6 s, while the hand
                // moves out over 0.6 s and back over the next 0.4 s; the effect and sound fire
                // when the hand arrives.
                shell.gameObject.SetActive(true);
                shell.DOLocalMove(Vector3.zero, speed + 0.2f);

                Transform hand = handsList[index];
                Tween tween = hand.DOLocalMove(handPosList[index], speed + 0.2f);
                hand.DOLocalMove(Vector3.zero, speed).SetDelay(speed + 0.2f);

                tween.onComplete += delegate ()
                {
                    data = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(163004);
                    EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", data.AudioName + ".ogg", data.AbName);
                    effectHuanList[index].SetActive(false);
                    effectHuanList[index].SetActive(true);
                };
            }
        }

        void QuitGame()
        {
            AudioFilesBean data1 = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001);
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", data1.AudioName + ".ogg", data1.AbName);
            UIData data = new UIData();
            data.needHidePanelList.Add(PanelType.PairGamePanel);
            EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.OceanPanel, data);
        }

        void PlayCreatureSounds2(int id)
        {
            // Any pending follow-up voice is cancelled so it can't play over the new clip.
            if (speakTimer != 0)
            {
                Core.TimerHeap.DelTimer(speakTimer);
                speakTimer = 0;
            }
            // Loads the voice chosen by GetNameVoice with true and plays it once on the shared
            // speak source when the clip arrives; a null clip plays nothing.
            string assetName = Common.Utils.GetAssetName(CreatureParse.GetNameVoice(id, true), AssetSuffixEnum.ogg);
            Action<AudioClip> action = new Action<AudioClip>(clip =>
            {
                if (clip != null)
                {
                    m_audioSource.clip = clip;
                    m_audioSource.volume = 1;
                    m_audioSource.loop = false;
                    m_audioSource.Play();
                }
            });

            ResourceManagerNew resourceMgr = TSingleton<ResourceManagerNew>.GetInstance();
            resourceMgr.LoadAssetAsync(assetName, CreatureParse.GetNameVoiceAB(id, true), action);
        }

        /// <summary>
        /// Plays the voice chosen by GetNameVoice with false, then, after the clip's length, raises
        /// PlaySpeakSound with the true voice.
        /// </summary>
        void PlayCreatureSounds(int id)
        {
            if (speakTimer != 0)
            {
                Core.TimerHeap.DelTimer(speakTimer);
                speakTimer = 0;
            }
            string assetName = Common.Utils.GetAssetName(CreatureParse.GetNameVoice(id, false), AssetSuffixEnum.ogg);
            Action<AudioClip> action = new Action<AudioClip>(clip =>
            {
                if (clip != null)
                {
                    m_audioSource.clip = clip;
                    m_audioSource.volume = 1;
                    m_audioSource.loop = false;
                    m_audioSource.Play();
                    // The follow-up delay is the clip length in whole milliseconds, so a 2.35 s
                    // clip waits 2350 ms; the handle lets the next call cancel it.
                    speakTimer = TimerHeap.AddTimer((uint)(clip.length * 1000), 0, () =>
                    {
                        speakTimer = 0;
                        assetName = Common.Utils.GetAssetName(CreatureParse.GetNameVoice(id, true), AssetSuffixEnum.ogg);
                        if (!string.IsNullOrEmpty(assetName))
                        {
                            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", assetName, CreatureParse.GetNameVoiceAB(id, true));
                        }
                    });
                }

            });

            ResourceManagerNew resourceMgr = TSingleton<ResourceManagerNew>.GetInstance();
            resourceMgr.LoadAssetAsync(assetName, CreatureParse.GetNameVoiceAB(id, false), action);
        }

        void LoadImageTextrue(Image image, OceanCreatureBean bean)
        {
            ResourceManagerNew resourceMgr = TSingleton<ResourceManagerNew>.GetInstance();
            // The sprite arrives asynchronously, and SetNativeSize runs in the callback once it is
            // assigned.
            resourceMgr.LoadAssetAsync<Sprite>(Common.Utils.GetAssetName(CreatureParse.GetCard(bean.ID), AssetSuffixEnum.png), CreatureParse.GetCreatureSpriteAB(bean.ID), delegate (Sprite sprite)
            {
                image.sprite = sprite;
                image.SetNativeSize();
            });

            // Scales the image's current preferred size by the creature's Scale; for example
            // 200x150 with Scale 0.5 becomes 100x75.
            image.GetComponent<RectTransform>().sizeDelta = new Vector2(image.preferredWidth * bean.Scale, image.preferredHeight * bean.Scale);

        }

        void SetShells()
        {
            // Deals the three creatures of the practice row, each twice, into the six slots.
            Animal_pairBean bean = ExcelParser.DataMgrBase<Animal_pairMgr>.instance.GetDataById(practiceId);
            List<int> randomNumList = new List<int>();
            List<int> idIdList = new List<int>();

            idIdList.Add(bean.Animal1);
            idIdList.Add(bean.Animal1);
            idIdList.Add(bean.Animal2);
            idIdList.Add(bean.Animal2);
            idIdList.Add(bean.Animal3);
            idIdList.Add(bean.Animal3);

            System.Random random = new System.Random();
            for (int i = 0; i < 6; i++)
            {
                randomNumList.Add(i);
            }

            // Fisher-Yates shuffle: each step swaps position k with a random position from k to 5.
            // For example, at k=0 a draw of 4 places index 4 first, so slot 0 gets idIdList[4],
            // which is Animal3.
            for (int i, temp, k = 0; k < 6; k++)
            {
                i = random.Next(k, 6);
                temp = randomNumList[i];
                randomNumList[i] = randomNumList[k];
                randomNumList[k] = temp;

                // creaturesIdList is appended in slot order; index k lines up with slot k only
                // when the list starts empty.
                creaturesIdList.Add(idIdList[temp]);
                LoadImageTextrue(creaturesList[k], ExcelParser.DataMgrBase<OceanCreatureMgr>.instance.GetDataById(idIdList[temp]));
            }

        }

        public override void Destroy()
        {
            base.Destroy();
            // Only the idle timer is deleted here; the other timers return early through their
            // GetActiveSelf checks.
            TimerHeap.DelTimer(idleTimer);
        }

        void OnClickBack()
        {
            AudioFilesBean data1 = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001);
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", data1.AudioName + ".ogg", data1.AbName);

            // A second press within 2.5 s of the last one leaves for TopicMainPanel. clickTime
            // starts at 0, so a press before Time.time reaches 2.5 also leaves at once.
            if (Time.time - clickTime < 2.5f)
            {
                UIData data = new UIData();
                data.needHidePanelList.Add(PanelType.PairGamePanel);
                EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.TopicMainPanel, data);
            }
            else
            {
                clickTime = Time.time;
                // The first press only wobbles the button: to -90 degrees over 1 s, to -45 from
                // 0.8 s, and back to 0 from 1.6 s.
                var tween = m_backBtn.DOLocalRotate(new Vector3(0, 0, -90), 1);
                tween.SetEase(Ease.OutBack);
                tween = m_backBtn.DOLocalRotate(new Vector3(0, 0, -45), 0.8f).SetDelay(0.8f);
                tween.SetEase(Ease.OutQuad);
                tween = m_backBtn.DOLocalRotate(new Vector3(0, 0, 0), 0.8f).SetDelay(1.6f);
                tween.SetEase(Ease.OutQuad);
            }
        }
        public override void AddNotify()
        {
            base.AddNotify();
            // Remote key events are heard only between AddNotify and RemoveNotify.
            EventDispatcher.AddEventListener<int>("TvInputKeyUp", TvInputKeyUp);
        }
        public override void RemoveNotify()
        {
            base.RemoveNotify();
            EventDispatcher.RemoveEventListener<int>("TvInputKeyUp", TvInputKeyUp);
        }
        void TvInputKeyUp(int keyCode)
        {
            // Keys are ignored unless this panel is the one the UI manager routes remote input to.
            if (TSingletonM<UIManager>.GetInstance().TvNeedTopPanel != PanelType.PairGamePanel)
                return;
            if ((keyCode == 23) || (keyCode == 66))
            {
                // Confirm keys press the skip button if it is highlighted, or click the
                // highlighted slot.
                if (m_bSelectSkip)
                    OnClickSkipBtn();
                else
                    ClickShell(m_iSelectUIidx);
            }
            else if (keyCode == 4)
            {
                OnClickBack();
            }
            else if (keyCode == 19)
            {
                if (matching)
                    return;

                // Up from slots 0-2 moves to the skip button only while it is visible; Show hides
                // it.
                if (m_skipBtn.gameObject.activeSelf && m_bSelectSkip == false && m_iSelectUIidx <= 2)
                {
                    m_bSelectSkip = true;
                    m_tvSkipImageSelect.SetActive(true);
                    _SetUIButtonSelect(-1);
                }
                else
                {
                    var a = false;
                    if (m_iSelectUIidx > 2)
                    {
                        // Up from slots 3-5 takes the nearest remaining slot at index-3 or below;
                        // for example, from 5 with slot 2 matched it lands on 1.
                        for (var i = m_iSelectUIidx - 3; i >= 0; i--)
                        {
                            if (m_tvUiSelectDic[i] == null)
                                continue;
                            a = true;
                            m_iSelectUIidx = i;
                            break;
                        }
                        if (!a)
                        {
                            // Fallback to any remaining slot among 0-2; if none remain, the index
                            // is unchanged.
                            for (var i = 2; i >= 0; i--)
                            {
                                if (m_tvUiSelectDic[i] == null)
                                    continue;
                                m_iSelectUIidx = i;
                                break;
                            }
                        }
                    }
                    _SetUIButtonSelect(m_iSelectUIidx);
                }
            }
            else if (keyCode == 20)
            {
                if (matching)
                    return;

                ///无论如何要先取消skip按钮选中
                if (m_bSelectSkip)
                {
                    // Down while the skip button is highlighted returns to the previously
                    // highlighted slot.
                    m_bSelectSkip = false;
                    m_tvSkipImageSelect.SetActive(false);
                    _SetUIButtonSelect(m_iSelectUIidx);
                }
                else if (m_iSelectUIidx < m_tvUiSelectDic.Count - 3)
                {
                    bool hassel = false;
                    // Takes the first remaining slot from index+3 upward, then falls back to the
                    // first remaining slot from 3.
                    for (var i = m_iSelectUIidx + 3; i < m_tvUiSelectDic.Count; i++)
                    {
                        if (m_tvUiSelectDic[i] == null)
                            continue;
                        hassel = true;

                        m_iSelectUIidx = i;
                        break;
                    }
                    if (!hassel)
                    {
                        for (var i = 3; i < m_tvUiSelectDic.Count; i++)
                        {
                            if (m_tvUiSelectDic[i] == null)
                                continue;
                            m_iSelectUIidx = i;
                            break;
                        }
                    }
                }
                _SetUIButtonSelect(m_iSelectUIidx);
            }
            else if (keyCode == 21)
            {
                if (matching)
                    return;
                if (m_bSelectSkip)
                    return;
                // Left steps to the nearest remaining lower index, crossing rows; if none remains,
                // the selection stays.
                if (m_iSelectUIidx > 0)
                {
                    for (var i = m_iSelectUIidx - 1; i >= 0; i--)
                    {
                        if (m_tvUiSelectDic[i] == null)
                            continue;
                        m_iSelectUIidx = i;
                        break;
                    }
                }
                _SetUIButtonSelect(m_iSelectUIidx);
            }
            else if (keyCode == 22)
            {
                if (matching)
                    return;
                if (m_bSelectSkip)
                    return;

                // Right steps to the nearest remaining higher index; from 2 it can reach 3.
                if (m_iSelectUIidx < m_tvUiSelectDic.Count - 1)
                {
                    for (var i = m_iSelectUIidx + 1; i < m_tvUiSelectDic.Count; i++)
                    {
                        if (m_tvUiSelectDic[i] == null)
                            continue;
                        m_iSelectUIidx = i;
                        break;
                    }
                }
                _SetUIButtonSelect(m_iSelectUIidx);
            }
        }
        private void _SetUIButtonSelect(int key)
        {
            // Shows only the highlight of the given slot; any key not in the dictionary, such as
            // -1, hides all. Matched slots are skipped.
            foreach (var type in m_tvUiSelectDic.Keys)
            {
                if (m_tvUiSelectDic[type] == null)
                    continue;
                if (type == key)
                    m_tvUiSelectDic[type].SetActive(true);
                else
                    m_tvUiSelectDic[type].SetActive(false);
            }
        }

        void _DealSelectRight(int idx1, int idx2)
        {
            // Both matched slots are nulled but keep their keys, so the navigation bounds that use
            // Count stay valid.
            m_tvUiSelectDic[idx1].SetActive(false);
            m_tvUiSelectDic[idx1] = null;
            m_tvUiSelectDic[idx2].SetActive(false);
            m_tvUiSelectDic[idx2] = null;
            // Selects the first remaining slot in the dictionary's enumeration; after the last
            // pair none remain and the index is left unchanged.
            foreach (var type in m_tvUiSelectDic.Keys)
            {
                if (m_tvUiSelectDic[type] == null)
                {
                    continue;
                }
                m_iSelectUIidx = type;
                _SetUIButtonSelect(type);
                break;
            }
        }

        public override void Show(UIData data, Action showCallback)
        {
            base.Show(data, showCallback);
            // data.data must hold the practice id as an int at 0 and a bool at 1; the casts throw
            // otherwise.
            practiceId = (int)data.data[0];
            m_IsClickOnMain = (bool)data.data[1];
            m_skipBtn.gameObject.SetActive(false);

            // SetShells needs practiceId, so it runs after the id is read.
            SetShells();

            m_iSelectUIidx = 0;
            _SetUIButtonSelect(0);
            m_tvSkipImageSelect.SetActive(false);
        }

        public override void Hide()
        {
            base.Hide();
        }

        void OnClickSkipBtn()
        {
            // The skip button raises the same next-game event as finishing the game, but with
            // false.
            EventDispatcher.TriggerEvent<PanelType, bool>("PracticeMainEventType.TopicNotficNextGame", PanelType.PairGamePanel, false);
        }
    }
}
