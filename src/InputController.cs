/*
 * Moves the player's own entity from touch input and turns taps on scene objects into game
 * actions. Update fills the entity from OceanWorldManager on first use and ignores input while the
 * entity is in certain blocking motion states. In a second set of states it also hides the
 * on-screen stick. On non-TV channels it then runs the fish-tap and entrance-tap checks.
 * ControllerActorMove places the stick's background and knob inside the TouchIcon rect and turns
 * the finger's offset from its start point into a normalized move direction. Tap checks raycast
 * from Camera.main and act on the hit object: __CheckInner accepts only show-time fish, and
 * __OnClickEntrance dispatches by layer. Init must run before Update, since the hiding branch uses
 * the RectTransforms it looks up.
 */
using UI;
using UnityEngine;
using UnityEngine.EventSystems;
using Common;
using Core;
using System.Collections.Generic;
using proxy;
using Entity;

/// <summary>
/// 摇杆操作
/// </summary>
public class InputController : MonoBehaviour{
    /// <summary>
    /// Root rect of the stick, found under the child name TouchIcon. Showing or hiding it shows or
    /// hides the whole stick, and the local positions of the background and knob are computed in
    /// its space.
    /// </summary>
    private RectTransform m_controllerUIRoot;
    /// <summary>
    /// Stick background, placed where a drag starts or where another finger takes the drag over.
    /// </summary>
    private RectTransform m_bg;
    /// <summary>
    /// Stick knob, which follows the finger on every Moved or Stationary frame.
    /// </summary>
    private RectTransform m_fg;

    /// <summary>
    /// Set by SetMyselfEn, or filled lazily in Update from OceanWorldManager when it is still null.
    /// </summary>
    private MyselfEntity m_roleEntity = null;
    private const float VectorDot = 0.7f;//摇杆方向点乘最小阈值
    private const float RadiusMax = 214f;

    /// <summary>
    /// Screen-space point where the current drag began; the move direction is measured from here.
    /// </summary>
    private Vector2 m_startPoint;
    /// <summary>
    /// Rebuilt from Camera.main on each __CheckInner call that gets past its state and camera
    /// checks.
    /// </summary>
    private Ray m_onclickShowtimeFishRay;
    /// <summary>
    /// Cached in Init; __InputMobile reads it to decide whether the guide's stick mode applies.
    /// </summary>
    private GuideContentProxy m_guideContentProxy;
    /// <summary>
    /// When false, Update returns at once, so no input is handled at all.
    /// </summary>
    private bool m_isValidity = true;//Tv控制器输入开关
    /// <summary>
    /// Cleared whenever a key press or a new touch starts manual control.
    /// </summary>
    private bool m_isAutoMoveToPlayer = false;//是否自动到陆地入口

    private Transform m_targetPlayer = null;
    /// <summary>
    /// Dead-zone threshold in screen pixels. It is set once in Awake from Screen.width.
    /// </summary>
    float MoveMin;

    /// <summary>
    /// Start records for tap detection, keyed by fingerId. An entry is added on Began and removed
    /// on Ended.
    /// </summary>
    private Dictionary<int, TouchInfo> tDic = new Dictionary<int, TouchInfo>();

    /// <summary>
    /// The finger that currently owns the stick; it is -1 until the first Began. When the last
    /// touch comes from a different finger, the stick re-anchors to it.
    /// </summary>
    int fingerId = -1;


    public InputController()
    {
    }
    
    /// <summary>
    /// UIRoot Find ControllerSp
    /// </summary>
    /// <param name="tran"></param>
    public void Init(Transform tran)
    {
        // Resets the input switch, so calling Init again re-enables input after
        // SetValidity(false).
        m_isValidity = true;
        // The children TouchIcon, Image_Start and Image_Touch must exist under tran, because
        // GetComponent is chained straight onto each Find result.
        m_controllerUIRoot = tran.Find("TouchIcon").GetComponent<RectTransform>();
        m_bg = m_controllerUIRoot.transform.Find("Image_Start").GetComponent<RectTransform>();
        m_fg = m_controllerUIRoot.transform.Find("Image_Touch").GetComponent<RectTransform>();
        m_guideContentProxy = Core.TSingleton<ProxyManager>.GetInstance().GetProxyByType<GuideContentProxy>();
    }

