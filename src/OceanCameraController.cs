/*
 * Positions the ocean scene camera through a state machine. Init finds the tagged camera object,
 * registers it as the singleton and builds its collision helper. LateUpdate hands each frame to
 * m_fsmMotion unless the player's motion state is FLOAT, when only the collision distance update
 * runs. Update turns touch drags into the shared pitch and yaw deltas that states read, and a
 * release schedules the auto-rotate flag through a timer. States place the camera, then call
 * UpdateCollisionCamera, and state changes arrive through the ChangeCameraState event.
 */
using UnityEngine;
using Entity;
using Common;
using Core;
using DG.Tweening;
using System;
using proxy;

public class OceanCameraController : MonoBehaviour
{
    private Camera m_oceanMainCamera;
    //骑行
    public Vector3 DriveDistance = new Vector3(0, 2, -3);
    //Normal
    public Vector3 NormalDistance = new Vector3(0, 1, -2);
    //学习
    public Vector3 LearningDistance = new Vector3(-4, 0, 0);
    private Transform m_cameraTran;

    private EntityParent m_targetEn;
    //一般摄像机 Pivot相机围绕点 fsm 切换 相机状态 
    protected CameraFSMMotion m_fsmMotion = new CameraFSMMotion();
    /// <summary>
    /// Written by each state's Enter through CurrentMotionState; ChangeCameraState compares against
    /// it to ignore repeat requests, and Update reads it to decide whether input is taken.
    /// </summary>
    private CameraStates m_currentMotionState;
    private Vector3 m_curDistance;
    //p切换摄像机的平滑值
    private const float Smooth = 4;

    //相机的角度  

    //（临时写的）
    private float angleX = 0;
    /// <summary>
    /// Pitch limits used by UpdateYinput. Awake calls UpdateCameraAndPlayerAngle, which overwrites
    /// both in either branch, so inspector values are replaced.
    /// </summary>
    [Range(0f, 90f)] public float MouseYMin = -75f;
    [Range(0f, 90f)] public float MouseYMax = 75f;
    public float MouseXSensitivity = 3f;
    public float MouseYSensitivity = 3f;
    /// <summary>
    /// Accumulated pitch (X) and yaw (Y) in degrees from touch, TV or mouse input.
    /// WatchLearningFishForCamera reads, clamps and writes them back, and ChangeCameraState zeroes
    /// them on a real state change.
    /// </summary>
    public float DeltaAngleX { get { return m_deltaAngleX; } set { m_deltaAngleX = value; } }
    private float m_deltaAngleX = 0f;
    public float DeltaAngleY { get { return m_deltaAngleY; } set { m_deltaAngleY = value; } }
    private float m_deltaAngleY = 0f;

    //转向视角阻尼速度
    Vector3 m_velocity;
    /// <summary>
    /// _mouseX and _mouseY are the yaw and pitch for RotateWatchTarget; the Smooth copies are
    /// assigned straight from them, so no easing happens between the two.
    /// </summary>
    private float _mouseX;
    private float _mouseXSmooth;
    private float _mouseY;
    private float _mouseYSmooth;
    private float _desiredMouseY;
    //当前距离
    public float DesiredDistance = 3.0f;
    private float _previousDistance;
    public ViewCollisionComponent viewCollisionComponent
    {
        get { return clv; }
        set { clv = value; }
    }
    private ViewCollisionComponent clv;
    /// <summary>
    /// Static and set only by Init; __CheckCanNotMoveCamera dereferences it in the Drive state, so
    /// Init must run before that check.
    /// </summary>
    private static MyselfEntity m_MyselfEntity;

    #region 2、角色和摄像机输入同步转向
    [Header("角色的旋转速度"), Range(50f, 200f)]
    public float m_rotateSpeedY = 80f;
    [Header("摄像机垂直的旋转速度"), Range(150f, 200f)]
    public float m_rotateSpeedX = 150f;
    [Header("垂直旋转的最大值-度数"), Range(10, 80)]
    public int m_angleXMinLimit = -20;
    [Range(10, 80), Header("垂直旋转的最大值-度数")]
    public int m_angleXMaxLimit = 80;

