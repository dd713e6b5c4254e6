/*
 * Pools and plays the particle effects of the question-match scene. QuestionMatchEffectMgr.Init
 * registers fixed scene effects by child name and creates one QuestionEffectElement per bundled
 * prefab. Each element loads its prefab asynchronously, fills its pool and reports back through
 * CheckInitFinish, which runs the caller's callback once every load has counted down. GetEffect
 * and RecycleEffect use a key built from bundle and asset name to reach the owning element, whose
 * timer also takes back effects that have been out too long. PlayEffect separately shows and hides
 * scene-placed effects kept in two parallel lists.
 */
using Common;
using DG.Tweening;
using ResourceLoader;
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Pool for one prefab: idle objects sit in effectPools, and handed-out ones sit in usingEffects,
/// keyed by object, with the Time.time they were taken.
/// </summary>
public class QuestionEffectElement
{
    public string name;
    private uint m_timer;
    private uint m_recycleTime = 5;
    private Transform m_root;
    private List<GameObject> effectPools = new List<GameObject>();
    private Dictionary<GameObject, float> usingEffects = new Dictionary<GameObject, float>();
    /// <summary>
    /// Only a positive recycleTime starts the auto-recycle timer, and only if none is running yet.
    /// For recycleTime 8 the timer is given 8 * 500 = 4000, while __RecycleEffect treats 8 as the
    /// allowed age in Time.time seconds. A value such as -1 leaves objects out until RecycleEffect
    /// is called.
    /// </summary>
    public void Init(Transform root, string ABname, string assetName, int initCount, int recycleTime)
    {
        this.m_root = root;
        name = string.Format("{0}--{1}", ABname, assetName);
        if (m_timer == 0 && recycleTime > 0)
        {
            int msecond = recycleTime * 500;
            m_timer = Core.TimerHeap.AddTimer((uint)msecond, msecond, __RecycleEffect);
            m_recycleTime = (uint)recycleTime;
        }
        Core.TSingleton<ResourceManagerNew>.GetInstance().LoadAssetAsync<GameObject>(assetName, ABname, (prefab) =>
        {
            // A failed load returns before CheckInitFinish, so it never counts toward the
            // manager's finish callback.
            if (prefab == null)
            {
                Core.LoggerHelper.Error("加载海底boss特效失败", true);
                return;
            }
            //缓冲池初始化
            for (int i = 0; i < initCount; i++)
            {
                // Instances are parented with worldPositionStays false and start inactive;
                // GetEffect does not activate them.
                GameObject go = Object.Instantiate(prefab);
                go.transform.SetParent(root, false);
                go.SetActive(false);
                effectPools.Add(go);
            }

            // Reaches the manager through the QuestionMatchMgr singleton, so that singleton's
            // effect manager must be the one waiting on these loads.
            QuestionMatchMgr.GetInstance().GetEffectMgr().CheckInitFinish();
        });
    }

    /// <summary>
    /// Stops the timer and drops both collections without destroying any GameObject; Release is the
    /// path that destroys them.
    /// </summary>
    public void UnInit()
    {
        if (m_timer != 0)
        {
            Core.TimerHeap.DelTimer(m_timer);
            m_timer = 0;
        }

        if (effectPools != null)
        {
            effectPools.Clear();
            effectPools = null;
        }

        if (usingEffects != null)
        {
            usingEffects.Clear();
            usingEffects = null;
        }
    }

    public GameObject GetEffect()
    {
        // With the manager's initCount of 1, a second request while the only instance is still out
        // lands here and gets a new placeholder object that this pool does not track.
        if (effectPools.Count <= 0)
        {
            Core.LoggerHelper.Error("特效不存在", true);
            return new GameObject("ErrorEffect");
        }

        GameObject go;
        if (effectPools.Count >= 1)
        {
            go = effectPools[0];
            effectPools.RemoveAt(0);
        }
        else
        {
            go = UnityEngine.Object.Instantiate(effectPools[0]);
        }
        float curTime = Time.time;
        usingEffects.Add(go, curTime);

        return go;
    }

    /// <summary>
    /// Objects not handed out by this element are ignored. Unlike the timer path, this leaves the
    /// object's parent and active state as the caller set them.
    /// </summary>
    public void RecycleEffect(GameObject go)
    {
        if (usingEffects.ContainsKey(go))
        {
            usingEffects.Remove(go);
            effectPools.Add(go);
        }
    }

    /// <summary>
    /// Destroys pooled and in-use instances alike and leaves both collections empty but still
    /// usable.
    /// </summary>
    public void Release()
    {
        if (m_timer != 0)
        {
            Core.TimerHeap.DelTimer(m_timer);
            m_timer = 0;
        }
        //缓冲池中的销毁
        for (int i = 0; i < effectPools.Count; i++)
        {
            UnityEngine.Object.Destroy(effectPools[i]);
        }
        effectPools.Clear();
        //使用中的销毁
        foreach (KeyValuePair<GameObject, float> kvp in usingEffects)
        {
            UnityEngine.Object.Destroy(kvp.Key);
        }
        usingEffects.Clear();
    }

