/*
 * Coasting to a stop: entry keeps the current speed as a budget (0.1 on land), plays the Run or
 * Swimming loop if it is not already playing and lets the local player move. Each Process step
 * moves the local player with the swimming movement and drains the budget by 3 per second. Once it
 * reaches zero the player goes to Transform if it is a fish, Drive if it is still driving, or
 * ADJUSTPLAYER otherwise. Exit stops movement again.
 */
using Entity;
using UnityEngine;

public class StateSwimmingSlowDown : IEntityState
{
    private float slowDownSpeed = 3;

    Vector3 rotateDirection;
    const float MaxVerticalAngle = 60.0f;

    private float startSpeed;
    private string m_lastEnityMotion;

    public void Enter(EntityParent entity, params object[] args)
    {
        m_lastEnityMotion = entity.CurrentMotionState;
        entity.CurrentMotionState = "SWIMMINGSLOWDOWN";
        startSpeed = entity.Speed;
		if(CustomScenesManager.GetInstance().IsOnLandScene()){
			// On land the budget is fixed at 0.1, so the slowdown lasts about 0.1 / 3, roughly
			// 0.033 seconds, whatever the speed was.
			startSpeed = 0.1f;
			if (entity.MecanimBehaviour.m_lastPlayAnimationKey != MecanimBehaviour.AnimationKey.Run)
				entity.MecanimBehaviour.PlayAnimation(MecanimBehaviour.AnimationKey.Run,true);
		}
		else {
			if (entity.MecanimBehaviour.m_lastPlayAnimationKey != MecanimBehaviour.AnimationKey.Swimming)
				entity.MecanimBehaviour.PlayAnimation(MecanimBehaviour.AnimationKey.Swimming,true);
		}
        if (entity is MyselfEntity)
        {
            MyselfEntity playerEntity = entity as MyselfEntity;
            playerEntity.NeedToMove = true;
        }
    }

    public void Process(EntityParent entity, params object[] args)
    {
        if (entity is MyselfEntity)
        {
            MyselfEntity myEntity = entity as MyselfEntity;

            // rotateDirection is rebuilt each step from the move input: forward input tilts about
            // x and sideways input turns about y.
            rotateDirection = Vector3.zero;
            if (Mathf.Abs(myEntity.MoveDirection.z) > 0)
            {
                rotateDirection.x = -myEntity.MoveDirection.z;
            }

            if (Mathf.Abs(myEntity.MoveDirection.x) > 0)
            {
                rotateDirection.y = myEntity.MoveDirection.x;
            }

            OceanCameraController cam = OceanCameraController.GetInstance();
            (entity as PlayerEntity).MoveForFSMForSwimming(entity);
            // With a starting Speed of 1.5 the budget reaches zero after 0.5 seconds of frames.
            startSpeed -= slowDownSpeed * Time.deltaTime;
        }

        // The state change below applies only to MyselfEntity.
        if (startSpeed <= 0f && entity is MyselfEntity)
        {
			MyselfEntity mySelfEnitiy = (entity as MyselfEntity);
            if (mySelfEnitiy.IsFish)
            {
                mySelfEnitiy.ChangeMotionState("Transform");
            }
            else if (mySelfEnitiy.IsDriveState)             //停止的时候还是驾驶状态
            {
				mySelfEnitiy.ChangeMotionState("Drive");
            }
            else
            {
                mySelfEnitiy.ChangeMotionState("ADJUSTPLAYER");
            }
        }
    }

    public void Exit(EntityParent entity, params object[] args)
    {
        if (entity is MyselfEntity)
        {
            MyselfEntity my = entity as MyselfEntity;
            my.NeedToMove = false;
        }
    }

    private void __RotateVertical(EntityParent en, Vector3 direction)
    {
        Vector3 euler = direction * en.RotateSeed * Time.deltaTime;
        en.Transform.rotation *= Quaternion.Euler(euler);
    }

    private void __Rotate(EntityParent en, Vector3 direction)
    {
        Vector3 euler = direction * en.RotateSeed * Time.deltaTime;
        Vector3 curAngle = en.Transform.rotation.eulerAngles;

        euler = (en.Transform.rotation * Quaternion.Euler(euler)).eulerAngles;
        // Euler x is mapped from 0–360 into −180–180 before clamping to ±60, so 350 becomes −10
        // and 300 becomes −60; roll is then cleared.
        euler.x = (euler.x >= 180) ? euler.x - 360 : euler.x;
        euler.x = Mathf.Clamp(euler.x, -MaxVerticalAngle, MaxVerticalAngle);
        euler.z = 0f;

        en.Transform.rotation = Quaternion.Euler(euler);
    }
}
