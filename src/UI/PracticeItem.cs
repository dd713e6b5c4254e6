/*
 * Runs one picture-matching question. SetPracticeItem fills three answer cards, one correct and
 * two distractors read from the data, plus a fourth word card with a speaker button, and wires
 * card clicks to OnClickCard. PlayStartMove rolls a coloured ball along the start path. A click
 * then sends the ball down a child path of m_paths chosen from the card index: either into the
 * correct slot, or into a collision, a bounce-back and a restart. The static isPlaying flag and
 * the speak AudioSource together block clicks while any animation or voice is running, and tween
 * callbacks set and clear the flag. Start must run before any click, because the guards read
 * m_audioSource.
 */
using DG.Tweening;
using ResourceLoader;
using System;
using System.Collections.Generic;
using System.Reflection;
using Core;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UI
{
    public class PracticeItem : MonoBehaviour
    {
        /// <summary>
        /// Indices 0 to 2 are the answer cards; index 3 is the word card, whose child 0 holds the
        /// speaker button.
        /// </summary>
        public List<Transform> cards; //标记可点击、取消监听并失活
        public List<Image> cardImages; //图片
        /// <summary>
        /// SetPracticeItem activates only the entry at answerNum.
        /// </summary>
        public List<Transform> masks; //正确的card上的遮罩
        public Transform ballRoot;
        private word_ballBean m_data;

        public int answerNum;
        public Text wordLabel;
        private Transform m_ball;
        private Transform m_paths;
        /// <summary>
        /// Static, so every PracticeItem shares it; OnClickCard, the speaker button and
        /// IfCanOprKeyForTv all refuse input while it is true.
        /// </summary>
        public static bool isPlaying = false;
        public static int ballColorIndex = 0; //保存下一次小球颜色
        /// <summary>
        /// Indexed by child index of m_paths: 0 is the start path, 1, 3 and 5 are the wrong-answer
        /// approaches, 2, 4 and 6 are the correct-answer paths, and 7 to 9 are the bounce-back
        /// paths; each duration is length divided by speed.
        /// </summary>
        private float[] pathLength = new float[] { 1100f, 1200f, 4260f, 860f, 3500f, 1200f, 4260f, 900f, 600f, 300f }; //小球路线
        /// <summary>
        /// Units per second; for example the start path takes 1100 / 750 ≈ 1.47 s.
        /// </summary>
        private float speed = 750;
        private uint m_SoundTimerID = 0;
        private uint m_SpeakTimer = 0;
        /// <summary>
        /// Combo counter for PlayerSpeakSound; it is static together with lastAnswerStatus so it
        /// spans instances, and SetPracticeItem resets both.
        /// </summary>
        private static int cobom = 0;
        /// <summary>
        /// 0 means no streak, 1 means the last answer was right, 2 means it was wrong.
        /// </summary>
        private static int lastAnswerStatus = 0;
        private AudioSource m_audioSource;
        private int answer = 0;

        private void Start()
        {
            m_audioSource = TSingletonM<SoundManager>.GetInstance().m_defaultSpeakSource;
        }

        public void SetPracticeItem(word_ballBean data, Transform ball, Transform paths, List<int> optionList,bool isSecond)
        {
            
            lastAnswerStatus = 0;
            cobom = 0;
            m_data = data; //题目名
            m_ball = ball;
            m_paths = paths;



            int[] array = new int[4];
            // Random.Range with ints excludes the upper bound, so the correct card lands at index
            // 0, 1 or 2.
            answerNum = UnityEngine.Random.Range(0, 3);
            // isSecond picks which of the record's two answers this item asks for.
            answer = isSecond ? data.WordAnswer2 : data.WordAnswer1;
            array[answerNum] = answer;

            // The two slots not taken by the answer get distractors in order; for example
            // answerNum 1 with optionList [2, 5] gives array[0] = Option2 and array[2] = Option5.
            if (answerNum == 0)
            {
                // Reflection looks up a property named Option plus the number. optionList needs at
                // least two entries, and each named property must exist and hold an int, or this
                // line throws.
                array[1] = (int)data.GetType().GetProperty("Option" + optionList[0]).GetValue(data, null);
                array[2] = (int)data.GetType().GetProperty("Option" + optionList[1]).GetValue(data, null); ;
            }
            else if (answerNum == 1)
            {
                array[0] = (int)data.GetType().GetProperty("Option" + optionList[0]).GetValue(data, null); ;
                array[2] = (int)data.GetType().GetProperty("Option" + optionList[1]).GetValue(data, null); ;
            }
            else
            {
                array[0] = (int)data.GetType().GetProperty("Option" + optionList[0]).GetValue(data, null); ;
                array[1] = (int)data.GetType().GetProperty("Option" + optionList[1]).GetValue(data, null); ;
            }

            for (var i = 0; i < 3; i++)
            {
                // Copies the loop variable so each listener captures its own card index rather
                // than the shared counter.
                var index = i;
                cards[i].GetComponent<Button>().onClick.AddListener(() => { OnClickCard(index); });

                if (i == answerNum)
                {
                    masks[i].gameObject.SetActive(true);
                }
            }


            // The speaker button replays the correct word's voice; the click is ignored while the
            // ball moves or a voice is already playing.
            cards[3].GetChild(0).GetComponent<Button>().onClick.AddListener(() => {
                if (isPlaying || m_audioSource.isPlaying) return;

                PlayCreatureSounds(answer);
            });

            array[3] = answer;

            //为答案卡片插入图片
            for (var i = 0; i < 3; i++)
            {
                // Only the three answer cards get pictures, each loaded asynchronously from the
                // word-table entry for its id.
                LoadImageTextrue(cardImages[i], ExcelParser.DataMgrBase<WordMgr>.instance.GetDataById(array[i]));
            }

            // The word card shows the correct answer's text, which the player matches to one of
            // the pictures.
            wordLabel.text = ExcelParser.DataMgrBase<WordMgr>.instance.GetDataById(answer).WordText;

            // Cleared here so the new question accepts input even if an earlier animation left the
            // static flag set.
            isPlaying = false;


        }

        /// <summary>
        /// 为匹配后的卡片插入图片
        /// </summary>
        /// <param name="image"></param>
        /// <param name="bean"></param>
        private void LoadImageTextrue(Image image, WordBean bean)
        {
            ResourceManagerNew rm = TSingleton<ResourceManagerNew>.GetInstance();
            // Loads WordPicture with a .png suffix from the bundle named by Picture_Abname; the
            // image keeps its old sprite until the callback runs.
            rm.LoadAssetAsync<Sprite>(bean.WordPicture + ".png", bean.Picture_Abname, (sprite) =>
            {
                image.sprite = sprite;
            });
        }



        /// <summary>
        /// 播放生物的声音，同一个生物的声音是同样的
        /// </summary>
        /// <param name="id"></param>
        private void PlayCreatureSounds(int id)
        {
            WordBean wordBean = ExcelParser.DataMgrBase<WordMgr>.instance.GetDataById(id);

            ResourceManagerNew rm = TSingleton<ResourceManagerNew>.GetInstance();
            // A null clip is ignored; otherwise the clip replaces whatever the shared speak source
            // held and plays once at full volume.
            rm.LoadAssetAsync<AudioClip>(wordBean.WordVoice + ".ogg", wordBean.Voice_Abname, (clip) =>
               {
                   if (clip != null)
                   {
                       m_audioSource.clip = clip;
                       m_audioSource.volume = 1;
                       m_audioSource.loop = false;
                       m_audioSource.Play();
                   }
               });
        }

        /// <summary>
        /// Returns a colour index from 0 to 5 that differs from current, redrawing until it does;
        /// passing -1 accepts the first draw. m_ball needs at least six children for these indices.
        /// </summary>
        private int GetRandom(int current)
        {
            int rand = UnityEngine.Random.Range(0, 6);
            if (current == rand)
                return GetRandom(current);
            return rand;
        }

        /// <summary>
        /// Cancels pending TimerHeap timers so their callbacks cannot fire after this object is
        /// gone; an ID of 0 means no timer is pending.
        /// </summary>
        public void OnDestroy()
        {
            if (m_SoundTimerID != 0)
            {
                TimerHeap.DelTimer(m_SoundTimerID);
                m_SoundTimerID = 0;
            }
            if (m_SpeakTimer != 0)
            {
                TimerHeap.DelTimer(m_SpeakTimer);
                m_SpeakTimer = 0;
            }
        }
        /// <summary>
        /// Starts a round: shows a random ball colour, sets isPlaying and tweens the ball along the
        /// start path; when the ball arrives, the rolling sound stops and isPlaying is cleared.
        /// </summary>
        public void PlayStartMove()
        {
            
            
            AudioFilesBean audioBean = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(140002);
            
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", audioBean.AudioName + ".ogg", audioBean.AbName);
            ballColorIndex = GetRandom(-1);
            m_ball.GetChild(ballColorIndex).gameObject.SetActive(true);
            isPlaying = true;
            ///获取运动轨迹
            List<Vector3> movePos = new List<Vector3>();
            Transform path = m_paths.GetChild(0);
            for (var i = 0; i < path.childCount; i++)
            {
                var t = path.GetChild(i);
                // DOLocalPath takes points in local coordinates, so each world waypoint is
                // converted into the local space of m_paths' parent.
                movePos.Add(m_paths.parent.InverseTransformPoint(t.position));

            }


            // Snaps the ball to the path root so the tween starts from there.
            m_ball.position = path.position;
            Tween t1 = m_ball.DOLocalPath(movePos.ToArray(), pathLength[0] / speed, PathType.Linear).SetEase(Ease.OutQuad);
            t1.onComplete = new TweenCallback(() =>
            {
                EventDispatcher.TriggerEvent("SettingEvent.StopUISound");
                isPlaying = false;
            });

        }

        public void TurnOverCard()
        {
            Transform card = cards[3];
           
            // Flips the word card. This tween turns it edge-on over 0.25 s and only then reveals
            // the speaker button; the next tween waits the same 0.25 s, then turns the card back
            // face-on in 0.2 s.
            var t = card.DOLocalRotate(new Vector3(0f, -90f, 0f), 0.25f, RotateMode.Fast);
            t.onComplete = new TweenCallback(() =>
            {
                card.transform.GetChild(0).gameObject.SetActive(true);
            });
            t = card.DOLocalRotate(new Vector3(0f, 0f, 0f), 0.2f, RotateMode.Fast).SetDelay(0.25f);

        
        }
        /// <summary>
        /// 播放说话的声音
        /// </summary>
        private void PlayerSpeakSound(bool isRight)
        {
            // Picks a voice id from the streak. Three right answers in a row give a random
            // encouragement (251006 to 251008), then 251009, then 251010 with a reset. Two wrong
            // answers in a row give 251002 to 251004, then 251005 with a reset. Switching between
            // right and wrong restarts the streak at 0.
            int soundId = 0;
            if (isRight)
            {
                // Trace: a right answer after a reset gives cobom 0, the next right gives 1, and
                // the third gives 2 and takes the final else, which resets both fields.
                if (lastAnswerStatus == 1)
                {
                    cobom++;
                }
                else
                {
                    cobom = 0;
                }
                lastAnswerStatus = 1;
                if (cobom == 0)
                {
                    //正确播放鼓励声音
                    int random = UnityEngine.Random.Range(0, 3);
                    soundId = 251006 + random;
                }
                else if (cobom == 1)
                {
                    //连击音效
                    soundId = 251009;
                }
                else
                {   //大连击+一闪
                    soundId = 251010;
                    lastAnswerStatus = 0;
                    cobom = 0;
                }

            }
            else
            {
                if (lastAnswerStatus == 2)
                {
                    cobom++;
                }
                else
                {
                    cobom = 0;
                }
                lastAnswerStatus = 2;
                if (cobom == 0)
                {
                    int random = UnityEngine.Random.Range(0, 3);
                    soundId = 251002 + random;
                }
                else
                {
                    //错误音效
                    soundId = 251005;
                    lastAnswerStatus = 0;
                    cobom = 0;
                }
            }
            // The id is resolved to a language-specific voice name and its bundle, then played by
            // whatever handles SettingEvent.PlaySpeakSound.
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", TSingleton<LocalizationConfig>.GetInstance().GetVoiceNameWithLanguage(soundId), CommonVoiceParse.GetVoiceAbNameByID(soundId));
        }

        public bool IfCanOprKeyForTv()
        {
            // True only when no ball animation and no speak voice are running, matching the guard
            // in OnClickCard.
            return !(isPlaying || m_audioSource.isPlaying);
        }
        /// <summary>
        /// The chosen card fades over 1 s and is deactivated when its own fade ends, so a wrong
        /// card cannot be picked again while the remaining cards stay clickable.
        /// </summary>
        public void OnClickCard(int index)
        {
            if (isPlaying || m_audioSource.isPlaying)
                return;
            // Set before any tween starts, so further clicks are rejected until the last tween
            // callback clears it.
            isPlaying = true;
            cardImages[index].DOFade(0, 1);
            cardImages[index].transform.parent.GetComponent<Image>().DOFade(0, 1);
            cards[index].GetChild(1).GetComponent<Image>().DOFade(0, 1);
            cards[index].GetComponent<Image>().DOFade(0, 1).onComplete = () =>
            {
                cards[index].gameObject.SetActive(false);
            };

            AudioFilesBean audioBean = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(140002);

            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", audioBean.AudioName + ".ogg", audioBean.AbName);


            if (index == answerNum)
            {
                //做对了
                List<Vector3> movePos = new List<Vector3>();
                // Correct answers use even paths: index 0, 1 and 2 map to children 2, 4 and 6.
                int pathIndex = (index + 1) * 2;
                Transform path = m_paths.GetChild(pathIndex);
                for (var i = 0; i < path.childCount; i++)
                {
                    var t = path.GetChild(i);
                    movePos.Add(m_paths.parent.InverseTransformPoint(t.position));
                }
                m_ball.position = path.position;
                // For example index 1 takes 3500 / 750 ≈ 4.67 s.
                float time = pathLength[pathIndex] / speed;
                Tween t1 = m_ball.DOLocalPath(movePos.ToArray(), time, PathType.Linear).SetEase(Ease.OutQuad);

                // ChooseCorrect is raised at once, before the ball reaches its slot.
                EventDispatcher.TriggerEvent<bool>("ChooseCorrect", true);
                t1.onComplete = new TweenCallback(() =>
                {
                    isPlaying = false;
                });
                // Stops the rolling sound one second before the ball arrives, at 3667 ms in the
                // example above; the shortest correct path, 1200 / 750 = 1.6 s, keeps this delay
                // positive.
                m_SoundTimerID = TimerHeap.AddTimer((uint)(time * 1000 - 1000), 0, () =>
                {
                    EventDispatcher.TriggerEvent("SettingEvent.StopUISound");
                });

                PlayCreatureSounds(answer);
            }
            else
            {
                //做错了
                EventDispatcher.TriggerEvent<bool>("ChooseCorrect", false);
                ///1、对错小球碰撞
                List<Vector3> movePos = new List<Vector3>();
                // Wrong answers use odd paths: index 0, 1 and 2 map to children 1, 3 and 5.
                int pathIndex = (index + 1) * 2 - 1;
                Transform path = m_paths.GetChild(pathIndex);
                for (var i = 0; i < path.childCount; i++)
                {
                    var t = path.GetChild(i);
                    movePos.Add(m_paths.parent.InverseTransformPoint(t.position));

                }
                m_ball.position = path.position;
                // The approach runs 200 units per second faster than usual, for example 1200 / 950
                // ≈ 1.26 s for index 0.
                float pathTime = pathLength[pathIndex] / (speed + 200);
                Tween t1 = m_ball.DOLocalPath(movePos.ToArray(), pathTime, PathType.Linear).SetEase(Ease.Linear);
                t1.onComplete = new TweenCallback(() =>
                {
                    //播放声音
                    AudioFilesBean bean = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(140001);
                    EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", bean.AudioName + ".ogg", bean.AbName);
                    // Reparenting to ballRoot keeps the world position, so the bounce leg can be
                    // expressed in ballRoot's local space.
                    m_ball.SetParent(ballRoot);
                });
                ///2、对方运动到相反路径
                movePos = new List<Vector3>();
                // The bounce leg uses children 7, 8 and 9 for index 0, 1 and 2.
                pathIndex = index + 7;
                path = m_paths.GetChild(pathIndex);
                for (var i = 0; i < path.childCount; i++)
                {
                    var t = path.GetChild(i);
                    var u = ballRoot.InverseTransformPoint(t.position);
                    // Points go into ballRoot space, because the ball is a child of ballRoot when
                    // this leg plays.
                    movePos.Add(ballRoot.InverseTransformPoint(t.position));
                }
                t1 = m_ball.DOLocalPath(movePos.ToArray(), pathLength[pathIndex] / speed, PathType.Linear).SetEase(Ease.InSine);
                // Delayed so it starts 0.1 s after the approach leg ends.
                t1.SetDelay(pathTime + 0.1f);
                // Captures the original parent now, before the approach leg reparents the ball, so
                // the bounce callback can restore it.
                Transform ballParent = m_ball.parent;
                path = m_paths.GetChild(0);
                t1.onComplete = new TweenCallback(() =>
                {
                    m_ball.gameObject.SetActive(false);
                    m_ball.SetParent(ballParent);
                    m_ball.position = path.position;
                });
                ///3、重新回到起点运动
                pathTime += pathLength[pathIndex] / speed;
                // pathTime now covers the approach and bounce legs; since the bounce started 0.1 s
                // late, the restart delay of pathTime + 0.35 begins 0.25 s after the bounce ends.
                movePos = new List<Vector3>();
                for (var i = 0; i < path.childCount; i++)
                {
                    var t = path.GetChild(i);
                    movePos.Add(m_paths.parent.InverseTransformPoint(t.position));
                }
                t1 = m_ball.DOLocalPath(movePos.ToArray(), pathLength[0] / speed, PathType.Linear).SetEase(Ease.OutQuad);
                t1.SetDelay(pathTime + 0.35f);
                // When the restart leg begins, the ball reappears in a colour different from the
                // last one and the rolling sound starts again.
                t1.onPlay = new TweenCallback(() =>
                {
                    AudioFilesBean bean = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(140002);
                    EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", bean.AudioName + ".ogg", bean.AbName);
                    m_ball.GetChild(ballColorIndex).gameObject.SetActive(false);
                    ballColorIndex = GetRandom(ballColorIndex);
                    m_ball.GetChild(ballColorIndex).gameObject.SetActive(true);
                    m_ball.gameObject.SetActive(true);
                });
                t1.onComplete = new TweenCallback(() =>
                {
                    EventDispatcher.TriggerEvent("SettingEvent.StopUISound");
                    // After a wrong answer, input is released only here, so isPlaying stays true
                    // across all three legs.
                    isPlaying = false;
                });
            }

        }
    }
}