    /// <summary>
    /// 切换浏览TVUI开关
    /// </summary>
    /// <param name="isOn"></param>
    public void SetValidity(bool isOn)
    {
        // Takes effect on the next Update. Switching off neither stops the entity nor hides the
        // stick.
        m_isValidity = isOn;
    }

    public void SetMyselfEn(MyselfEntity en)
    {
        // If this is never called, Update fills the field from OceanWorldManager.
        m_roleEntity = en;
    }

    void Awake()
    {
        // Integer division: a 1920-pixel-wide screen gives 96, and 1080 gives 54. The value is
        // fixed in Awake, so later resolution changes are not picked up.
        MoveMin = Screen.width / 20;
    }

    /// <summary>
    /// Runs once per frame; the order of the checks below decides what input is handled.
    /// </summary>
    public void Update()
    {
        if (!m_isValidity)
        {
            return;
        }

        if (m_roleEntity == null)
        {
            // Returns even when the fetch succeeds, so input handling starts on the following
            // frame. A null result is simply retried every frame.
            m_roleEntity = OceanWorldManager.GetInstance().MyselfEntity;
            return;
        }

        // In these states input is skipped, but the stick keeps whatever visibility it had.
        if (m_roleEntity.CurrentMotionState == AnimatorParameter.Accompany ||
            m_roleEntity.CurrentMotionState == AnimatorParameter.TransitionForTransform ||
            m_roleEntity.CurrentMotionState == AnimatorParameter.TransitionForDrive ||
            m_roleEntity.CurrentMotionState == AnimatorParameter.HuntingAuto ||
            m_roleEntity.CurrentMotionState == AnimatorParameter.HuntingRelease ||
            m_roleEntity.CurrentMotionState == AnimatorParameter.Fly ||
            m_roleEntity.CurrentMotionState == AnimatorParameter.TransitionForLearn)
        {
            return;
        }

        // In these states input is skipped and the stick is also hidden.
        if (m_roleEntity.CurrentMotionState == AnimatorParameter.CrashAriWall ||
            m_roleEntity.CurrentMotionState == AnimatorParameter.Learning ||
            m_roleEntity.CurrentMotionState == AnimatorParameter.TransitionForCancelDrive ||
            m_roleEntity.CurrentMotionState == AnimatorParameter.TransitionForCancelTransform ||
            m_roleEntity.CurrentMotionState == AnimatorParameter.StateGuideIdle)
        {
            if (this.m_controllerUIRoot.gameObject.activeSelf)
            {
                this.m_controllerUIRoot.gameObject.SetActive(false);
            }
            return;
        }

        //非TV版
        if (ChannelConst.channelType != ChannelDefine.TV &&
            ChannelConst.channelType != ChannelDefine.TV_HUAWEI &&
            ChannelConst.channelType != ChannelDefine.TV_XIAOMI &&
            ChannelConst.channelType != ChannelDefine.TV_KUKAI &&
            ChannelConst.channelType != ChannelDefine.TV_LEINIAO &&
            ChannelConst.channelType != ChannelDefine.TV_HISENSE &&
            ChannelConst.channelType != ChannelDefine.TV_OPPO &&
            ChannelConst.channelType != ChannelDefine.TV_KONKA &&
            ChannelConst.channelType != ChannelDefine.TV_JMGO &&
            ChannelConst.channelType != ChannelDefine.TV_DANGBEI &&
            ChannelConst.channelType != ChannelDefine.TV_WANGSU &&
            ChannelConst.channelType != ChannelDefine.TV_HUANWANG &&
            ChannelConst.channelType != ChannelDefine.TV_LESHI &&
            ChannelConst.channelType != ChannelDefine.TV_CHUANGWEI &&
            ChannelConst.channelType != ChannelDefine.TV_MIFENG &&
            ChannelConst.channelType != ChannelDefine.TV_XIAPU &&
            ChannelConst.channelType != ChannelDefine.TV_CHANGHONG)
        {
            // The fish check acts on every non-UI touch each frame, whatever its phase. The
            // entrance check acts only on the Ended phase of a short tap.
            __CheckOnclickFish4Mobile();
            __CheckOnClickEntrance4Mobile();
        }
    }

    
    /// <summary>
    /// 键盘操作
    /// </summary>
    void __InputPc()
    {
        // 按键输入
        bool isAnyKeyDown = Input.GetKeyDown(KeyCode.W)
                            || Input.GetKeyDown(KeyCode.A)
                            || Input.GetKeyDown(KeyCode.D)
                            || Input.GetKeyDown(KeyCode.S);

        // GetKeyDown is true only in the frame of the press, so the euler reset and clearing of
        // auto move happen once per press.
        if (isAnyKeyDown)
        {
            m_isAutoMoveToPlayer = false;
            // This resets the entity from OceanWorldManager rather than m_roleEntity; the two
            // match when Update's lazy fetch filled the field.
            var entity = OceanWorldManager.GetInstance().MyselfEntity;
            entity.ResetEntityEuler();
        }


        bool w = Input.GetKey(KeyCode.W);
        bool a = Input.GetKey(KeyCode.A);
        bool d = Input.GetKey(KeyCode.D);
        bool s = Input.GetKey(KeyCode.S);
        bool space = Input.GetKey(KeyCode.Space);
        if (w || a || d || s || space)
        {
            // Each held key makes its own Move call in the fixed order W, S, A, D, instead of one
            // combined vector. With W and D held, the entity gets forward and then right in the
            // same frame.
            if (w)
            {
                Vector3 forward = Vector3.forward;
                m_roleEntity.Move(forward);
            }

            if (s)
            {
                Vector3 back = Vector3.back;
                m_roleEntity.Move(back);
            }

            if (a)
            {
                Vector3 left = Vector3.left;
                m_roleEntity.Move(left);
            }

            if (d)
            {
                Vector3 right = Vector3.right;
                m_roleEntity.Move(right);
            }

            // Space sends a zero direction. If IsSaveFinishGuideFlow is true for
            // GUIDE_MOVE_FORWARD and OceanPanel is on top, it also reports that guide step as
            // finished.
            if (space)
            {
                Vector3 idle = Vector3.zero;
                m_roleEntity.Move(idle);
                if (Core.TSingleton<ProxyManager>.GetInstance()
                    .GetProxyByType<GuideContentProxy>()
                    .IsSaveFinishGuideFlow(GuideEventType.GUIDE_MOVE_FORWARD))
                {
                    if (TSingletonM<UIManager>.GetInstance().CurTopPanel == PanelType.OceanPanel)
                    {
                        Core.EventDispatcher.TriggerEvent("GuideContentProxy.MsgFinishGuideStep",
                            GuideEventType.GUIDE_MOVE_FORWARD);
                    }
                }
            }

            // While IsSaveFinishGuideFlow is still true for the forward step, A or D returns
            // early. The rotate step can therefore be reported only after that check turns false,
            // and the key-up check below is skipped for that frame.
            if (a || d)
            {
                if (Core.TSingleton<ProxyManager>.GetInstance()
                        .GetProxyByType<GuideContentProxy>()
                        .IsSaveFinishGuideFlow(GuideEventType.GUIDE_MOVE_FORWARD)
                   )
                {
                    return;
                }

                if (Core.TSingleton<ProxyManager>.GetInstance()
                    .GetProxyByType<GuideContentProxy>()
                    .IsSaveFinishGuideFlow(GuideEventType.GUIDE_MOVE_ROTATE))
                {
                    if (TSingletonM<UIManager>.GetInstance().CurTopPanel == PanelType.OceanPanel)
                    {
                        Core.EventDispatcher.TriggerEvent("GuideContentProxy.MsgFinishGuideStep",
                            GuideEventType.GUIDE_MOVE_ROTATE);
                    }
                }
            }
        }

        // Releasing any one key stops movement even if other keys are still held; the held keys
        // call Move again on the next frame.
        bool wUp = Input.GetKeyUp(KeyCode.W);
        bool aUp = Input.GetKeyUp(KeyCode.A);
        bool dUp = Input.GetKeyUp(KeyCode.D);
        bool sUp = Input.GetKeyUp(KeyCode.S);
        bool spaceUp = Input.GetKeyUp(KeyCode.Space);

        //停止移动
        if (wUp || aUp || dUp || sUp || spaceUp)
        {
            m_roleEntity.StopMove();
        }
    }

