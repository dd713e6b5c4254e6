/*
 * Builds and runs a flock of fish that moves as one entity along a path. The model prefab loads
 * asynchronously, and a root object is then placed on the path at the configured start fraction.
 * Local slots are laid out in a grid sized from the prefab's box collider, and one clone per
 * configured count takes a slot through GetNewLocalPositionInFishFlock. Eaten fish leave the
 * active list, and one shared timer brings them all back later. A small state machine moves an
 * owner between idle and local-move states, exiting the old state before entering and processing
 * the new one.
 */
#pragma warning disable 1591
using System.Collections.Generic;
using Core;
using Common.SecurityUtil.Pool;
using PathCreation;
using ResourceLoader;
using UnityEngine;

/// <summary>
/// 鱼群实体
/// </summary>
public class FishFlockEntity : FishEntity
{
    /// <summary>
    /// Distance along the path where the flock starts; it is also handed to the actor's Init.
    /// </summary>
    private float m_curDistance;
    private bool m_moveFinish;
    /// <summary>
    /// Free slots. Every slot is either here or in m_localUsedPointDic under the element that holds
    /// it.
    /// </summary>
    protected List<Vector3> m_localPointList = new List<Vector3>();
    protected Dictionary<FishElementEntity, Vector3> m_localUsedPointDic = new Dictionary<FishElementEntity, Vector3>();
    /// <summary>
    /// Active fish only. Eaten fish wait in m_beEatenFishList until the restore timer returns them.
    /// </summary>
    protected List<FishElementEntity> m_fishList = new List<FishElementEntity>();
    protected FishElementEntity m_curShowFish;
    /// <summary>
    /// Cleared while the model loads and set again at the end of the load callback; it stays false
    /// if loading fails.
    /// </summary>
    protected bool m_initFinish = true;
    protected List<FishElementEntity> m_beEatenFishList = new List<FishElementEntity>();
    /// <summary>
    /// Id of the pending restore timer, or 0 when none is pending, so that several eaten fish share
    /// one timer.
    /// </summary>
    private uint m_resetEatenFishTimer;
    /// <summary>
    /// Base delay for the restore timer; the real delay is drawn between this value and twice it.
    /// </summary>
    private uint m_delayTime = 6000u;
    protected float localMoveIdleDuration;
    protected float localMoveCurMoveSpeed = 1f;
    protected const float localMoveIdleMin = 3f;
    protected const float localMoveIdleMax = 10f;
    protected const float localMoveSpeedMin = 1f;
    protected const float localMoveSpeedMax = 3f;

    public override GameObject GetTargetShowFish(bool needChange)
    {
        // With no active fish, the base class picks the target and no change is asked of it.
        if (m_fishList.Count <= 0)
            return base.GetTargetShowFish(false);

        // A shown fish is kept between calls unless a change is requested or it has left the
        // flock list, so tips stay on the same fish.
        if (m_curShowFish == null || needChange || !m_fishList.Contains(m_curShowFish))
            m_curShowFish = m_fishList[Random.Range(0, m_fishList.Count)];

        // Refreshed on every call, even when the same fish is kept; if the child is missing it
        // stays null and is only logged.
        CenterPointTrans = m_curShowFish.Transform.Find("centerpoint");
        if (CenterPointTrans == null)
            Debug.LogError("显示tips的鱼中心点不存在->" + config.Model);

        return m_curShowFish.GameObject;
    }

    /// <summary>
    /// Returns the "centerpoint" child of the chosen fish, or null when that child is missing or no
    /// target is found.
    /// </summary>
    public GameObject GetTargetShowFishCenter(bool needChange)
    {
        GameObject target = GetTargetShowFish(needChange);
        GameObject center = target;
        if (target != null)
        {
            Transform centerTrans = target.transform.Find("centerpoint");
            center = centerTrans != null ? centerTrans.gameObject : null;
            if (center == null)
                Debug.LogError("显示tips的鱼中心点不存在->" + config.Model);
        }
        else
        {
            Debug.LogError("未找到目标鱼:" + config.Model);
        }
        return center;
    }

    public override void OnChangeAnimatorState(bool isEnable)
    {
        // Only active fish are reached; fish waiting in the eaten list keep their animator state.
        for (int i = 0; i < m_fishList.Count; i++)
            m_fishList[i].OnChangeAnimatorState(isEnable);
    }

    public override void CreateModel()
    {
        __InitFishModelAsync();
    }

    public override void OnUpdate(float deltaTime)
    {
        if (!m_initFinish)
            return;
    }

    public override void ReleaseModel()
    {
        base.ReleaseModel();
        GameObjPool.GOLoader.UnLoadGo(config.Model, config.ModelAbname);
        // Cancels a pending restore so its callback cannot run on a released flock.
        if (m_resetEatenFishTimer != 0u)
            TimerHeap.DelTimer(m_resetEatenFishTimer);
    }

