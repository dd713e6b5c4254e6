/*
 * Turns a player entity that has hit a wall toward a given direction, then returns it to its
 * transform, drive or swimming mode. Enter reads a wall normal, a target direction and an optional
 * exit callback from args, caches the rotation to reach, and starts the run or swim animation and
 * the detector effect. Process runs each frame, easing toward that rotation with roll removed
 * while moving forward, and switches state once the facing is close enough. Exit hides the effect
 * and fires the callback.
 */
using System;
using UnityEngine;

namespace Entity
{
    /// <summary>
    /// 人物撞墙
    /// </summary>
    public class StateCrashAriWall : IEntityState
    {
        Vector3 normal;
        Quaternion targetRotation;
        Vector3 targetDirection;
        /// <summary>
        /// Slerp factor per second: at 60 fps each frame covers about 2/60, roughly 3.3%, of the
        /// remaining angle, so the turn slows as it nears the target.
        /// </summary>
        float rotationSpeed = 2f;
        /// <summary>
        /// Cosine threshold for ending the turn; 0.99 corresponds to about 8.1 degrees between
        /// forward and target.
        /// </summary>
        const float StopRotateCosValue = 0.99f;
        const float StopCheckEffectCosValue = 0.85f;
        float amendmentSpeed = 30;//修正z轴
        /// <summary>
        /// Set only from args[2]; Exit runs it once and then clears it.
        /// </summary>
        System.Action exitCallback;

        public StateCrashAriWall()
        {

        }

        public void Enter(EntityParent entity, params object[] args)
        {
            entity.CurrentMotionState = "CrashAriWall";
            // args[0] and args[1] must box Vector3 values, or these casts throw.
            normal = (Vector3)args[0];
            targetDirection = (Vector3)args[1];

            // Only an argument list of exactly three entries supplies a callback.
            if(args.Length == 3)
            {
                exitCallback = (System.Action)args[2];
            }

            targetRotation = Quaternion.LookRotation(targetDirection);
            // The entity must be a PlayerEntity here and a MyselfEntity below. A driving player
            // keeps its current animation.
            PlayerEntity en = (PlayerEntity)entity;
            if (!en.IsDriveState)
            {
                if (Core.TSingletonM<CustomScenesManager>.GetInstance().IsOnLandScene())
                {
                    en.MecanimBehaviour.PlayAnimation(MecanimBehaviour.AnimationKey.Run, true);
                }
                else
                {
                    en.MecanimBehaviour.PlayAnimation(MecanimBehaviour.AnimationKey.Swimming, true);
                }
            }
            var myselfEn = (MyselfEntity)entity;
            myselfEn.ShowDetectorEffect();
        }

        public void Exit(EntityParent entity, params object[] args)
        {
            var myselfEn = ((MyselfEntity)entity);
            myselfEn.HideDetectorEffect();
            if(exitCallback != null)
            {
                exitCallback();
            }

            // Clearing it keeps a later two-argument Enter from replaying an old callback.
            exitCallback = null;
        }

        public void Process(EntityParent entity, params object[] args)
        {
            PlayerEntity player = (PlayerEntity)entity;
            Vector3 direction = entity.Transform.forward;
            // The dot product equals the cosine only for unit vectors; forward is one, so
            // targetDirection should be too.
            float cos = Vector3.Dot(direction, targetDirection);
            
            // Once facing is within the threshold, the next state is chosen by priority:
            // Transform, then Drive, otherwise SWIMMINGSLOWDOWN.
            if (cos >= StopRotateCosValue)
            {
                MyselfEntity myselfEn = ((MyselfEntity)entity);
                myselfEn.HideDetectorEffect();
                if (player.IsTransformState)
                {
                    entity.ChangeMotionState("Transform");
                }
                else if (player.IsDriveState)
                {
                    entity.ChangeMotionState("Drive");
                }
                else
                {
                     entity.ChangeMotionState("SWIMMINGSLOWDOWN");
                }

                return;
            }

            // Each frame slerps part way toward the cached rotation, then zeroes the Euler z so
            // the body never rolls.
            Quaternion targetRotate = Quaternion.Slerp(entity.Transform.rotation, targetRotation, rotationSpeed * Time.deltaTime);
            Vector3 euler = targetRotate.eulerAngles;
            euler.z = 0;
            entity.Transform.rotation = Quaternion.Euler(euler);

            // The entity keeps advancing along its current forward at its own speed while it
            // turns.
            player.CharacterCtrl.Move(player.Transform.forward * player.Speed * Time.deltaTime);
        }

        //修正z轴
        private void __AmendmentZ(EntityParent entity)
        {
            Debug.LogError("修正:"+ entity.Transform.rotation.eulerAngles);

            Quaternion temp = entity.Transform.rotation;
            Vector3 eur = temp.eulerAngles;
            eur.z = 0;
            Quaternion targetRotate = Quaternion.Slerp(entity.Transform.rotation, temp, amendmentSpeed * Time.deltaTime);


            entity.Transform.rotation = targetRotate;
            if (entity.Transform.rotation.eulerAngles.z <= 1)
            {
                temp = entity.Transform.rotation;
                eur = temp.eulerAngles;
                eur.z = 0;
                entity.Transform.rotation =Quaternion.Euler(eur);

                       var writeEn = (MyselfEntity)entity;
                if (writeEn.IsTransformState)
                {
                    entity.ChangeMotionState("Transform");
                }
                else
                {
                    entity.ChangeMotionState("SWIMMING");
                  
                }

            }

        }
    }

}
