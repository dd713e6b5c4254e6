/*
 * Camera states driven by OceanCameraController's state machine. Each Enter stamps
 * CurrentMotionState, captures the camera transform and its target, and may snap the camera to a
 * starting pose, while Process does the per-frame placement. Follow states call FollowTarget and
 * then UpdateCollisionCamera. The learning-fish state orbits its target from the controller's
 * clamped, smoothed DeltaAngleX and DeltaAngleY and adds yaw once AutoRotate is set. The two
 * transition states act only on Enter, and Exit does nothing except in WatchMyselfForCamera, which
 * records the camera pose.
 */
using UnityEngine;



/// <summary>
/// Follow state whose offset is NormalDistance with z replaced by the player's
/// TargetCreatureConfig.Camera.
/// </summary>
public class TransformForCamera : ICameraState

{

    Transform m_cameraTran;



    Entity.PlayerEntity m_targetEn;



    FishEntity m_fishEn;



    /// <summary>
    /// SmoothDamp state and smoothing time used by __Check.
    /// </summary>
    Vector3 velocity;



    float m_cameraSmoothTime = 0.5f;



    Vector3 m_curDistance;



    /// <summary>
    /// Rotation computed by __Check and approached by __Rotation, which slerps 5 * deltaTime of the
    /// remaining turn per call, about 10% at 50 fps.
    /// </summary>
    Quaternion targetQuaternion = Quaternion.identity;



    /// <summary>

    /// 鱼状态的摄像机

    /// </summary>

    /// <param name="cameraCtrl"></param>

    /// <param name="args"></param>

    public void Enter(OceanCameraController cameraCtrl, params object[] args)

    {

        Debug.Log("->>" + "TransformForCamera");

        cameraCtrl.CurrentMotionState = CameraStates.Transform;

        this.m_cameraTran = cameraCtrl.transform;



        MyselfEntity player = OceanWorldManager.GetInstance().MyselfEntity;

        this.m_targetEn = player;



        // Vector3 is a struct, so replacing z leaves the controller's NormalDistance unchanged.
        // With (0,1,-2) and a Camera value of -4, the offset is (0,1,-4) and DesiredDistance is
        // sqrt(17) ≈ 4.12.
        this.m_curDistance = cameraCtrl.NormalDistance;

        this.m_curDistance.z = player.TargetCreatureConfig.Camera;



        cameraCtrl.DesiredDistance = this.m_curDistance.magnitude;

    }



    public void Exit(OceanCameraController cameraCtrl, params object[] args)

    {

    }



    public void Process(OceanCameraController cameraCtrl, params object[] args)

    {

        // FollowTarget must come first, because it sets the orientation whose forward axis
        // UpdateCollisionCamera uses to set the distance.
        cameraCtrl.FollowTarget(this.m_targetEn, this.m_curDistance);

        cameraCtrl.UpdateCollisionCamera(this.m_targetEn);

    }



    /// <summary>

    /// 计算摄像机位置和旋转

    /// </summary>

    void __Check()

    {

        // Eases the position toward the rotated offset, but commits it only when the eased spot is
        // behind the target. In both branches LookAt only computes targetQuaternion, then the
        // previous rotation is restored, leaving the turn to __Rotation.
        Vector3 nextPos = m_targetEn.Transform.position + m_targetEn.Transform.TransformDirection(m_curDistance);

        Vector3 curPos = Vector3.SmoothDamp(m_cameraTran.position, nextPos, ref velocity, m_cameraSmoothTime);

        Vector3 temp = m_cameraTran.rotation.eulerAngles;

        

        if (__IsAheadTarget(curPos))

        {

            Vector3 pos = m_cameraTran.position;

            pos.y = m_targetEn.Transform.position.y;

            m_cameraTran.LookAt(pos, m_targetEn.Transform.up);

            targetQuaternion = m_cameraTran.rotation;

            m_cameraTran.rotation = Quaternion.Euler(temp);

        }

        else

        {

            m_cameraTran.position = curPos;

            m_cameraTran.LookAt(m_targetEn.Transform);



            targetQuaternion = m_cameraTran.rotation;

            m_cameraTran.rotation = Quaternion.Euler(temp);

        }

    }