    [SerializeField, Range(1f, 30f), Header("旋转变化时的阻尼系数")]
    public float rotationDampening = 3f;

    #endregion

    #region 自动旋转的数据
    private float m_curIdleTime = 0;//当前静止的时长
    private const float IdleTime = 2f;//临界静止时间
    private Vector2 m_startPoint;
    private float ScreenWidth;
    private float ScreenHeight;
    private bool m_autoRotate;//是否自动旋转
    private float m_autoAddAngle;//转弯角度
    private float m_autoRotateSpeed = 6f;//旋转速度
    private float m_autoRotSpaceTime = 5;
    /// <summary>
    /// Handle of the pending auto-rotate timer; it is deleted before each reschedule and on cancel,
    /// so a new schedule replaces the old one.
    /// </summary>
    private uint m_autoRotTimerId;
    #endregion

    //自动跟随的距离阈值
    private const float CameraSmoothDistance = 0.1f;
    //自动跟随云数据
    private Vector3 velocity = Vector3.zero;
    /// <summary>
    /// SmoothDamp time in seconds for easing back to DesiredDistance; velocity carries the damping
    /// state from frame to frame.
    /// </summary>
    private float m_cameraSmoothTime = 0.5F;

    //远视域通丰禹
    private Transform m_cameraCloneObj;

    #region  特殊镜头数据
    //镜头运动
    private float m_moveToWatchFishTime;
    private Quaternion m_watchFishStartQua;
    private Vector3 m_watchFishStartPos;
    private FishEntity m_fishEntity;
    private bool m_isCompleteMove2Target;
    #endregion

    public OceanCameraController()
    {
        ScreenWidth = Screen.width / 20;
        ScreenHeight = Screen.height / 20;
    }

    #region  初始化摄像机参数
    private static OceanCameraController m_instance;
    /// <summary>
    /// Looks up the object tagged OceanCamera and adds the controller if it is absent. It binds the
    /// collision helper to Camera.main's transform with a mask of the OceanGround, OceanNear and
    /// OceanFar layers.
    /// </summary>
    public static void Init()
    {
        GameObject goCamera = GameObject.FindGameObjectWithTag("OceanCamera");
        OceanCameraController controller = goCamera.GetComponent<OceanCameraController>();
        if (controller == null)
        {
            controller = goCamera.AddComponent<OceanCameraController>();
        }
        LayerMask mask = (1 << Common.Utils.GetLayerByName(LayerEnum.OceanGround))
            | (1 << Common.Utils.GetLayerByName(LayerEnum.OceanNear))
            | (1 << Common.Utils.GetLayerByName(LayerEnum.OceanFar));

        controller.viewCollisionComponent = new ViewCollisionComponent();
        controller.viewCollisionComponent.Initialize(Camera.main.transform, mask);
        m_instance = controller;
        m_MyselfEntity = OceanWorldManager.GetInstance().MyselfEntity;
    }

    public static OceanCameraController GetInstance()
    {
        return m_instance;
    }

    /// <summary>
    /// Registers the ChangeCameraState listener that OnDestroy removes. UpdateCameraAndPlayerAngle
    /// reads MyselfEntity, so the player entity must exist when this component awakes.
    /// </summary>
    private void Awake()
    {
        m_cameraTran = transform;

        EventDispatcher.AddEventListener<CameraStates, EntityParent>("ChangeCameraState", ChangeCameraState);

        // One entry per Unity layer (32). Layers left at 0 use the camera's far clip plane, while
        // the fish, topic, garbage and knowledge layers cull at 120, 80, 20 and 20 units.
        float[] distans = new float[32];
        distans[Common.Utils.GetLayerByName(LayerEnum.Fish)] = 120;
        distans[Common.Utils.GetLayerByName(LayerEnum.OceanTopic)] = 80;
        distans[Common.Utils.GetLayerByName(LayerEnum.Garbage)]
            = distans[Common.Utils.GetLayerByName(LayerEnum.Knowledge)] = 20;
        m_oceanMainCamera = transform.Find("CameraFar").GetComponent<Camera>();
        if (m_oceanMainCamera != null)
        {
            m_oceanMainCamera.layerCullDistances = distans;
        }

        UpdateCameraAndPlayerAngle();
    }

