/*
 * Moves one fish of a flock along its entity's path. Each frame the fish advances a distance along
 * the path by the entity's speed. Ground fish are then slid across the ground through the
 * rigidbody. Other fish are placed at the path point plus their own offset and a random drift.
 * After moving, the fish ticks its entity and refreshes the manager's show-time and food-tip
 * lists. Fish with AI alternate idle and move phases through chained timers, whose current id is
 * kept in one field that OnDestroy deletes.
 */
using UnityEngine;

public class ActorFishFlock : ActorFishFlock<FishFlockEntity>
{
    /// <summary>
    /// Offset from the path point in the path's local frame: it is applied with TransformPoint in
    /// Init and rotated by the path rotation in __AroundMove.
    /// </summary>
    private Vector3 m_posOffset;

    private float m_startPos;

    /// <summary>
    /// Distance travelled along the path. Init sets it to Path.length * pos (for example, length
    /// 200 and pos 0.25 give 50), and it grows by Speed * deltaTime each moving frame.
    /// </summary>
    private float m_curDistance;

    /// <summary>
    /// Accumulated drift offset added to the path position. A zero m_aroundMoveTarget means a new
    /// drift target must be picked.
    /// </summary>
    private Vector3 m_aroundMovePosition = Vector3.zero;

    private Vector3 m_aroundMoveTarget = Vector3.zero;

    private Vector3 m_aroundMoveDirection = Vector3.zero;

    private float m_aroundMoveSpeed = 1;

    private float m_aroundMoveRadius = 3;

    private Animation m_animation;

    /// <summary>
    /// Length of the "Relax" clip in seconds, turned into milliseconds for the idle timer.
    /// </summary>
    private float idleLength;

    /// <summary>
    /// False during the idle phase, so Update returns before advancing m_curDistance.
    /// </summary>
    private bool isMoving = true;

    /// <summary>
    /// Id of the pending idle or move timer. Each phase overwrites it with the id of the timer that
    /// starts the next phase.
    /// </summary>
    private uint aiTimer;

    public void Init(float pos, Vector3 posOffset)
    {
        m_startPos = pos;
        m_posOffset = posOffset;
        m_curDistance = theEntity.Path.length * pos;
        m_aroundMoveSpeed = theEntity.fishSchoolConfig.AroundMoveSpeed;
        m_aroundMoveRadius = theEntity.fishSchoolConfig.AroundMoveRadius;
        // Places the fish on the path with the path's rotation first, so that TransformPoint below
        // applies the offset in the path's frame.
        base.transform.position = theEntity.Path.GetPointAtDistance(m_curDistance);
        base.transform.rotation = theEntity.Path.GetRotationAtDistance(m_curDistance);
        Vector3 localPos = base.transform.TransformPoint(m_posOffset);
        base.transform.position = localPos;
        if (theEntity.IsHaveAi())
        {
            // The first phase switch comes after a random move time, converted from seconds to
            // milliseconds. The callback expects an Animation on the first child of the first
            // child, with a "Relax" clip.
            aiTimer = Core.TimerHeap.AddTimer((uint)(theEntity.GetRandomMoveTime() * 1000), 0, () =>
            {
                m_animation = base.transform.GetChild(0).GetChild(0).GetComponent<Animation>();
                idleLength = m_animation.GetClip("Relax").length;
                PlayIdle();
            });
        }
    }

    protected override void Update()
    {
        if (theEntity != null)
        {
            if (theEntity.Path == null) return;
            if (!isMoving) return;
            // The distance advances only while the path exists and the fish is moving.
            m_curDistance += theEntity.Speed * Time.deltaTime;
            Vector3 position = theEntity.Path.GetPointAtDistance(m_curDistance);
            if (theEntity.IsGroundMove())
            {
                __GroundFishMove(position);
            }
            else
            {
                __AroundMove(position);
            }
            theEntity.OnUpdate(Time.deltaTime);
            __CheckShowTips();
            __CheckHuntingFood();
        }
    }

