/*
 * Plays a list of audio clips one after another on one AudioSource. All clips are loaded
 * asynchronously first, then each is scheduled on Core.TimerHeap at the summed length of the clips
 * before it. Timer keys go into a shared static list so StopMulSound can cancel the whole
 * sequence. A static version counter lets a newer call on the same source discard loads still
 * pending from an older call.
 */
using System;
using System.Collections.Generic;
using ResourceLoader;
using UnityEngine;

namespace UI
{
    public class AudioMultiPlay
    {
        private static List<uint> timeList = new List<uint>();
        private static AudioSource curAudioSource = null;
        private static int seqVersion = 0;

        public static void PlayMulAudio(List<AudioPlayData> dList, AudioSource audioSource, Action<float> loadCompleteCb = null)
        {
            string tlog = string.Empty;
            foreach (var item in dList)
            {
                tlog += "|" + item.AssetName;
            }

            Debug.Log("播放音频顺序:" + tlog);

            // Starting a new sequence on the source already in use cancels the old schedule and
            // bumps seqVersion, so load callbacks that captured the older version return without
            // effect.
            if (curAudioSource && curAudioSource == audioSource)
            {
                //将正在播放的播放音频停止播放
                StopMulSound();
                curAudioSource.Stop();
                seqVersion++;
            }
            int version = seqVersion;
            int loadedCount = 0;
            curAudioSource = audioSource;
            var resMrg = Core.TSingleton<ResourceManagerNew>.GetInstance();
            Dictionary<string, AudioClip> clipDic = new Dictionary<string, AudioClip>();
            Dictionary<string, float> startIntral = new Dictionary<string, float>();
            float totalLen = 0;
            // Runs once, after the last load arrives. Start offsets are cumulative: for clips of
            // 2.0 s and 3.5 s, timers fire at 0 ms and 2000 ms, and loadCompleteCb receives 5.5.
            Action callback = () =>
            {
                float totalLentemp = 0;
                for (int i = 0; i < dList.Count; i++)
                {
                    var assetName = dList[i].AssetName;
                    // Every clip is loaded before this runs, so the lookup holds; a duplicate
                    // AssetName in dList shares one loaded clip.
                    AudioClip clip = clipDic[assetName];
                    totalLentemp += clip.length;
                    float startTime = totalLentemp - clip.length;
                    uint interal = (uint) (startTime * 1000);
                    var tempClip = clipDic[assetName];

                    Debug.Log("interal:" + interal + " assetName:" + assetName + " " + tempClip.name);

                    // The index i is passed into the timer and comes back as idx, so each timer
                    // reads its own entry's completion callback.
                    var timeIndex = Core.TimerHeap.AddTimer(interal, 0, (idx) =>
                    {
                        PlayOneSound(tempClip, audioSource, dList[idx].OnCompleteCb);
                    }, i);
                    timeList.Add(timeIndex);
                }

                loadCompleteCb?.Invoke(totalLentemp);
            };
            for (int i = 0; i < dList.Count; i++)
            {
                var apd = dList[i];
                resMrg.LoadAssetAsync<AudioClip>(Common.Utils.GetAssetName(apd.AssetName, AssetSuffixEnum.ogg),
                    apd.AbName,
                    (clip) =>
                    {
                        if (version != seqVersion)
                        {
                            return;
                        }
                        startIntral[apd.AssetName] = totalLen;
                        clipDic[apd.AssetName] = clip;
                        loadedCount++;
                        Debug.Log("load complete:" + apd.AssetName + "  clip len:" + clip.length + "  totalLen:" +
                                  totalLen + "  clipDicCount:" + clipDic.Count + "  dlistCont:" + dList.Count);
                        // This counts load callbacks, not distinct names, so a list with repeated
                        // names still reaches dList.Count.
                        if (loadedCount == dList.Count)
                        {
                            callback();
                        }
                    });
            }
        }

        static void PlayOneSound(AudioClip clip, AudioSource audioSource, Action cb)
        {
            audioSource.clip = clip;
            audioSource.loop = false;
            audioSource.volume = 1;
            audioSource.Play();
            if (cb != null)
            {
                // The completion callback fires after the clip's length in milliseconds. Its key
                // joins timeList so that StopMulSound cancels it too.
                uint timeOt = (uint) (clip.length * 1000);
                var key = Core.TimerHeap.AddTimer(timeOt, 0, cb);
                timeList.Add(key);
            }
        }

        public static void StopMulSound()
        {
            // Removes every pending start and completion timer; the AudioSource itself is not
            // stopped here.
            foreach (var key in timeList)
            {
                Core.TimerHeap.DelTimer(key);
            }

            timeList.Clear();
        }
    }

    /// <summary>
    /// One entry of a sequence: an asset name, resolved with the ogg suffix, its bundle name, and
    /// an optional callback run when that clip ends.
    /// </summary>
    public class AudioPlayData
    {
        public string AssetName;
        public string AbName;
        public Action OnCompleteCb;


        public AudioPlayData(string assetName, string abName, Action cb = null)
        {
            AssetName = assetName;
            AbName = abName;
            OnCompleteCb = cb;
        }
    }
}
