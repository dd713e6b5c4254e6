/*
 * Swaps a porcupinefish between a small model playing "Float" and a big model playing "Swimming",
 * based on the local player's distance. The check runs every eleventh frame, during OceanGame
 * only. Within 10 units, or while flagged as looked at, the big model shows; at 15 units or more,
 * the small model returns. The look flag comes from two dispatcher events, subscribed in Awake and
 * removed in OnDestroy.
 */
using UnityEngine;

public class Porcupinefish: MonoBehaviour {
    public GameObject m_bigState;
    public GameObject  m_smallState;
    private Animation m_animation;
    private string m_lastPlayAnimationKey;

    /// <summary>
    /// Big at 10 units or closer, small at 15 or farther; between the two, whichever model is
    /// showing stays.
    /// </summary>
    private const float ChangeToBigDistance = 10;
    private const float ChangeToSmallDistance = 15;

    public const string FloatAnimName = "Float";
    public const string SwimmingAnimName = "Swimming";
    
    //标记一下河豚是否被看到
    private bool isBeLook;

    // Use this for initialization
    void Awake () {
        Core.EventDispatcher.AddEventListener<Entity.EntityParent>("PlayerEnterLookFish", SetLookValue);
        Core.EventDispatcher.AddEventListener<Entity.EntityParent>("PlayerExitLookFish", ResetLookValue);
    }

    /// <summary>
    /// 设置被看到后，玩家一出现在范围内就切换状态
    /// </summary>
    private void SetLookValue(Entity.EntityParent entity)
    {
        if (entity is FishFlockEntity)
        {
            FishFlockEntity fish = (FishFlockEntity) entity;
            // The flag is set only when the FishFlockEntity's target is this exact GameObject. Any
            // other entity clears it.
            isBeLook = fish.GetTargetShowFish(false) == gameObject;
        }
        else
        {
            isBeLook = false;
        }
    }

    /// <summary>
    /// 恢复默认
    /// </summary>
    /// <param name="entity"></param>
    private void ResetLookValue(Entity.EntityParent entity)
    {
        isBeLook = false;
    }
    

    // Use this for initialization
    void Start()
    {
        m_animation = transform.GetComponentInChildren<Animation>();
        m_bigState.SetActive(false);
        m_smallState.SetActive(true);
        m_lastPlayAnimationKey = FloatAnimName;
    }

    // Update is called once per frame
    void Update () {
        // Runs only on frames whose count is a multiple of 11, and only in OceanGame with a local
        // player present.
        if (Time.frameCount%11!=0)
            return;
        if (Main.GetInstance().CurGameState!= GameState.OceanGame)
            return;
        MyselfEntity myself = OceanWorldManager.GetInstance().MyselfEntity;
        if (null == myself)
        {
            return;
        }
        Vector3 targetPos = myself.Transform.position;
        float value = Vector3.Magnitude(targetPos - transform.position);
        // Example: at 12 units with the small model showing, neither branch runs, so the fish
        // stays small until the player comes within 10 units.
        if ((!m_bigState.activeInHierarchy && value <= ChangeToBigDistance) ||
            (isBeLook))
        {
            m_bigState.SetActive(true);
            m_smallState.SetActive(false);
            m_animation.clip = m_animation.GetClip("Swimming");
            m_animation.Play("Swimming");
        }
        else if (!m_smallState.activeInHierarchy && value >= ChangeToSmallDistance)
        {
            m_bigState.SetActive(false);
            m_smallState.SetActive(true);
            m_animation.clip = m_animation.GetClip("Float");
            m_animation.Play("Float");
        }
    }

    void OnDestroy()
    {
        Core.EventDispatcher.RemoveEventListener<Entity.EntityParent>("PlayerEnterLookFish", SetLookValue);
        Core.EventDispatcher.RemoveEventListener<Entity.EntityParent>("PlayerExitLookFish", ResetLookValue);
    }
}