    /// <summary>
    /// Returns false only in WatchTargetLearningFish, or in Drive while IsDeviceHotAirBallon() is
    /// true. Update returns early on true, so touch rotation and idle timing run only in those
    /// cases.
    /// </summary>
    private bool __CheckCanNotMoveCamera()
    {
        bool result = true;
        if (m_currentMotionState == CameraStates.WatchTargetLearningFish ||
            (m_currentMotionState == CameraStates.Drive
            && m_MyselfEntity.IsDeviceHotAirBallon())
            )
        {
            result = false;
        }
        return result;
    }
    #endregion

    #region 1、摄像机旋转
    void Update()
    {
        if (__CheckCanNotMoveCamera())
            return;
        m_curIdleTime += Time.deltaTime;
        __InputMobile();
    }

    /// <summary>
    /// LateUpdate runs after all Update calls, so the entity's pose for the frame is final here; in
    /// FLOAT only UpdateCollisionCamera runs and the state machine is skipped.
    /// </summary>
    void LateUpdate()
    {
        MyselfEntity _entity = OceanWorldManager.GetInstance().MyselfEntity;
        if (_entity.CurrentMotionState == "FLOAT")
        {
            UpdateCollisionCamera(_entity);
            return;
        }

        m_fsmMotion.Process(this);
    }



    /// <summary>
    /// 每帧刷新摄像机旋转角度
    /// </summary>
    private void __InputPc()
    {
        //当鼠标击中时，自动关闭旋转
        if (Input.GetMouseButtonDown(1))
        {
            CancelAutoRotate();
        }
        if (Input.GetMouseButton(1) || Input.GetMouseButton(1))
        {
            // Mouse X adds to yaw and Mouse Y is subtracted from pitch, so dragging up lowers the
            // X angle and tilts the camera up; both are scaled by speed and deltaTime.
            m_deltaAngleY += Input.GetAxis("Mouse X") * m_rotateSpeedY * Time.deltaTime;
            m_deltaAngleX -= Input.GetAxis("Mouse Y") * m_rotateSpeedX * Time.deltaTime;
        }
        //当鼠标通过滑屏转向时，自动启动调整摄像机角度
        if (Input.GetMouseButtonUp(1))
        {
            // Releasing the right button schedules auto-rotate. If the guide is unfinished and the
            // GUIDE_OCEAN_LEARNSLIDER flow is saved, that step is reported as done.
            SetAutoRotate();
            //摄像机旋转时判断引导
            if (TSingleton<ProxyManager>.GetInstance().GetProxyByType<GuideContentProxy>().IsFinishGuide() == false &&
                TSingleton<ProxyManager>.GetInstance().GetProxyByType<GuideContentProxy>().IsSaveFinishGuideFlow(GuideEventType.GUIDE_OCEAN_LEARNSLIDER))
            {
                EventDispatcher.TriggerEvent("GuideContentProxy.MsgFinishGuideStep", GuideEventType.GUIDE_OCEAN_LEARNSLIDER);
            }
        }
    }

    /// <summary>
    /// Key down cancels auto-rotate, a long press rotates and key up reschedules it. Both axes use
    /// m_rotateSpeedY / 10, e.g. 80 / 10 * 1 * 0.016 = 0.128 degrees for a full x input over a 16
    /// ms frame.
    /// </summary>
    public void TransformInputTv(TvEventType iEt, Vector2 tempV2)
    {
        if (iEt == TvEventType.KeyDown)
        {
            CancelAutoRotate();
        }
        else if (iEt == TvEventType.KeyLongPress)
        {
            m_deltaAngleY += m_rotateSpeedY / 10f * tempV2.x * Time.deltaTime;
            m_deltaAngleX -= m_rotateSpeedY / 10f * tempV2.y * Time.deltaTime;
        }
        else if (iEt == TvEventType.KeyUp)
        {
            SetAutoRotate();
        }
    }