    /// <summary>

    /// 摄像机与角色朝向之间插值

    /// </summary>

    void __Rotation()

    {

        m_cameraTran.rotation = Quaternion.Slerp(m_cameraTran.rotation, targetQuaternion, 5 * Time.deltaTime);

    }



    // 玩家前方向半圆为true,反则false

    bool __IsAheadTarget(Vector3 nextPos)

    {

        // Same front-half test as OceanCameraController.__IsAheadTarget, measured from this
        // state's target.
        Vector3 centerToCur = nextPos - m_targetEn.Transform.position;
        
        // 玩家前方向

        Vector3 playerForward = m_targetEn.Transform.forward;

        

        Vector3 normal = Vector3.Cross(playerForward, Vector3.up);

        Vector3 planeDirectionPos = Vector3.ProjectOnPlane(centerToCur, normal);



        float angleUp = Vector3.Dot(playerForward, Vector3.up);

        float angleProPlayerFor = Vector3.Dot(playerForward, planeDirectionPos.normalized);



        return angleUp <= angleProPlayerFor;

    }

}

/// <summary>
/// Places the camera once on Enter at the creature offset, using TransformDirection so the offset's
/// x also counts; Process is empty.
/// </summary>
public class TransformToFishTransitionForCamera : ICameraState

{

    /// <summary>

    /// 摄像机缓动到鱼

    /// </summary>

    Transform m_cameraTran;

    Vector3 m_curDistance;



    public void Enter(OceanCameraController cameraCtrl, params object[] args)

    {

        cameraCtrl.CurrentMotionState = CameraStates.TransformToFishTransition;

        this.m_cameraTran = cameraCtrl.transform;

        MyselfEntity player = OceanWorldManager.GetInstance().MyselfEntity;



        this.m_curDistance = cameraCtrl.NormalDistance;

        this.m_curDistance.z = player.TargetCreatureConfig.Camera;



        Vector3 pos = player.Transform.position + player.Transform.TransformDirection(m_curDistance);



        m_cameraTran.position = pos;



        m_cameraTran.LookAt(player.Transform);

    }



    public void Exit(OceanCameraController cameraCtrl, params object[] args)

    {

    }



    public void Process(OceanCameraController cameraCtrl, params object[] args)

    {

    }

}

public class TransformToHumanTransitionForCamera : ICameraState

{

    /// <summary>

    /// 摄像机缓动到人

    /// </summary>

    Transform m_cameraTran;

    Entity.EntityParent m_targetEn;



    public void Enter(OceanCameraController cameraCtrl, params object[] args)

    {

        Debug.Log("camera state ->:" + CameraStates.TransformToHumanTransition);

        cameraCtrl.CurrentMotionState = CameraStates.TransformToHumanTransition;

        this.m_cameraTran = cameraCtrl.transform;

        // args[0] must be an EntityParent; it becomes the camera's target.
        this.m_targetEn = (Entity.EntityParent)args[0];



        // NormalDistance comes from the singleton rather than cameraCtrl; before Init, GetInstance
        // returns null and the camera stays where it is.
        OceanCameraController ctrl = OceanCameraController.GetInstance();

        if (ctrl != null)

        {

            Vector3 normalDistance = ctrl.NormalDistance;

            Vector3 pos = m_targetEn.Transform.position + m_targetEn.Transform.TransformDirection(normalDistance);
            
            m_cameraTran.position = pos;

            m_cameraTran.LookAt(m_targetEn.Transform);

        }

    }



    public void Exit(OceanCameraController cameraCtrl, params object[] args)

    {

    }



    public void Process(OceanCameraController cameraCtrl, params object[] args)

    {

    }

}