    void __InputMobile()
    {
        // With no touches, the entity stops and the stick hides on every such frame. Execution
        // continues, and ControllerActorMove then returns on zero touches.
        if (Input.touches.Length == 0)
        {
            m_roleEntity.StopMove();
            //鼠标松开的时候停止摇杆移动
            if (m_controllerUIRoot.gameObject.activeSelf)
            {
                m_controllerUIRoot.gameObject.SetActive(false);
            }
        }

        // Guide mode applies while both the whole guide and its rotate step are unfinished. The
        // stick is driven even over UI, and ending the last touch on OceanPanel reports the
        // forward step if it is pending, otherwise the rotate step.
        bool condition =
            !m_guideContentProxy.IsFinishGuide() && !m_guideContentProxy.IsFinishGuideFlow(GuideEventType.GUIDE_MOVE_ROTATE);
        if (condition)
        {
            ControllerActorMove();
            if (Input.touches.Length > 0)
            {
                Touch touch = Input.touches[Input.touches.Length - 1];
                if (touch.phase == TouchPhase.Ended)
                {
                    if (TSingletonM<UIManager>.GetInstance().CurTopPanel == PanelType.OceanPanel)
                    {
                        if (
                            m_guideContentProxy.IsSaveFinishGuideFlow(
                                GuideEventType.GUIDE_MOVE_FORWARD)
                        )
                        {
                            Core.EventDispatcher.TriggerEvent("GuideContentProxy.MsgFinishGuideStep",
                                GuideEventType.GUIDE_MOVE_FORWARD);
                        }
                        else if (
                            m_guideContentProxy.IsSaveFinishGuideFlow(
                                GuideEventType.GUIDE_MOVE_ROTATE))
                        {
                            Core.EventDispatcher.TriggerEvent("GuideContentProxy.MsgFinishGuideStep",
                                GuideEventType.GUIDE_MOVE_ROTATE);
                        }
                    }
                }
            }
        }
        else
        {
            // Outside guide mode, any touch over UI while swimming stops the entity and skips the
            // stick for this frame.
            for (int i = 0; i < Input.touches.Length; i++)
            {
                bool isMove = EventSystem.current.IsPointerOverGameObject(Input.touches[i].fingerId);
                if (isMove && m_roleEntity.CurrentMotionState == AnimatorParameter.SWIMMING)
                {
                    m_roleEntity.StopMove();
                    //触摸到UI时停止移动
                    return;
                }
            }

            // The UI check looks at touches[0], while ControllerActorMove acts on the last touch
            // in the array.
            if (Input.touches.Length > 0 &&
                !EventSystem.current.IsPointerOverGameObject(Input.touches[0].fingerId))
            {
                ControllerActorMove();
            }
        }
    }