    /// <summary>
    /// Touches are ignored while the first finger is over a UI element. The phase comes from the
    /// newest touch and the drag from touch 0: a 10-pixel move at speed 80 over 0.016 s adds 8 * 10
    /// * 0.016 = 1.28 degrees.
    /// </summary>
    private void __InputMobile()
    {
        if (Input.touches.Length > 0 && !UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject(Input.touches[0].fingerId))
        {
            Touch iT = Input.touches[Input.touches.Length - 1];
            if (iT.phase == TouchPhase.Began)
            {
                m_startPoint = iT.position;
                CancelAutoRotate();
            }
            else if (iT.phase == TouchPhase.Moved || iT.phase == TouchPhase.Stationary)
            {
                Vector2 tempV2 = Input.GetTouch(0).deltaPosition;
                m_deltaAngleY += m_rotateSpeedY / 10f * tempV2.x * Time.deltaTime;
                m_deltaAngleX -= m_rotateSpeedY / 10f * tempV2.y * Time.deltaTime;
            }
            else if (iT.phase == TouchPhase.Ended)
            {
                // Lifting one finger while others stay down only records its position; auto-rotate
                // is scheduled when the last finger lifts.
                if (Input.touches.Length > 1)
                {
                    m_startPoint = iT.position;
                }
                else
                {
                    SetAutoRotate();
                }
                //摄像机旋转时判断引导
                if (TSingleton<ProxyManager>.GetInstance().GetProxyByType<GuideContentProxy>().IsFinishGuide() == false &&
                    TSingleton<ProxyManager>.GetInstance().GetProxyByType<GuideContentProxy>().IsSaveFinishGuideFlow(GuideEventType.GUIDE_OCEAN_LEARNSLIDER))
                {
                    EventDispatcher.TriggerEvent("GuideContentProxy.MsgFinishGuideStep", GuideEventType.GUIDE_OCEAN_LEARNSLIDER);
                }
            }
            else if (iT.phase == TouchPhase.Canceled)
            {
                if (Input.touches.Length > 1)
                {
                    m_startPoint = iT.position;
                }
                else
                {
                    SetAutoRotate();
                }
            }
        }
    }



    /// <summary>
    /// Wraps the angle once by 360 before clamping: -370 becomes -10 and is then clamped, while
    /// -800 becomes -440 and ends at min.
    /// </summary>
    private float __ClampAngle(float angle, float min, float max)
    {
        if (angle < -360)
            angle += 360;
        if (angle > 360)
            angle -= 360;
        return Mathf.Clamp(angle, min, max);
    }
    #endregion

    #region  自动跟随
    //检查是否特定距离需要更新平移摄像机位置
    private bool __CheckNeedToSmoothMove(Vector3 detalDistance)
    {
        // True when any axis of the offset is at least 0.1: (0.05, 0.12, 0) counts, but (0.09,
        // 0.09, 0.09) does not.
        if (Mathf.Abs(detalDistance.x) >= CameraSmoothDistance ||
            Mathf.Abs(detalDistance.y) >= CameraSmoothDistance ||
            Mathf.Abs(detalDistance.z) >= CameraSmoothDistance)
        {
            return true;
        }
        return false;
    }
    //重置摄像机跟随玩家
    public void ResetCameraLookAtPlayer()
    {
        MyselfEntity _entity = OceanWorldManager.GetInstance().MyselfEntity;
        // TransformDirection rotates the offset by the entity's rotation, so (0,1,-2) sits one
        // unit above and two behind along its facing. Driving builds its own (0,2,z) offset from
        // TargetVehicleConfig.Camera, independent of DriveDistance.
        Vector3 _nextPos = _entity.Transform.position + _entity.Transform.TransformDirection(NormalDistance);
        //骑行朝向
        if (_entity.IsDriveState)
        {
            float _distance = _entity.TargetVehicleConfig.Camera;
            Vector3 driveDistance = new Vector3(0, 2, -3);
            driveDistance.z = _distance;
            _nextPos = _entity.Transform.position + _entity.Transform.TransformDirection(driveDistance);
        }
        transform.position = _nextPos;
        transform.LookAt(_entity.Transform);
    }