    /// <summary>
    /// 为鱼群中的鱼分配一个新的局部位置
    /// </summary>
    public Vector3 GetNewLocalPositionInFishFlock(FishElementEntity en)
    {
        // With no free slot the origin is returned and nothing is recorded, so several fish may
        // share the origin.
        if (m_localPointList.Count <= 0)
            return Vector3.zero;

        // A new slot is taken before the old one is handed back, so an element never gets the slot
        // it is leaving. For example, with free slots {A} and an element on B, it gets A and B
        // becomes free.
        int index = Random.Range(0, m_localPointList.Count);
        Vector3 newPoint = m_localPointList[index];
        m_localPointList.RemoveAt(index);

        Vector3 oldPoint;
        if (m_localUsedPointDic.TryGetValue(en, out oldPoint))
        {
            m_localUsedPointDic.Remove(en);
            m_localPointList.Add(oldPoint);
        }
        m_localUsedPointDic.Add(en, newPoint);
        return newPoint;
    }

    public bool BeEaten()
    {
        // True while any eaten fish is waiting to be restored.
        return m_beEatenFishList.Count > 0;
    }

    public bool HaveFishElement()
    {
        if (m_fishList.Count <= 0)
            return false;
        return true;
    }

    public bool IsFishElement(GameObject go)
    {
        if (m_fishList.Find(en => en.GameObject == go) != null)
            return true;
        return false;
    }

    public void AddBeEatenFish(GameObject go)
    {
        FishElementEntity fish = m_fishList.Find(en => en.GameObject == go);
        if (fish == null)
        {
            Debug.LogError("不存在这条鱼:" + go.name);
            return;
        }

        m_fishList.Remove(fish);
        m_beEatenFishList.Add(fish);

        // Only the first eaten fish of a batch starts the timer; later ones join the batch and all
        // come back together.
        if (m_resetEatenFishTimer != 0u)
            return;

        // With the base of 6000 the delay falls between 6000 and 12000.
        uint delay = (uint)Random.Range(m_delayTime, m_delayTime * 2u);
        m_resetEatenFishTimer = TimerHeap.AddTimer(delay, 0, () =>
        {
            for (int i = 0; i < m_beEatenFishList.Count; i++)
            {
                // Each restored fish is reactivated and appended to the active list; clearing the
                // id afterwards lets the next eaten fish start a new timer.
                m_beEatenFishList[i].GameObject.SetActive(true);
                m_fishList.Add(m_beEatenFishList[i]);
            }
            m_beEatenFishList.Clear();
            m_resetEatenFishTimer = 0u;
        });
    }

    private void __InitFishModelAsync()
    {
        // Keeps OnUpdate idle until the flock has been built.
        m_initFinish = false;
        AbName = config.ModelAbname;
        ModelName = config.Model + ".prefab";
        TSingleton<ResourceManagerNew>.GetInstance();
        GameObjPool.GOLoader.LoadGo(config.Model, AbName, tempPrefab =>
        {
            // On failure no root object is created and m_initFinish stays false.
            if (tempPrefab == null)
            {
                Debug.LogError("加载失败：" + ModelName);
                return;
            }

            // The root is named Model--UUID--ID.
            GameObject root = new GameObject(string.Concat(new object[] { config.Model, "--", UUID, "--", config.ID }));
            Transform = root.transform;
            Transform.parent = ParentRoot;
            Transform.localPosition = Vector3.zero;
            Transform.localScale = Vector3.one;
            Transform.localRotation = Quaternion.identity;
            GameObject = root;
            GameObject.layer = LayerMask.NameToLayer("Fish");

            // StartPoint is a fraction of the path length; for example, a length of 200 and a
            // StartPoint of 0.25 give 50. Loop wraps distances past the end.
            m_curDistance = Path.length * fishSchoolConfig.StartPoint;
            Transform.position = Path.GetPointAtDistance(m_curDistance, EndOfPathInstruction.Loop);
            Transform.rotation = Path.GetRotationAtDistance(m_curDistance, EndOfPathInstruction.Loop);

            GameObject prefab = tempPrefab;
            Transform prefabTrans = prefab.GetComponent<Transform>();
            ActorFishFlock actor = GameObject.AddComponent<ActorFishFlock>();
            actor.theEntity = this;
            actor.Init(m_curDistance, Vector3.zero);
            Actor = actor;

            // The size of one fish on each axis is the prefab scale times the box size; for
            // example, an x scale of 2 and a box width of 0.5 give a width of 1. These sizes set
            // the slot spacing.
            BoxCollider box = prefab.GetComponent<BoxCollider>();
            float fishWidth = prefabTrans.localScale.x * box.size.x;
            float fishLength = prefabTrans.localScale.z * box.size.z;
            float fishHeight = prefabTrans.localScale.y * box.size.y;
            __InitLocalPoint(fishLength, fishWidth, fishHeight);

            // Ground-moving flocks get a rigidbody and a sphere collider centred on the scaled box
            // centre, whose radius is half the scaled fish height.
            if (IsGroundMove())
            {
                Rigidbody body = root.AddComponent<Rigidbody>();
                body.freezeRotation = true;
                body.angularDrag = 100f;
                body.drag = 0f;
                body.interpolation = RigidbodyInterpolation.Extrapolate;
                body.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
                SphereCollider sphere = root.AddComponent<SphereCollider>();
                sphere.center = box.center * fishSchoolConfig.Scale;
                sphere.radius = fishHeight / 2f * fishSchoolConfig.Scale;
                Rigidbody = body;
            }

            int fishLayer = Common.Utils.GetLayerByName(LayerEnum.Fish);
            // Each clone takes its slot before it is parented and placed. If Num is larger than
            // the slot count, the extra clones sit at the origin.
            for (int i = 0; i < fishSchoolConfig.Num; i++)
            {
                GameObject fishGo = Object.Instantiate<GameObject>(prefab);
                fishGo.layer = fishLayer;
                FishElementEntity element = new FishElementEntity();
                Vector3 localPos = GetNewLocalPositionInFishFlock(element);
                fishGo.transform.SetParent(root.transform);
                fishGo.transform.localScale = prefab.transform.localScale * fishSchoolConfig.Scale;
                fishGo.transform.localPosition = localPos;
                fishGo.transform.localRotation = Quaternion.identity;
                element.Init(fishGo.transform, this);
                m_fishList.Add(element);
            }
            root.layer = fishLayer;

            // Listeners are notified once all elements exist, just before the flags are set.
            if (CreateFinishCallback != null)
                CreateFinishCallback.Invoke(UUID, this);

            m_moveFinish = true;
            m_initFinish = true;
        });
    }