    private void __AroundMove(Vector3 pathPosition)
    {
        // Picks a random point on a sphere of radius m_aroundMoveRadius by rotating the up vector
        // through random Euler angles. The direction is fixed from the current drift position
        // toward that point.
        if (m_aroundMoveTarget == Vector3.zero)
        {
            Vector3 target = Vector3.up * m_aroundMoveRadius;
            target = Quaternion.Euler(Random.Range(0f, 360f), Random.Range(0f, 360f), Random.Range(0f, 360f)) * target;
            m_aroundMoveTarget = target;
            m_aroundMoveDirection = m_aroundMoveTarget - m_aroundMovePosition;
        }
        // A non-zero radius always gives a non-zero target, so the else branch runs only when the
        // radius is zero.
        if (m_aroundMoveTarget != Vector3.zero)
        {
            Vector3 direction = m_aroundMoveDirection.normalized;
            Vector3 value = direction * m_aroundMoveSpeed * Time.deltaTime;
            m_aroundMovePosition += value;
            // Goes non-positive once the drift passes the plane through the target. Example:
            // starting at zero with target (0,3,0) and speed 1, the product reaches 0 after 3
            // seconds.
            float angle = Vector3.Dot(m_aroundMoveTarget - m_aroundMovePosition, m_aroundMoveTarget);
            if (angle <= 0)
            {
                // Snaps onto the target and clears it, so the next frame picks a new target
                // starting from this point.
                m_aroundMovePosition = m_aroundMoveTarget;
                m_aroundMoveTarget = Vector3.zero;
            }
            // The drift offset rides along with the path point plus the fish's own offset in the
            // path's frame, so the fish stays within about the radius of that point.
            base.transform.position = pathPosition + theEntity.Path.GetRotationAtDistance(m_curDistance) * m_posOffset + m_aroundMovePosition;
        }
        else
        {
            base.transform.position = pathPosition;
        }
        // The rotation follows the path heading with roll removed.
        Quaternion euler = theEntity.Path.GetRotationAtDistance(m_curDistance);
        Vector3 angle2 = euler.eulerAngles;
        angle2.z = 0;

        // For entities with this config ID, pitch is also dropped, leaving only yaw.
        if (theEntity.config.ID == 10180021)
        {
            angle2.x = 0;
        }
       
        euler = Quaternion.Euler(angle2);
        base.transform.rotation = euler;
    }

    private void __GroundFishMove(Vector3 pathPosition)
    {
        // Zeroing y moves the fish only horizontally toward the path point, so its height comes
        // from the physics.
        Vector3 diff = pathPosition - base.transform.position;
        diff.y = 0;
        theEntity.Rigidbody.MovePosition(base.transform.position + diff);
        Quaternion euler = theEntity.Path.GetRotationAtDistance(m_curDistance);
        Vector3 angle = euler.eulerAngles;
        angle.z = 0;
        angle.x = 0;
        var from = theEntity.Transform.rotation;
        var to = Quaternion.Euler(angle);


       // A factor of deltaTime turns the fish gradually: at 60 fps, each frame closes about 1/60
       // of the remaining angle.
       var slerp=  Quaternion.Slerp(from, to, Time.deltaTime);

        theEntity.Rigidbody.MoveRotation(slerp);
    }

    private void __CheckShowTips()
    {
        if (theEntity == null || theEntity.IsDontCanPlay()) return;
        MyselfEntity entity = OceanWorldManager.GetInstance().MyselfEntity;
        if (entity == null) return;
        // Continues only in the five listed motion states or in "Drive".
        if (entity.CurrentMotionState != "FLOAT" && entity.CurrentMotionState != "RotateWatchTarget" &&
            entity.CurrentMotionState != "OceanRelax" && entity.CurrentMotionState != "SWIMMING" &&
            entity.CurrentMotionState != "AutoMoveToEntrance") 
        {
            if (entity.CurrentMotionState != "Drive")
            {
                return;
            }
        }
        if (entity.IsFish) return;
        CreatureEntityManager manager = Core.TSingleton<CreatureEntityManager>.GetInstance();
        // The fish is added or removed on every call, so the list follows distance and view each
        // frame.
        if (theEntity.IsNearMyselfPlayer() && theEntity.IsInView())
        {
            manager.AddShowTimeFish(theEntity.ModelName, theEntity.UUID);
        }
        else
        {
            manager.RemoveShowTimeFish(theEntity.ModelName, theEntity.UUID);
        }
    }