    /// <summary>
    /// Returns the offset's elevation, atan(|y/z|) in degrees, and overwrites the pitch limits.
    /// (0,1,-2) gives 26.57, so the limits become -48.43..48.43 underwater or -18.43..18.43 on
    /// land; a z of 0 with a non-zero y gives 90.
    /// </summary>
    public float GetCameraAndPlayerAngle(Vector3 distance)
    {
        float distanceHeight = distance.y;
        float distanceWidth = distance.z;

        float angleX = Mathf.Atan(Mathf.Abs(distanceHeight / distanceWidth)) * 180 / 3.1415926f;
        if(CustomScenesManager.GetInstance().IsOnLandScene())
        {
            MouseYMin = -45 + angleX;
            MouseYMax = 45 - angleX;
        } 
        else
        {
            MouseYMin = -75 + angleX;
            MouseYMax = 75 - angleX;
        }
        return angleX;
    }

    public void InitCameraPivotLocalPosition(Vector3 angle,float distance)
    {
        DesiredDistance = distance;
        _mouseXSmooth = _mouseX = angle.y;
        _desiredMouseY = _mouseYSmooth = angle.x;
    }

    public void InitCameraStartGame()
    {
    }

    /// <summary>
    /// Maps the camera's 0..360 Euler angles to -180..180, matching the signed range of the pitch
    /// limits; a pitch of 350 becomes -10.
    /// </summary>
    public void InitForRotateWatchPlayer()
    {
        Quaternion rotation = transform.rotation;
        
        Vector3 euler = rotation.eulerAngles;
        if (euler.y > 180)
        {
            _mouseXSmooth = _mouseX = euler.y - 360;
        }
        else
        {
            _mouseXSmooth = _mouseX = euler.y;
        }
        if (euler.x > 180)
        {
            _mouseY = (euler.x - 360);
        }
        else
        {
            _mouseY = euler.x;
        }
        _desiredMouseY = _mouseYSmooth = _mouseY;
    }

    /// <summary>
    /// Snaps the camera to the target's position plus distance.y along its up and distance.z along
    /// its forward; distance.x is ignored. If that spot is in the target's front half, the camera
    /// aims at the point on its own vertical line at the target's height; otherwise it looks at the
    /// target.
    /// </summary>
    public void FollowTarget(EntityParent en, Vector3 distance)
    {
        Vector3 nextPos = en.Transform.position + en.Transform.up * distance.y + en.Transform.forward *distance.z;//目标移动后相机的位置
        Quaternion camQua = transform.rotation;
        Vector3 camEuler = camQua.eulerAngles;

        transform.position = nextPos;
        if (__IsAheadTarget(nextPos,en))
        {
            Debug.LogError("摄像机跑到人物前面:" + transform.rotation.eulerAngles);
            Vector3 lookAt = m_cameraTran.position;
            lookAt.y = en.Transform.position.y;
            m_cameraTran.LookAt(lookAt, en.Transform.up);
        }
        else
        {
            //接近玩家角度时强制锁定玩家为气泡
            m_cameraTran.LookAt(en.Transform);
        }
    }

