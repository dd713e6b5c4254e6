/*
 * Drives one creature-in-a-bubble animation for a handbook panel. Init moves the creature model
 * under this object, centres it on its "centerpoint" child and sets the start position, rotation
 * and shrink targets. It then loads the bubble prefab asynchronously and calls back once the
 * bubble exists, after which a StartMove overload can run. One overload tweens this object to an
 * end point while shrinking model and bubble, and Update keeps the bubble pinned over the model's
 * centre on the UI canvas. The other overload flies a detached effect along a trajectory instead.
 * Both reach BubbleBoom, which spawns a burst, hides model and bubble and fires any stored
 * callback.
 */
using UnityEngine;
using DG.Tweening;
using Core;
using System;
using UI;
using ResourceLoader;
using Common;
using System.Collections.Generic;

public class Food4PlantBubbleMoveComp : MonoBehaviour
{
    /// <summary>
    /// Set by the tween overload of StartMove and used by UpdataBubble as the bubble's world z.
    /// </summary>
    private int m_bIndex;
    private Vector3 m_moveDir = Vector3.zero;
    private Transform m_centerTrans; //fish重心点
    private GameObject m_fishObj;
    private Vector3 m_dirList; //移动方向
    private float m_totaltime; //物体移动时间
    private GameObject m_bubbleObj; //气泡容器
    private HandbookPanelBase m_panel;
    private int m_creatureId;
    private bool m_startMove; //是否开始移动
    /// <summary>
    /// Filled only for plankton in InitModel; the tween overload of StartMove scales each of these
    /// instead of the model root.
    /// </summary>
    private ParticleSystem[] particals;
    /// <summary>
    /// Set only by the tween overload of StartMove; BubbleBoom calls it when it is not null.
    /// </summary>
    private Action OnBoomCallback;

    private float m_startScale = 0.2f;
    private float m_bubbleStartScale = 0.2f;
    private float m_scaleSpeed = 1.002f;
    /// <summary>
    /// Shared id given to the move and scale tweens; every instance uses the same string.
    /// </summary>
    private const string tweenId = "scaleAndMove";
    private Vector3 m_endScale = Vector3.one; //终止尺寸
    private Vector3 m_creatureOriScale = Vector3.one; //生物模型原尺寸
    /// <summary>
    /// Offsets added to the detached effect's position to get its trajectory end; StartMove only
    /// ever picks index 0 or 1.
    /// </summary>
    Vector3[] dis = new Vector3[]{new Vector3(8f,4f,0),new Vector3(0f,4f,0),new Vector3(-8f,4f,0) };
    /// <summary>
    /// Every burst effect spawned by SetBubbleBoom, kept so Release can destroy them.
    /// </summary>
    List<GameObject> m_uiBubblEffList = new List<GameObject>();

    void Update()
    {
        // Stays false until the tween overload of StartMove runs and is cleared again by
        // BubbleBoom.
        if (m_startMove)
        {
            UpdataBubble();
        }
    }

    public void Init(int creatureId, GameObject fishModelObj, Vector3 startPos, HandbookPanelBase panel,Action initCb)
    {
        m_panel = panel;
        m_creatureId = creatureId;
        // The model must have a direct child named "centerpoint"; Find returns null otherwise and
        // reading its position below throws.
        m_centerTrans = fishModelObj.transform.Find("centerpoint");
        m_fishObj = fishModelObj;
        fishModelObj.transform.SetParent(this.transform);
        fishModelObj.transform.localPosition = Vector3.zero;
        // The centre's local offset is rotated into world space, and TransformDirection ignores
        // scale. Subtracting it puts the centre point near this object's origin, e.g. an offset
        // (0,1,0) with no rotation shifts the model down by 1.
        Vector3 delta = fishModelObj.transform.TransformDirection(m_centerTrans.localPosition);
        fishModelObj.transform.position = fishModelObj.transform.position - delta;
        // InitModel finishes at once, but InitBubble only completes when the asynchronous load
        // returns, so initCb marks when StartMove may be called.
        InitModel(startPos);
        InitBubble(startPos, initCb);
    }