public class WatchAndRotateAroundMyselfForCamera : ICameraState

{

    /// <summary>

    /// 摄像机用户旋转自己

    /// </summary>

    Transform m_cameraTran;

    Entity.EntityParent m_targetEn;

    public void Enter(OceanCameraController cameraCtrl, params object[] args)

    {

        Debug.Log("camera state:->WatchAndRotateAroundMyselfForCamera");



        cameraCtrl.CurrentMotionState = CameraStates.WatchAndRotateAroundMyself;



        this.m_targetEn = OceanWorldManager.GetInstance().MyselfEntity;

        this.m_cameraTran = cameraCtrl.transform;



        // Sets zero pitch and yaw, read by RotateWatchTarget and the Update*input methods, and a
        // distance equal to NormalDistance's length, e.g. sqrt(5) ≈ 2.24 for (0,1,-2).
        cameraCtrl.InitCameraPivotLocalPosition(new Vector3(0, 0, 0), cameraCtrl.NormalDistance.magnitude);

        

    }

    public void Exit(OceanCameraController cameraCtrl, params object[] args)

    {

    }



    float m_rotateSpeed = 15;

    public void Process(OceanCameraController cameraCtrl, params object[] args)

    {

        // No rotation is set here, so the camera keeps its current orientation and only its
        // distance along forward changes.
        cameraCtrl.UpdateCollisionCamera(this.m_targetEn);

    }

    float m_angleY = 0;

}

/// <summary>
/// Orbit state around the entity passed as args[0], driven by the controller's DeltaAngleX and
/// DeltaAngleY, which Update fills from touch input in this state.
/// </summary>
public class WatchLearningFishForCamera : ICameraState

{

    /// <summary>

    /// 摄像机视角绑定在鱼身上

    /// </summary>

    Transform m_cameraTran;

    Entity.EntityParent m_targetEn;

    Transform m_targetFish; // 学习信标

    /// <summary>
    /// This initial value is overwritten in Enter by the camera-to-target offset.
    /// </summary>
    Vector3 m_curDistance = new Vector3(-4f, 0f, 0f); // 摄像机与自己的距离

    float m_angleXMinLimit = -50;

    float m_angleXMaxLimit = 80;

    float m_autoRotateSpeed = 6;

    float startTime;

    /// <summary>

    /// 当前相机的角度

    /// </summary>

    Vector2 m_curAngle;

    float m_targetDis;

    float m_disvValue;

    int vehicleID;

    float damping = 5;



    Vector3 diff = new Vector3(0f, 3f, 0f);

    Vector3 value = Vector3.zero;



    WatchTargetType m_type;



    public void Enter(OceanCameraController cameraCtrl, params object[] args)

    {

        Debug.Log("-> WatchLearningFishForCamera:");



        cameraCtrl.CurrentMotionState = CameraStates.WatchTargetLearningFish;

        this.m_cameraTran = cameraCtrl.transform;

        this.m_targetEn = (Entity.EntityParent)args[0];

        this.m_targetFish = m_targetEn.GameObject.transform;

        this.m_type = WatchTargetType.Creature;



        value = Vector3.zero;



        // Vehicles store the CreatureID from vehicleShoolConfig for the special case in Process;
        // other targets use 0.
        if (m_targetEn is VehicleEntity)

        {

            this.m_type = WatchTargetType.Vehicle;

            VehicleEntity vehicleEn = (VehicleEntity)m_targetEn;

            vehicleID = vehicleEn.vehicleShoolConfig.CreatureID;

        }

        else

        {

            vehicleID = 0;

        }

        m_curDistance = this.m_cameraTran.position - m_targetFish.position;



        // Starting from the current camera distance and angles avoids a jump on entry; DeltaAngle
        // maps a pitch of 340 to -20 so it falls inside the clamp range.
        cameraCtrl.DesiredDistance = (this.m_cameraTran.transform.position - m_targetEn.Transform.position).magnitude;

        cameraCtrl.DeltaAngleX = Mathf.DeltaAngle(0f, cameraCtrl.transform.eulerAngles.x);

        cameraCtrl.DeltaAngleY = cameraCtrl.transform.eulerAngles.y;



        if (this.m_type == WatchTargetType.Creature)

        {



            // Minimum pitch is 25 degrees for vehicles or targets reporting IsDepressionAngle,
            // otherwise -50; the maximum stays at 80.
            m_angleXMinLimit = m_targetEn.IsDepressionAngle() ? 25 : -50;

        }

        else if (this.m_type == WatchTargetType.Vehicle)

        {

            m_angleXMinLimit = 25;

        }



        this.m_curAngle = m_cameraTran.eulerAngles;

        this.m_curAngle.x = cameraCtrl.DeltaAngleX;

        // Rotating a vector keeps its length, so both values equal the camera-to-target distance
        // and the distance Lerp in Process has no gap to close unless m_targetDis changes.
        m_targetDis = m_disvValue = (m_targetFish.rotation * m_curDistance).magnitude;

    }