    /// <summary>
    /// Pitch comes from _mouseY, and yaw comes from the player's heading while NeedToMove is true,
    /// or from _mouseX otherwise. The camera then backs off along forward by the length of the
    /// offset's y and z, e.g. sqrt(5) ≈ 2.24 for (0,1,-2).
    /// </summary>
    public void RotateWatchTarget(Vector3 distance)
    {
        MyselfEntity _entity = OceanWorldManager.GetInstance().MyselfEntity;
        float distanceHeight = distance.y;
        float distanceWidth = distance.z;
        _mouseXSmooth = _mouseX;
        _mouseYSmooth = _mouseY;

        if (_entity.NeedToMove)
        {
            transform.rotation = Quaternion.Euler(new Vector3(_mouseYSmooth, _entity.Transform.rotation.eulerAngles.y,0));
        }
        else
        {
            transform.rotation = Quaternion.Euler(new Vector3(_mouseYSmooth, _mouseXSmooth, 0));
        }
        float temp = Mathf.Sqrt(distanceWidth * distanceWidth + distanceHeight * distanceHeight);
        transform.position = _entity.Transform.position - transform.forward * temp;
    }
    #endregion

    #region  控制视角上下左右移动
    public void UpdateXinput(float mouseXinput)
    {
        _mouseX += mouseXinput * MouseXSensitivity;
    }

    /// <summary>
    /// Upward input lowers the pitch target, which is clamped to MouseYMin..MouseYMax; yaw in
    /// UpdateXinput has no limit.
    /// </summary>
    public void UpdateYinput(float mouseYinput)
    {
        _desiredMouseY -= mouseYinput * MouseYSensitivity;
        _mouseY = Mathf.Clamp(_desiredMouseY, MouseYMin, MouseYMax);
        _desiredMouseY = Mathf.Clamp(_desiredMouseY, MouseYMin, MouseYMax);
    }
    #endregion

    /// <summary>
    /// Applies the same elevation formula to DriveDistance while driving, or to NormalDistance
    /// otherwise, and stores the result in the angleX field. (0,2,-3) gives 33.69, so the
    /// underwater limits become -41.31..41.31.
    /// </summary>
    public void UpdateCameraAndPlayerAngle()
    {
        MyselfEntity _entity = OceanWorldManager.GetInstance().MyselfEntity;
        Vector3 nextDistance = _entity.IsDriveState ? DriveDistance : NormalDistance;
        float distanceHeight = nextDistance.y;
        float distanceWidth = nextDistance.z;
        angleX = Mathf.Atan(Mathf.Abs(distanceHeight / distanceWidth)) * 180 / 3.1415926f;

        if(CustomScenesManager.GetInstance().IsOnLandScene()) 
        {
            MouseYMin = -45 + angleX;
            MouseYMax = 45 - angleX;
        }
        else
        {
            MouseYMin = -75 + angleX;
            MouseYMax = 75 - angleX;
        }
    }

    /// <summary>
    /// Keeps the camera's rotation and moves it along its forward axis only. On a collision it
    /// jumps to the helper's distance from the target; without one it eases back to
    /// DesiredDistance. Callers that set orientation, such as FollowTarget, must run first.
    /// </summary>
    public void UpdateCollisionCamera(EntityParent en)
    {
        float desiredDistance = DesiredDistance;
        Vector3 position = en.Transform.position;
        float distance = DesiredDistance;
        Vector3 targetPosistion = viewCollisionComponent.CalculateMaximumDistanceFromTarget_New(position, distance); // update worst case distance

        if (viewCollisionComponent.IsCollision)
        {
            float maximumDistanceFromTarget = Vector3.Distance(position, targetPosistion);            
            Vector3 offset = m_cameraTran.forward * maximumDistanceFromTarget;          
            m_cameraTran.position = position - offset;            
            _previousDistance = maximumDistanceFromTarget;
        }
        else
        {
            var curDistance = DesiredDistance;
            var curCameraPos = m_cameraTran.forward * curDistance;
            var nextCameraPos = position - curCameraPos;
            if (m_cameraTran.position != nextCameraPos)
            {
                m_cameraTran.position = Vector3.SmoothDamp(m_cameraTran.position, nextCameraPos, ref velocity, m_cameraSmoothTime);
                _previousDistance = Vector3.Distance(position, m_cameraTran.position);
            }
        }
    }