	private void InitModel(Vector3 startPos)
	{
		//设置初始位置
		this.transform.position = m_panel.UI2ModelCameraWorldPos(startPos);
		
		if(m_panel.IsPlankton(m_creatureId))
        {
            // Plankton needs at least two particle systems in the model, because each one is
            // resized from the one at index 1.
            particals = m_fishObj.GetComponentsInChildren<ParticleSystem>();
            foreach (var item in particals)
            {
                Transform t = item.gameObject.transform;
                t.localScale = particals[1].transform.localScale * 0.8f;
                // These are overwritten on each pass, so the values kept come from the last system
                // visited, and the end scale is 20% of that.
                m_creatureOriScale = t.transform.localScale;
                m_endScale = m_creatureOriScale * 0.2f;
            }

        }
        else {
            // Non-plankton models shrink to 10% of their current scale; the multiply by 1 below
            // leaves the scale unchanged.
            m_endScale = m_fishObj.transform.localScale * 0.1f;
            m_fishObj.transform.localScale = m_fishObj.transform.localScale * 1f;
            m_creatureOriScale = m_fishObj.transform.localScale;

        }
        //  设置朝向
        Vector3 angle = m_panel.GetAngle(m_creatureId);
		// The panel's Euler angles for this creature id rotate the whole object, and the model and
		// bubble inherit this as children.
		this.transform.rotation = Quaternion.Euler(angle);
	}
    #region ---------------气泡
    /// <summary>
    /// 设置气泡属性
    /// </summary>
    private void InitBubble(Vector3 startPos,Action cb)
    {
        //加载气泡
        var assetName = Utils.GetAssetName("ui_bubble_bai", AssetSuffixEnum.prefab);
        ResourceManagerNew m_resLoader = TSingleton<ResourceManagerNew>.GetInstance();
        // The callback acts only on a non-null prefab, so a failed load leaves m_bubbleObj null
        // and cb is never called.
        m_resLoader.LoadAssetAsync<GameObject>(assetName, "maps_tropic01_effect_ui_bubble_bai", (tempPrefab) =>
        {
            if (tempPrefab != null)
            {
                m_bubbleObj = UnityEngine.Object.Instantiate(tempPrefab);
                m_bubbleObj.transform.SetParent(this.transform);
                m_bubbleObj.transform.localScale *= 0.75f;
                // The bubble goes to the raw startPos, not the converted position used for this
                // object; UpdataBubble moves it each frame once moving starts.
                m_bubbleObj.transform.position = startPos;
                cb.Invoke();
            }
        });
    }