    public void Exit(OceanCameraController cameraCtrl, params object[] args)

    {

    }



    public void Process(OceanCameraController cameraCtrl, params object[] args)

    {



        // Clamping writes back into the controller, so input past the limits is discarded rather
        // than stored.
        cameraCtrl.DeltaAngleX = Mathf.Clamp(cameraCtrl.DeltaAngleX, m_angleXMinLimit, m_angleXMaxLimit);



        if (cameraCtrl.AutoRotate)

        {

            // Yaw drifts 6 degrees per second once the controller's auto-rotate timer has fired.
            cameraCtrl.DeltaAngleY += m_autoRotateSpeed * Time.deltaTime;

        }



        Vector2 temp = new Vector2(cameraCtrl.DeltaAngleX, cameraCtrl.DeltaAngleY);



        // Eases toward the input angles by damping * deltaTime of the gap each frame: 5 * 0.02 =
        // 10% at 50 fps.
        m_curAngle = Vector2.Lerp(m_curAngle, temp, this.damping * Time.deltaTime);

        // 视角长度

        m_disvValue = Mathf.Lerp(m_disvValue, m_targetDis, this.damping * Time.deltaTime * 1);



        m_cameraTran.rotation = Quaternion.Euler(m_curAngle);

        // Backing off along the view direction keeps the target centred on screen.
        m_cameraTran.position = m_targetFish.position - m_cameraTran.forward * m_disvValue;



        // For this one vehicle ID the camera gets an offset eased toward (0,3,0) at 2.5 *
        // deltaTime and skips the collision step; other targets go through UpdateCollisionCamera.
        if (vehicleID != 0 && vehicleID == 20000008)

        {

            value = Vector3.Lerp(value, diff, 2.5f * Time.deltaTime);



            m_cameraTran.position = m_cameraTran.position + value;

        }

        else

        {

            cameraCtrl.UpdateCollisionCamera(this.m_targetEn);

        }

    }

}



public class WatchMyselfForCamera : ICameraState

{

    /// <summary>

    /// 摄像机用于看自己

    /// </summary>

    Transform m_cameraTran;

    Entity.EntityParent m_targetEn;



    Vector3 velocity;



    float m_cameraSmoothTime = 0.5f;



    // 存储退出回到那个位置

    Vector3 m_exitCamPos;

    Quaternion m_exitCamRot;



    /// <summary>

    /// 摄像机与角色朝向之间插值

    /// </summary>

    Quaternion targetQuaternion = Quaternion.identity;



    /// <summary>

    /// 进入当前镜头前的来源镜头

    /// </summary>

    CameraStates m_lastMotionState;

    bool m_isAheadPlayer;

    public void Enter(OceanCameraController cameraCtrl, params object[] args)