    public void UpdateCollisionCamera_Old(EntityParent en)
    {
        float desiredDistance = DesiredDistance;
        Vector3 position = en.Transform.position;
        float distance = Mathf.Max((position - m_cameraTran.position).magnitude, DesiredDistance);
        float maximumDistanceFromTarget = viewCollisionComponent.CalculateMaximumDistanceFromTarget(position, distance);
        // update worst case distance
        if (viewCollisionComponent.IsCollision)
        {
            maximumDistanceFromTarget = maximumDistanceFromTarget + 0;

            Vector3 offset = m_cameraTran.forward * maximumDistanceFromTarget;
            m_cameraTran.position = position - offset;
            float tempMaxDistance = Vector3.Distance(m_cameraTran.position, position);
            _previousDistance = tempMaxDistance;

        }
        else
        {
            var curDistance = DesiredDistance;
            var curCameraPos = m_cameraTran.forward * curDistance;
            var nextCameraPos = position - curCameraPos;
            if (m_cameraTran.position == nextCameraPos)
                return;
            m_cameraTran.position = Vector3.SmoothDamp(m_cameraTran.position, nextCameraPos, ref velocity, m_cameraSmoothTime);
        }
    }

    /// <summary>
    /// Projects the target-to-camera offset onto the vertical plane through the target's forward
    /// and compares its alignment with forward against forward's alignment with world up. For a
    /// level target the threshold is 0: the offset (0,1,-2) behind gives a negative dot and false.
    /// A camera straight above projects to zero and counts as ahead.
    /// </summary>
    private bool __IsAheadTarget(Vector3 nextPos,EntityParent en)
    {
        Vector3 targetToCamera = nextPos - en.Transform.position;
        Vector3 targetForword = en.Transform.forward;
        Vector3 perpendicular = Vector3.Cross(targetForword, Vector3.up);
        Vector3 newTargetToCamera = Vector3.ProjectOnPlane(targetToCamera, perpendicular);

        float upBeatComponent = Vector3.Dot(targetForword, Vector3.up);
        float tempUpBeat = Vector3.Dot(targetForword, newTargetToCamera.normalized);
        return upBeatComponent <= tempUpBeat;
    }

    /// <summary>
    /// 点击切换摄像机模式
    /// </summary>
    public void ChangeCameraState(CameraStates state, EntityParent en)
    {
        // The idle time resets even when the requested state is already active, before the early
        // return.
        m_curIdleTime = 0;
        if (m_currentMotionState == state)
        {
            return;
        }
        // Deltas and auto-rotate are cleared only on a real change, so the new state starts
        // without leftover rotation.
        m_deltaAngleX = 0f;
        m_deltaAngleY = 0f;
        m_autoRotate = false;

        Debug.Log("ChangeCameraState:" + m_currentMotionState);
        m_fsmMotion.ChangeStatus(this, state, en);
    }

    /// <summary>
    /// 切换状态
    /// </summary>
    public virtual void ChangeMotionState(CameraStates newState, params object[] args)
    {
        m_fsmMotion.ChangeStatus(this, newState, args);
    }
    /// <summary>
    /// 给出自动旋转的指令
    /// </summary>
    public void SetAutoRotate()
    {
        // Replaces any pending timer with one that sets m_autoRotate after m_autoRotSpaceTime *
        // 1000 (5000); CancelAutoRotate removes it if it has not fired.
        Core.TimerHeap.DelTimer(m_autoRotTimerId);
        m_autoRotTimerId = Core.TimerHeap.AddTimer((uint)(m_autoRotSpaceTime * 1000), 0, () => { m_autoRotate = true; });
    }

    private void CancelAutoRotate()
    {
        Core.TimerHeap.DelTimer(m_autoRotTimerId);
        m_autoRotate = false;
    }

    public bool AutoRotate
    {
        get { return m_autoRotate; }
    }
        


        private void OnDestroy()
        {
            EventDispatcher.RemoveEventListener<CameraStates, EntityParent>("ChangeCameraState", ChangeCameraState);
        }

    public CameraStates CurrentMotionState
    {
        get { return m_currentMotionState; }
        set { m_currentMotionState = value; }
    }
}