    public void StartMove(int index, float showTime, Action cb = null)
    {
        //  uGUI坐标原点是左下角
        Vector2 uipos1 = m_panel.GetModelCameraScreePos(m_panel.transform.Find("FishDefaultPos").position);
        Vector2 uipos2 = m_panel.GetModelCameraScreePos(m_panel.transform.Find("FishTargetPos").position);

        string path = "Effects/Prefab/UI/maps_tropic01_effect_ui_toushi/maps_tropic01_effect_ui_toushiEffA";
        GameObject go = PlatformHelper.LoadEffect(path);
        // The effect prefab must contain a child named "pChuanranqiUI"; that child is what
        // travels.
        Transform t = go.transform.Find("pChuanranqiUI");
        go.transform.SetParent(m_panel.transform);
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;

        //下上
        if (uipos1.y < uipos2.y)
        {
            // Detaching with worldPositionStays false turns the child's local position into its
            // world position, so moving go afterwards does not move it.
            t.SetParent(null, false);
            go.transform.position = m_panel.transform.Find("FishDefaultPos").position;
            Rigidbody r = t.gameObject.AddComponent<Rigidbody>();
            r.useGravity = false;
            {
                TrajectoryMove uIPart = new TrajectoryMove();
                // Integer Random.Range excludes 2, so num is 0 or 1. Here uipos2.y is above
                // uipos1.y, so a 1 is always reset to 0 and the end is dis[0], (8,4,0) from the
                // start.
                int num = UnityEngine.Random.Range(0, 2);
                if (num == 0 && uipos2.y < uipos1.y)
                {
                    num = 1;
                }
                else if (num == 1 && uipos2.y > uipos1.y)
                {
                    num = 0;
                }


                Vector3 tar = dis[num] + t.position;

                uIPart.startPos = t.position;
                uIPart.endPos = tar;
                uIPart.targetTm = t;
                uIPart.height = 3;
                // The flight takes a tenth of showTime, e.g. 0.5 s for a showTime of 5.
                uIPart.time = showTime * 0.1f;
                // Completion runs cb first, then hides and destroys the effect and bursts the
                // bubble; BubbleBoom needs the bubble from InitBubble to exist.
                t.GetComponent<TrajectoryMove>().Init(uIPart, () => {
                    if(cb!=null)
                    {
                        cb.Invoke();
                    }
                    go.SetActive(false);
                    DestroyObject(go);
                    BubbleBoom();
                });

            }



        }
        //上下
        else if (uipos1.y > uipos2.y)
        {
            // In this branch the effect root moves to the target anchor before the child is
            // detached.
            go.transform.position = m_panel.transform.Find("FishTargetPos").position;
            t.SetParent(null, false);
            Rigidbody r = t.gameObject.AddComponent<Rigidbody>();
            r.useGravity = false;
            {
                TrajectoryMove uIPart = new TrajectoryMove();

                int num = UnityEngine.Random.Range(0, 2);

                // Here uipos2.y is below uipos1.y, so a 0 is always changed to 1 and the end is
                // dis[1], straight up by 4.
                if (num == 0 && uipos2.y < uipos1.y)
                {
                    num = 1;
                }
                else if (num == 1 && uipos2.y > uipos1.y)
                {
                    num = 0;
                }


                Vector3 tar = dis[num] + t.position;

                uIPart.startPos = t.position;
                uIPart.endPos = tar;
                uIPart.targetTm = t;
                uIPart.height = 3;
                uIPart.time = showTime * 0.1f;
                t.GetComponent<TrajectoryMove>().Init(uIPart, () => {
                    if(cb!=null)
                    {
                        cb.Invoke();
                    }
                    go.SetActive(false);
                    DestroyObject(go);
                    BubbleBoom();
                }) ;
            }
        }
    }


    public void StartMove(int index, float showTime, Vector3 endPos, Action cb = null)
    {
        // Turns on per-frame bubble tracking in Update.
        m_startMove = true;
        m_bIndex = index;
        OnBoomCallback = cb;
        // The whole object moves linearly to endPos over showTime and bursts on arrival.
        transform.DOMove(endPos, showTime).SetEase(Ease.Linear).SetId(tweenId).OnComplete(() =>
        {
            BubbleBoom();
        });

        if (m_panel.IsPlankton(m_creatureId))
        {
            // Plankton scale is tweened as a value from the recorded original to the end scale,
            // and the setter writes it into every particle system each step.
            DOTween.To(() => m_creatureOriScale, (scale) =>
            {
                foreach (var item in particals)
                {
                    item.transform.localScale = scale;
                }
            }, m_endScale, showTime);
        }
        else
        {
            m_fishObj.transform.DOScale(m_endScale, showTime).SetEase(Ease.Linear).SetId(tweenId);
        }

        // Requires the bubble to be loaded; it shrinks to 15% of its current scale over the same
        // time as the move.
        Vector3 bubbleEndScale = m_bubbleObj.transform.localScale * 0.15f;

        m_bubbleObj.transform.DOScale(bubbleEndScale, showTime).SetEase(Ease.Linear).SetId(tweenId);
    }