    /// <summary>
    /// 初始化鱼群中每条鱼可用的局部位置
    /// </summary>
    private void __InitLocalPoint(float fishLenght, float fishWidth, float fishHeight)
    {
        // Without a school config no slots are made, so every fish gets the origin.
        if (fishSchoolConfig == null)
            return;

        // A 1×1×1 school has a single slot at the origin.
        if (fishSchoolConfig.LengthRange == 1 && fishSchoolConfig.HeightRange == 1 && fishSchoolConfig.WidthRange == 1)
        {
            m_localPointList.Add(Vector3.zero);
            return;
        }

        // Centres each axis on zero. A range of 3 gives min -1 and max 2, so the indices are -1, 0
        // and 1; a range of 4 gives indices -2 to 1.
        int remainder = fishSchoolConfig.LengthRange % 2;
        int lengthMin = -fishSchoolConfig.LengthRange / 2;
        int lengthMax = fishSchoolConfig.LengthRange / 2 + remainder;
        lengthMax = Mathf.Clamp(lengthMax, 1, fishSchoolConfig.LengthRange);

        remainder = fishSchoolConfig.WidthRange % 2;
        int widthMin = -fishSchoolConfig.WidthRange / 2;
        int widthMax = fishSchoolConfig.WidthRange / 2 + remainder;
        widthMax = Mathf.Clamp(widthMax, 1, fishSchoolConfig.WidthRange);

        remainder = fishSchoolConfig.HeightRange % 2;
        int heightMin = -fishSchoolConfig.HeightRange / 2;
        int heightMax = fishSchoolConfig.HeightRange / 2 + remainder;
        heightMax = Mathf.Clamp(heightMax, 1, fishSchoolConfig.HeightRange);

        for (int i = lengthMin; i < lengthMax; i++)
        {
            for (int j = widthMin; j < widthMax; j++)
            {
                for (int k = heightMin; k < heightMax; k++)
                {
                    // x follows width, y follows height and z follows length, one fish size apart;
                    // for example, LengthRange 3 with fishLength 2 puts z at -2, 0 and 2.
                    m_localPointList.Add(new Vector3(j * fishWidth, k * fishHeight, i * fishLenght));
                }
            }
        }
    }
}

namespace Entity
{
    /// <summary>
    /// Holds one shared state object per state name; each owner's current state is looked up by
    /// that name.
    /// </summary>
    public class FishFSMMotion
    {
        /// <summary>
        /// 动作状态机合集
        /// </summary>
        protected Dictionary<string, IEntityState> theFSM;

        /// <summary>
        /// 构造
        /// </summary>
        public FishFSMMotion()
        {
            //初始化状态机
            theFSM = new Dictionary<string, IEntityState>
            {
                {FishMotionStateSet.IDLE, new FishIdle()},
                {FishMotionStateSet.LOCALMOVE, new FishLocalMove()},
            };
        }

        /// <summary>
        /// 改变状态
        /// </summary>
        /// <param name="theOwner"></param>
        /// <param name="newState"></param>
        /// <param name="args"></param>
        public void ChangeStatus(EntityParent theOwner, string newState, params object[] args)
        {
            // An unknown state name is logged and ignored. The owner's CurrentMotionState is not
            // assigned in this method.
            if (!theFSM.ContainsKey(newState))
            {
                LoggerHelper.Error("不存在当前状态：" + newState, true);
                return;
            }

            //如果状态没有改变不作任何操作
            if (theOwner.CurrentMotionState == newState) return;

            //先从当前状态退出
            if (theFSM.ContainsKey(theOwner.CurrentMotionState))
                theFSM[theOwner.CurrentMotionState].Exit(theOwner, args);

            //进入新状态
            theFSM[newState].Enter(theOwner, args);

            //更新新状态
            theFSM[newState].Process(theOwner, args);
        }
    }
}
#pragma warning restore 1591