    public bool IsBeCovered(FishFlockEntity entity)
    {
        Vector3 cameraPos = OceanWorldManager.GetInstance().GetOceanCamera().transform.position;
        Vector3 direction = entity.Transform.position - cameraPos;
        int mask = 1 << Common.Utils.GetLayerByName(LayerEnum.OceanGround);
        RaycastHit hitInfo;
        // Casts from the camera toward the fish against the OceanGround layer for up to 100 units.
        // The fish counts as covered only if the ground hit is closer than the fish.
        if (Physics.Raycast(cameraPos, direction, out hitInfo, 100f, mask))
        {
            float distance1 = Vector3.Distance(cameraPos, hitInfo.point);
            float distance2 = Vector3.Distance(cameraPos, entity.Transform.position);
            if (distance1 < distance2)
            {
                return true;
            }
        }
        return false;
    }

    public void __CheckHuntingFood()
    {
        MyselfEntity entity = OceanWorldManager.GetInstance().MyselfEntity;
        if (entity == null) return;
        // Outside "Transform" it returns before either call, so the food list is left unchanged.
        if (entity.CurrentMotionState != "Transform") return;
        FishFlockEntity fishEntity = theEntity;
        CreatureEntityManager manager = Core.TSingleton<CreatureEntityManager>.GetInstance();
        if (fishEntity.HaveFishElement() && fishEntity.IsNearMyselfPlayer()
            && fishEntity.IsInView() && !fishEntity.BeEaten())
        {
            manager.AddFoodTipsFish(theEntity.ModelName, fishEntity.UUID);
        }
        else
        {
            manager.RemoveFoodTipsFish(theEntity.ModelName, fishEntity.UUID);
        }
    }

    private void OnDestroy()
    {
        // Deleting the pending timer stops a callback from touching the animation and rigidbody
        // after destruction.
        if (aiTimer != 0)
        {
            Core.TimerHeap.DelTimer(aiTimer);
            aiTimer = 0;
        }
    }

    /// <summary>
    /// Idle and move phases schedule each other in a loop: idle lasts one "Relax" clip, and moving
    /// lasts a random move time.
    /// </summary>
    private void PlayIdle()
    {
        isMoving = false;
        m_animation.Play("Relax");

        theEntity.Rigidbody.freezeRotation = true;
        aiTimer = Core.TimerHeap.AddTimer((uint)(idleLength * 1000), 0, () =>
        {
            PlayMove();
        });
    }

    private void PlayMove()
    {
        isMoving = true;
        m_animation.Play("Running");
        theEntity.Rigidbody.freezeRotation = false;
        // Only the X and Z axes stay frozen, so physics can turn the fish around Y alone.
        theEntity.Rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
        aiTimer = Core.TimerHeap.AddTimer((uint)(theEntity.GetRandomMoveTime() * 1000), 0, () =>
        {
            PlayIdle();
        });
    }

    private void OnCollisionEnter(Collision collision)
    {
        // When a ground fish touches the ground, it gets the same yaw-only constraints and its
        // rotation is reset to identity.
        if (theEntity.IsGroundMove() && collision.gameObject.layer == Common.Utils.GetLayerByName(LayerEnum.OceanGround))
        {
            theEntity.Rigidbody.freezeRotation = false;
            theEntity.Rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
            theEntity.Transform.rotation = Quaternion.identity;
        }
    }
}