    private void __RecycleEffect()
    {
        float curTime = Time.time;
        // Matches are collected first and removed after the loop, because removing from
        // usingEffects while enumerating it would throw.
        List<GameObject> temptatoRemove = new List<GameObject>();
        foreach (KeyValuePair<GameObject, float> elem in usingEffects)
        {
            if ((curTime - elem.Value) >= m_recycleTime)
            {
                temptatoRemove.Add(elem.Key);
                // Example: with m_recycleTime 4, an effect taken at Time.time 10 is returned on
                // the first tick at or after 14, reparented to the pool root and hidden.
                elem.Key.transform.parent = m_root;
                elem.Key.SetActive(false);
            }
        }
        //回收
        for (int i = 0; i < temptatoRemove.Count; ++i)
        {
            usingEffects.Remove(temptatoRemove[i]);
            effectPools.Add(temptatoRemove[i]);
        }
    }
}

public class QuestionMatchEffectName
{
    public const string PickCard = "card_sel0";
    public const string HideCard = "card_dis0";
    public const string BossHurt = "boss_hit0";
    public const string BossAnger = "boss_angry0";
    public const string PlayerHurt = "player_hit0";
    public const string PlayerHalo = "player_halo";
    public const string BossShakeCard = "boss_shake0";
    public const string BossContinueAnger = "boss_anger_smoking0";
}
public class QuestionMatchEffectMgr
{
    private Transform m_effectTrans;
    private Transform m_weaponTrans;
    private Transform m_bossTailTrans;
    /// <summary>
    /// Key for m_cachedEffectDic, e.g. bundle effect_questionmatch and asset A give
    /// "effect_questionmatch---A"; GetEffect and RecycleEffect must rebuild exactly this key.
    /// </summary>
    private const string EffectNameFormat = "{0}---{1}";
    private Action finishCallback;
    private int m_initCount;
    /// <summary>
    /// m_effectNameList and m_effectList are parallel: the transform for a name sits at the same
    /// index, which PlayEffect relies on.
    /// </summary>
    private List<string> m_effectNameList = new List<string>();
    private List<Transform> m_effectList = new List<Transform>();
    private List<Transform> m_playerEffectList = new List<Transform>();
    public Dictionary<string, QuestionEffectElement> m_cachedEffectDic = new Dictionary<string, QuestionEffectElement>();
    public void Init(Action callback)
    {
        GameObject mUnderWaterFishAssetRootObj = new GameObject("EffectRoot");

        Transform tempBossTrans = GameObject.Find("QuestionMatch").transform.Find("Dummy_Boss/boss").transform;
        m_effectTrans = GameObject.Find("QuestionMatch").transform.Find("effect").transform;
        m_weaponTrans = tempBossTrans.Find("Boss001/Dummy002/boss_angry_tuowei0");
        m_bossTailTrans = tempBossTrans.Find("Boss001/Bip001/Bip001 Pelvis/Bip001 Spine");
        // Four player effect slots, effect_1 to effect_4 under players, handed out as is by
        // GetPlayerEffectList.
        for (int i = 0; i < 4; i++)
        {
            m_playerEffectList.Add(m_effectTrans.Find("players/effect_" + (i + 1)));
        }

        AddEffect(tempBossTrans, QuestionMatchEffectName.BossHurt);
        AddEffect(tempBossTrans, QuestionMatchEffectName.BossAnger);
        AddEffect(m_effectTrans, QuestionMatchEffectName.BossContinueAnger);
        finishCallback = callback;

        string tempABName = "effect_questionmatch";
        // Each value becomes the element's recycle age; -1 disables auto-recycle for that asset.
        Dictionary<string, int> effectDict = new Dictionary<string, int>(); //value 为时间
        effectDict.Add(Common.Utils.GetAssetName("boss_appearance_trail", AssetSuffixEnum.prefab), 8);
        effectDict.Add(Common.Utils.GetAssetName("boss_appearance_shachen", AssetSuffixEnum.prefab), 8);
        effectDict.Add(Common.Utils.GetAssetName("boss_fly_trail", AssetSuffixEnum.prefab), -1);
        effectDict.Add(Common.Utils.GetAssetName("boss_fly_blast_01", AssetSuffixEnum.prefab), 4);
        effectDict.Add(Common.Utils.GetAssetName("boss_fly_blast_02", AssetSuffixEnum.prefab), 4);
        effectDict.Add(Common.Utils.GetAssetName("boss_win_spray", AssetSuffixEnum.prefab), 9);
        effectDict.Add(Common.Utils.GetAssetName("boss_win_shachen", AssetSuffixEnum.prefab), 10);
        // Set before any load starts, so the element completions count down from 7.
        m_initCount = effectDict.Count;

        foreach (KeyValuePair<string, int> kvp in effectDict)
        {
            QuestionEffectElement element = new QuestionEffectElement();
            //一个element持有一个asset缓存池（m_cachedEffectDic中id和element都是独一无二）
            string sceneName = string.Format(EffectNameFormat, tempABName, kvp.Key);
            // If the key already exists, the new element still loads and calls CheckInitFinish but
            // is not stored.
            if (!m_cachedEffectDic.ContainsKey(sceneName))
            {
                m_cachedEffectDic.Add(sceneName, element);
            }
            element.Init(mUnderWaterFishAssetRootObj.transform, tempABName, kvp.Key, 1, kvp.Value);
        }
    }