    public void BubbleBoom()
    {
        // The burst loads asynchronously, so it uses the bubble position captured now, even though
        // the bubble is hidden right after.
        SetBubbleBoom(m_bubbleObj.transform.position);
        m_fishObj.SetActive(false);
        m_bubbleObj.SetActive(false);
        // Stops Update from repositioning the hidden bubble.
        m_startMove = false;
        if(OnBoomCallback!=null)
        {
            OnBoomCallback();
        }
    }



    /// <summary>
    /// 随机生成气泡移动方向
    /// </summary>
    private void GenericDirection(int index)
    {
        var guid = System.Guid.NewGuid();
        var hash = guid.GetHashCode();
        var random = new System.Random(hash);
        // The angle comes from a 60-degree sector per index, e.g. index 1 gives 60 to 119 degrees,
        // rotated about z from the right vector.
        int first = 60 * index;
        int second = first + 60;
        var h = random.Next(first, second);
        m_moveDir = Quaternion.Euler(0, 0, h) * Vector3.right;
    }

    private void GenerateBubble()
    {
        var assetName = Utils.GetAssetName("ui_bubble_bai", AssetSuffixEnum.prefab);
        ResourceManagerNew m_resLoader = TSingleton<ResourceManagerNew>.GetInstance();
        m_resLoader.LoadAssetAsync<GameObject>(assetName, "maps_tropic01_effect_ui_bubble_bai", (tempPrefab) =>
        {
            if (tempPrefab != null)
            {
                m_bubbleObj = UnityEngine.Object.Instantiate(tempPrefab);
                m_bubbleObj.transform.SetParent(this.transform);
                // Unlike InitBubble, this sets an absolute scale of m_bubbleStartScale and sets no
                // position or completion callback.
                m_bubbleObj.transform.localScale = Vector3.one * m_bubbleStartScale;
            }
        });
    }

    private void UpdataBubble()
    {
        if (m_bubbleObj == null)
        {
            return;
        }
        // Projects the model's centre through the model camera to screen space, then onto the
        // canvas plane via the canvas camera, so the bubble sits over the creature.
        Vector2 screenPos = m_panel.GetModelCameraScreePos(m_centerTrans.transform.position);
        var canvas = TSingletonM<UIManager>.GetInstance().Canvas;
        Vector3 worldPos;
        RectTransformUtility.ScreenPointToWorldPointInRectangle(canvas.transform as RectTransform, screenPos, canvas.worldCamera, out worldPos);
        // Depth is replaced by the index given to StartMove, e.g. index 2 gives z = 2.
        worldPos.z = m_bIndex;
        m_bubbleObj.transform.position = worldPos;
    }

    private void SetBubbleBoom(Vector3 pos)
    {
        var assetName = Utils.GetAssetName("toushi", AssetSuffixEnum.prefab);
        ResourceManagerNew m_resLoader = TSingleton<ResourceManagerNew>.GetInstance();
        m_resLoader.LoadAssetAsync<GameObject>(assetName, "maps_tropic01_effect_toushi", (prefab) =>
        {
            var obj = UnityEngine.Object.Instantiate(prefab);
            obj.transform.position = pos;
            // Tracked so Release can destroy it.
            m_uiBubblEffList.Add(obj);
        });
    }

    #endregion

    /// <summary>
    /// Kills the tweens on this instance's own transforms, leaving other instances running.
    /// </summary>
    public void Release()
    {
        transform.DOKill();
        if (m_fishObj != null) m_fishObj.transform.DOKill();
        if (m_bubbleObj != null) m_bubbleObj.transform.DOKill();
        // Burst effects are unparented instances, so they are destroyed one by one; the model has
        // been a child of this object since Init and goes with it.
        foreach (var item in m_uiBubblEffList)
        {
            UnityEngine.Object.Destroy(item);
        }
        UnityEngine.Object.Destroy(m_bubbleObj);
        UnityEngine.Object.Destroy(gameObject);
    }
}







/// <summary>
/// Init has an empty body, so this component adds no behaviour.
/// </summary>
public class Food4PlantFeedMoveComp : MonoBehaviour
{
    public void Init()
    {
        
    }
}