    /// <summary>
    /// 检测点击秀场鱼
    /// </summary>
    void __CheckOnclickFish4Pc()
    {
        // Mouse clicks on fish count only in FLOAT, SWIMMING or OceanRelax.
        if (m_roleEntity.CurrentMotionState != AnimatorParameter.FLOAT &&
            m_roleEntity.CurrentMotionState != AnimatorParameter.SWIMMING &&
            m_roleEntity.CurrentMotionState != AnimatorParameter.OceanRelax)
            return;
        if (Input.GetMouseButtonDown(0))
        {
            // Clicks landing on UI are ignored; any other click position is passed to
            // __CheckInner.
            if (EventSystem.current.IsPointerOverGameObject())
            {
                return;
            }

            __CheckInner(Input.mousePosition);
        }
    }

    /// <summary>
    /// 检测点击秀场鱼
    /// </summary>
    void __CheckOnclickFish4Mobile()
    {
        // The same three states gate fish taps here, and __CheckInner narrows them further to
        // FLOAT and OceanRelax.
        if (m_roleEntity.CurrentMotionState != AnimatorParameter.FLOAT &&
            m_roleEntity.CurrentMotionState != AnimatorParameter.SWIMMING &&
            m_roleEntity.CurrentMotionState != AnimatorParameter.OceanRelax)
        {
            return;
        }

        if (Input.touchCount <= 0)
        {
            return;
        }

        // Touches are tested in index order; the loop stops at the first one that hits a show-time
        // fish.
        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch touch = Input.GetTouch(i);
            if (EventSystem.current.IsPointerOverGameObject(touch.fingerId))
            {
                continue;
            }

            if (__CheckInner(touch.position))
            {
                // 移动端点击事件已被处理,直接跳出
                break;
            }
        }
    }

    /// <summary>
    /// 摇杆控制角色移动
    /// </summary>
    private void ControllerActorMove()
    {
        if (Input.touches.Length <= 0)
        {
            return;
        }

        //检测突然触摸多个区域以最后一个为准 没有人指头推摇杆的时候取第一个
        Touch touch = Input.touches[Input.touches.Length - 1];

        // A new touch records its finger and start point, then puts both the background and the
        // knob at its local point in m_controllerUIRoot, converted through the UI canvas camera.
        if (touch.phase == TouchPhase.Began)  //手指触击屏幕
        {
            m_isAutoMoveToPlayer = false;

            fingerId = touch.fingerId;
            OceanWorldManager.GetInstance().MyselfEntity.ResetEntityEuler();
            m_startPoint = touch.position;
            this.m_controllerUIRoot.gameObject.SetActive(true);
            Vector2 localPos;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(m_controllerUIRoot, m_startPoint,
                TSingletonM<UIManager>.GetInstance().Canvas.worldCamera, out localPos);

            m_bg.anchoredPosition = localPos;
            m_fg.anchoredPosition = localPos;
            m_roleEntity.ResetEntityEuler();
        }
        else if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
        {
            // Reshows the stick for frames where Update or __InputMobile hid it while the touch
            // carried on.
            if (!this.m_controllerUIRoot.gameObject.activeSelf)
            {
                this.m_controllerUIRoot.gameObject.SetActive(true);
            }

            Vector2 localPos;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(m_controllerUIRoot, touch.position,
                TSingletonM<UIManager>.GetInstance().Canvas.worldCamera, out localPos);

            // When the last touch comes from a different finger than the one that started the
            // drag, the stick re-anchors at that finger's current position. It then starts from a
            // zero offset instead of jumping.
            if (touch.fingerId != fingerId)
            {
                //承接上个手指移动的位置
                m_bg.anchoredPosition = localPos;
                m_startPoint = touch.position; //接上个手指摇杆移动的位置
                fingerId = touch.fingerId;
            }

            m_fg.anchoredPosition = localPos;

            // An axis counts only if its offset is at least MoveMin, and screen y maps to world z.
            // With MoveMin 96, an offset of (150, 40) keeps only x, so Move gets (1, 0, 0). An
            // offset of (50, 40) gives the zero vector, and its normalized form is also zero.
            Vector2 move = touch.position - m_startPoint;
            Vector3 finalMove = Vector3.zero;
            if (Mathf.Abs(move.x) >= MoveMin)
            {
                finalMove.x = move.x;
            }

            if (Mathf.Abs(move.y) >= MoveMin)
            {
                finalMove.z = move.y;
            }
            m_roleEntity.Move(finalMove.normalized);
        }
        else if (touch.phase == TouchPhase.Canceled)
        {
            //如果同时点击了多个UI界面
            if (Input.touches.Length > 1)
            {
                // With other fingers still down, the stick re-anchors at this touch's position and
                // stays visible. With only this touch, the stick hides and movement stops.
                m_startPoint = touch.position;
                this.m_controllerUIRoot.gameObject.SetActive(true);
                Vector2 localPos;
                RectTransformUtility.ScreenPointToLocalPointInRectangle(m_controllerUIRoot, m_startPoint,
                    TSingletonM<UIManager>.GetInstance().Canvas.worldCamera, out localPos);

                m_bg.anchoredPosition = localPos;
                m_fg.anchoredPosition = localPos;
            }
            else
            {
                this.m_controllerUIRoot.gameObject.SetActive(false);
                m_roleEntity.StopMove();
            }
        }
        else if (touch.phase == TouchPhase.Ended)
        {
            // Handles Ended the same way as Canceled: re-anchor while other fingers remain,
            // otherwise hide and stop.
            if (Input.touches.Length > 1)
            {
                m_startPoint = touch.position;
                this.m_controllerUIRoot.gameObject.SetActive(true);
                Vector2 localPos;
                RectTransformUtility.ScreenPointToLocalPointInRectangle(m_controllerUIRoot, m_startPoint,
                    TSingletonM<UIManager>.GetInstance().Canvas.worldCamera, out localPos);
                m_bg.anchoredPosition = localPos;
                m_fg.anchoredPosition = localPos;
            }
            else
            {
                this.m_controllerUIRoot.gameObject.SetActive(false);
                m_roleEntity.StopMove();
            }
        }
    }

    /// <summary>
    /// Raycasts from Camera.main through a screen point. Returns true only when the hit collider's
    /// parent has a FishEntityBehaviour whose entity UUID is among CreatureEntityManager's
    /// show-time values. Returns false outside FLOAT and OceanRelax, without a main camera, or for
    /// any other hit.
    /// </summary>
    bool __CheckInner(Vector3 pos)
    {
        if (m_roleEntity.CurrentMotionState == AnimatorParameter.FLOAT ||
            m_roleEntity.CurrentMotionState == AnimatorParameter.OceanRelax)
        {
            if (Camera.main == null)
            {
                return false;
            }

            m_onclickShowtimeFishRay = Camera.main.ScreenPointToRay(pos);
            // The ray length is the configured Scope truncated to int, plus 100; a Scope of 50.7
            // gives 150.
            int fishDistance = (int) m_roleEntity.ConfigBean.Scope + 100;
            int fishLayer = Utils.GetLayerByName(LayerEnum.Fish);
            RaycastHit rayHit;
            if (Physics.Raycast(m_onclickShowtimeFishRay, out rayHit, fishDistance, ~fishLayer))
            {
                if (rayHit.collider.gameObject != null)
                {
                    GameObject rayGo = rayHit.collider.gameObject;
                    // Topic-entrance hits are rejected here; __OnClickEntrance handles that layer.
                    if (rayGo.gameObject.layer == Utils.GetLayerByName(LayerEnum.OceanTopic))
                    {
                        return false;
                    }

                    // The behaviour is looked up on the collider object's direct parent, so the
                    // collider must sit one level below the fish object.
                    var collider = rayGo.transform.parent;
                    if (collider == null)
                    {
                        return false;
                    }

                    FishEntityBehaviour behaviour = collider.GetComponent<FishEntityBehaviour>();
                    if (behaviour != null)
                    {
                        var mgr = TSingleton<CreatureEntityManager>.GetInstance();
                        // ContainsValue scans the dictionary's values one by one.
                        if (!mgr.ShowTimeEntityDic.ContainsValue(behaviour.En.UUID))
                        {
                            return false;
                        }

                        if (m_roleEntity.CurrentMotionState == AnimatorParameter.Learning)
                        {
                            Core.EventDispatcher.TriggerEvent<CameraStates, EntityParent>(
                                "ChangeCameraState", CameraStates.MoveToTargetFish, behaviour.En);
                            MyselfEntity en = OceanWorldManager.GetInstance().MyselfEntity;
                            en.NeedToMove = false;
                        }

                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// 移动端检测是否点击入口 
    /// </summary>
    void __CheckOnClickEntrance4Mobile()
    {
        // Only non-fish forms can tap entrances; a null entity does not block the check.
        MyselfEntity mainRole = OceanWorldManager.GetInstance().MyselfEntity;
        if (mainRole != null && mainRole.IsFish)
        {
            return;
        }

        if (Input.touches.Length < 1)
        {
            return;
        }

        // A tap counts only if it ends within 0.5 s of real time and less than 20 pixels from
        // where it began. Ending at 0.3 s and 12 px away triggers __OnClickEntrance; ending at 0.6
        // s or 25 px away does not.
        float durTime = 0.5f;
        float minMove = 20f;
        for (int i = 0; i < Input.touches.Length; i++)
        {
            Touch touch = Input.touches[i];
            // Touches over UI are skipped in every phase, both when starting and when ending a
            // record.
            if (EventSystem.current.IsPointerOverGameObject(touch.fingerId))
            {
                continue;
            }

            // The ContainsKey guard keeps Add from throwing on a repeated finger id; an existing
            // entry keeps its older start time and position.
            if (touch.phase == TouchPhase.Began && !tDic.ContainsKey(touch.fingerId))
            {
                TouchInfo tInfo = new TouchInfo();
                tInfo.touchPos = touch.position;
                tInfo.tTime = Time.realtimeSinceStartup;
                tInfo.touch = touch;
                tDic.Add(touch.fingerId, tInfo);
            }

            if (touch.phase == TouchPhase.Ended)
            {
                if (tDic.ContainsKey(touch.fingerId))
                {
                    // Uses realtimeSinceStartup, so the measured duration ignores Time.timeScale.
                    var tt = Time.realtimeSinceStartup - tDic[touch.fingerId].tTime;
                    Vector2 localPos = touch.position - tDic[touch.fingerId].touchPos;
                    if (tt < durTime && localPos.magnitude < minMove)
                    {
                        __OnClickEntrance(touch.position);
                    }

                    tDic.Remove(touch.fingerId);
                }
                else
                {
                    // An Ended touch with no start record is only logged.
                    UnityEngine.Debug.Log("not find finger in Dic" + touch.fingerId);
                }
            }
        }
    }

    /// <summary>
    /// Start record for one finger. touch holds a copy of the Touch struct taken at Began.
    /// </summary>
    class TouchInfo
    {
        public TouchInfo()
        {
        }

        public Vector2 touchPos;
        public Touch touch;
        public float tTime;
    }

    /// <summary>
    /// Mouse counterpart of the mobile entrance check. Any left-button press not over UI raycasts
    /// at once, with no duration or distance test, and fish forms are excluded the same way.
    /// </summary>
    void __CheckOnclicEntrance4Pc()
    {
        MyselfEntity mainRole = OceanWorldManager.GetInstance().MyselfEntity;
        if (mainRole != null && mainRole.IsFish)
        {
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            if (EventSystem.current.IsPointerOverGameObject())
            {
                return;
            }
            UnityEngine.Debug.Log("当前点击不在UI上" + EventSystem.current.currentSelectedGameObject);
            __OnClickEntrance(Input.mousePosition);
        }
    }

    /// <summary>
    /// Raycasts up to 300 units against six entrance-type layers and acts on the hit object
    /// according to its layer. Depending on the layer, this raises an auto-move event or calls the
    /// item's own click method.
    /// </summary>
    private void __OnClickEntrance(Vector3 pos)
    {
        int fishLayer = Utils.GetLayerByName(LayerEnum.Fish);
        Ray ray = Camera.main.ScreenPointToRay(pos);

        // Each layer index becomes a one-bit mask. Adding the masks equals OR-ing them while the
        // layers are distinct; layers 8 and 9 give 256 + 512 = 768.
        var topicLayer = 1 << Utils.GetLayerByName(LayerEnum.OceanTopic);
        var raceLayer = 1 << Utils.GetLayerByName(LayerEnum.OceanRace);
        var garbageLayer = 1 << Utils.GetLayerByName(LayerEnum.Garbage);
        var vehicleLayer = 1 << Utils.GetLayerByName(LayerEnum.Vehicle);
        var knowledgeLayer = 1 << Utils.GetLayerByName(LayerEnum.Knowledge);
        var doorLayer = 1 << Utils.GetLayerByName(LayerEnum.MapDoor);

        RaycastHit rayHit;

        if (Physics.Raycast(ray, out rayHit, 300, topicLayer + raceLayer + garbageLayer + doorLayer + vehicleLayer + knowledgeLayer
        ))
        {
            UnityEngine.Debug.LogError("hit gameobject:" + rayHit.collider.gameObject.name + "|" + rayHit.collider.gameObject.layer);
            if (rayHit.collider.gameObject != null)
            {
                GameObject rayGo = rayHit.collider.gameObject;
                // A topic hit sends the BallTrans of the TopicEntranceItem found on the collider's
                // parent. Race and map-door hits send the hit transform itself on the same event.
                if (rayGo.layer == Utils.GetLayerByName(LayerEnum.OceanTopic))
                {
                    TopicEntranceItem topicEntrance = rayGo.transform.parent.GetComponent<TopicEntranceItem>();
                    if (topicEntrance != null)
                    {
                        Core.EventDispatcher.TriggerEvent<Transform>("PlayerAutoMove2Entrance",
                            topicEntrance.BallTrans);
                    }
                    else
                    {
                        UnityEngine.Debug.Log("获取TopicEntranceItem失败！" + rayGo.name);
                    }
                }
                else if (rayGo.layer == Utils.GetLayerByName(LayerEnum.OceanRace))
                {
                    Core.EventDispatcher.TriggerEvent<Transform>("PlayerAutoMove2Entrance",
                        rayGo.transform);
                }
                else if (rayGo.layer == Utils.GetLayerByName(LayerEnum.Garbage))
                {
                    // In console game mode, garbage and knowledge taps call ReconnectNetwork
                    // instead of the item's click.
                    if (AppConst.ConsoleGameMode)
                    {
                        Core.TSingleton<ProxyManager>.GetInstance().GetProxyByType<LoginProxy>().
                            ReconnectNetwork();
                        return;
                    }
                    GarbageItem garbageItem = rayGo.transform.GetComponent<GarbageItem>();
                    if (garbageItem != null)
                    {
                        garbageItem.ClickGarbage();
                    }
                }
                else if (rayGo.layer == Utils.GetLayerByName(LayerEnum.Knowledge))
                {
                    if (AppConst.ConsoleGameMode)
                    {
                        Core.TSingleton<ProxyManager>.GetInstance().GetProxyByType<LoginProxy>().
                            ReconnectNetwork();
                        return;
                    }
                    var kw = rayGo.transform.GetComponent<KnowledgeItem>();
                    kw.ClickKnowledge();
                }
                else if (rayGo.layer == Utils.GetLayerByName(LayerEnum.MapDoor))
                {
                    Core.EventDispatcher.TriggerEvent<Transform>("PlayerAutoMove2Entrance", rayGo.transform);
                }
                else if (rayGo.layer == Utils.GetLayerByName(LayerEnum.Vehicle))
                {
                    // Vehicles use their own auto-move event, separate from the entrance one.
                    Core.EventDispatcher.TriggerEvent<Transform>("PlayerAutoMoveToVehicle", rayGo.transform);
                }
            }
        }
    }
}