    public void UnInit()
    {
        if (m_cachedEffectDic != null)
        {
            foreach (KeyValuePair<string, QuestionEffectElement> kv in m_cachedEffectDic)
            {
                kv.Value.UnInit();
            }
            m_cachedEffectDic.Clear();
            m_cachedEffectDic = null;
        }
    }

    /// <summary>
    /// Called once per successful element load. The callback fires when the count reaches zero,
    /// which is after the seventh load with the assets listed in Init.
    /// </summary>
    public void CheckInitFinish()
    {
        m_initCount--;
        if (m_initCount <= 0)
        {
            if (finishCallback != null)
            {
                finishCallback();
            }
        }
    }

    /// <summary>
    /// Returns null when no element is registered under the key.
    /// </summary>
    public GameObject GetEffect(string ABname, string assetName)
    {
        GameObject ret = null;
        QuestionEffectElement element = null;
        string sceneName = string.Format(EffectNameFormat, ABname, assetName);
        if (m_cachedEffectDic.TryGetValue(sceneName, out element))
        {
            ret = element.GetEffect();
        }
        return ret;
    }

    public void RecycleEffect(string ABname, string assetName, GameObject go)
    {
        string sceneName = string.Format(EffectNameFormat, ABname, assetName);
        QuestionEffectElement element = null;
        if (m_cachedEffectDic.TryGetValue(sceneName, out element))
        {
            element.RecycleEffect(go);
        }
    }

    public void PlayEffect(string effectName, Vector3 point)
    {
        if (!m_effectNameList.Contains(effectName))
        {
            AddEffect(m_effectTrans, effectName);
        }
        Transform tempTrans = m_effectList[m_effectNameList.IndexOf(effectName)];
        if (!tempTrans)
        {
            return;
        }
        //关闭循环特效（播放特效结束时即设为false）
        if (effectName != QuestionMatchEffectName.BossContinueAnger && effectName != QuestionMatchEffectName.PlayerHalo)
        {
            // For non-looping effects, a scale tween to the current scale changes nothing and acts
            // as a 2-second timer (6 for BossAnger), after which the effect is hidden.
            // BossContinueAnger and PlayerHalo skip this and stay on until StopAllEffect.
            float time = 2;
            Vector3 tempSca = tempTrans.localScale;
            if (effectName == QuestionMatchEffectName.BossAnger)
            {
                time = 6;
                // The weapon trail is hidden again by the same tween's completion.
                m_weaponTrans.gameObject.SetActive(true);
            }

            tempTrans.DOScale(tempSca, time).SetEase(Ease.InSine).OnComplete(() =>
            {
                tempTrans.gameObject.SetActive(false);
                if (effectName == QuestionMatchEffectName.BossAnger)
                {
                    m_weaponTrans.gameObject.SetActive(false);
                }
            });
        }
        // Turning the object off and on restarts it even if it is already visible.
        tempTrans.gameObject.SetActive(false);
        tempTrans.gameObject.SetActive(true);
        //特效坐标
        if (point != Vector3.zero)
        {
            // A zero point keeps the effect where it already is.
            tempTrans.position = point;
        }
    }
    /// <summary>
    /// 停止所有特效播放
    /// </summary>
    public void StopAllEffect()
    {
        for (int i = 0; i < m_effectList.Count; i++)
        {
            m_effectList[i].gameObject.SetActive(false);
        }
    }
    public List<Transform> GetPlayerEffectList()
    {
        return m_playerEffectList;
    }
    /// <summary>
    /// The found child is hidden at registration, and each list gains one entry so that their
    /// indices stay aligned.
    /// </summary>
    private void AddEffect(Transform trans, string effectName)
    {
        Transform tranSEffect = trans.Find(effectName);

        m_effectNameList.Add(effectName);
        m_effectList.Add(tranSEffect);
        tranSEffect.gameObject.SetActive(false);
    }
}