    {

        Debug.Log("CamFsm:->WatchMyselfForCamera:" + cameraCtrl.CurrentMotionState);

        // Records the state being left before overwriting CurrentMotionState.
        this.m_lastMotionState = cameraCtrl.CurrentMotionState;

        cameraCtrl.CurrentMotionState = CameraStates.WatchMyselfEntity;

        this.m_targetEn = (Entity.EntityParent)args[0];

        this.m_cameraTran = cameraCtrl.transform;

        // Computed from the camera position before any snap below.
        m_isAheadPlayer = __IsAheadTarget(m_cameraTran.position);



        // args[1] is an optional bool; when it is true, the camera snaps to NormalDistance from
        // the target and looks at it.
        bool _canTran = args.Length > 1 ? (bool)args[1] : false;

        if (_canTran)

        {

            Vector3 pos = m_targetEn.Transform.position + m_targetEn.Transform.TransformDirection(cameraCtrl.NormalDistance);

            m_cameraTran.position = pos;

            m_cameraTran.LookAt(m_targetEn.Transform);

        }



        cameraCtrl.DesiredDistance = cameraCtrl.NormalDistance.magnitude;

    }



    public void Exit(OceanCameraController cameraCtrl, params object[] args)

    {

        // Saves the pose at exit into m_exitCamPos and m_exitCamRot.
        m_exitCamPos = m_cameraTran.position;

        m_exitCamRot = m_cameraTran.rotation;

    }



    public void Process(OceanCameraController cameraCtrl, params object[] args)

    {

        // Same follow-then-collision order as TransformForCamera, but with the unmodified
        // NormalDistance.
        cameraCtrl.FollowTarget(this.m_targetEn, cameraCtrl.NormalDistance);

        cameraCtrl.UpdateCollisionCamera(this.m_targetEn);

    }



    /// <summary>

    /// 镜头跟随目标

    /// </summary>

    void __Check(OceanCameraController cameraCtrl)

    {

        // Same as TransformForCamera.__Check, with NormalDistance as the offset.
        Vector3 nextPos = m_targetEn.Transform.position + m_targetEn.Transform.TransformDirection(cameraCtrl.NormalDistance);

        Vector3 curPos = Vector3.SmoothDamp(m_cameraTran.position, nextPos, ref velocity, m_cameraSmoothTime);

        Vector3 temp = m_cameraTran.rotation.eulerAngles;



        if (__IsAheadTarget(curPos))

        {

            Vector3 pos = m_cameraTran.position;

            pos.y = m_targetEn.Transform.position.y;

            m_cameraTran.LookAt(pos, m_targetEn.Transform.up);

            targetQuaternion = m_cameraTran.rotation;

            m_cameraTran.rotation = Quaternion.Euler(temp);

        }

        else

        {

            m_cameraTran.position = curPos;

            m_cameraTran.LookAt(m_targetEn.Transform);



            targetQuaternion = m_cameraTran.rotation;

            m_cameraTran.rotation = Quaternion.Euler(temp);

        }

    }

    /// <summary>

    /// 摄像机与角色朝向之间插值

    /// </summary>

    void __Rotation()

    {

        m_cameraTran.rotation = Quaternion.Slerp(m_cameraTran.rotation, targetQuaternion, 5 * Time.deltaTime);

    }



    /// <summary>

    /// 玩家前方向半圆为true,反则false

    /// </summary>

    /// <param name="nextPos"></param>

    /// <returns></returns>

    bool __IsAheadTarget(Vector3 nextPos)

    {

        Vector3 centerToCur = nextPos - m_targetEn.Transform.position;

        Vector3 playerForward = m_targetEn.Transform.forward;



        Vector3 normal = Vector3.Cross(playerForward, Vector3.up);

        Vector3 planeDirectionPos = Vector3.ProjectOnPlane(centerToCur, normal);



        float angleUp = Vector3.Dot(playerForward, Vector3.up);

        float angleProPlayerFor = Vector3.Dot(playerForward, planeDirectionPos.normalized);



        return angleUp <= angleProPlayerFor;

    }

}
