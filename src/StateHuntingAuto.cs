/*
 * Automatic hunting state: like manual hunting it sets HuntingMaxSpeed to QuickDivingSpeed divided
 * by 1000 and sizes the raycast from the fish's BoxCollider, but it takes no prey argument, leaves
 * Speed unchanged and drives HuntingAutoMove each step.
 */
using Entity;
using UnityEngine;

public class StateHuntingAuto : IEntityState
{
    Vector3 raycastScale = Vector3.one;

    public void Enter(EntityParent entity, params object[] args)
    {
        entity.CurrentMotionState = "HuntingAuto";
        PlayerEntity playerEntity = (PlayerEntity)entity;
        float speed = playerEntity.TargetCreatureConfig.QuickDivingSpeed;
        playerEntity.HuntingMaxSpeed = speed / 1000.0f;
        //射线的 Z *2
        BoxCollider boxCollider = playerEntity.FishGo.GetComponent<BoxCollider>();
        // The collider depth is doubled and its height kept, so only the z reach is lengthened.
        var scaleZ = boxCollider.size.z * 2.0f;
        var scaleY = boxCollider.size.y * 1f;
        raycastScale.z = scaleZ;
        raycastScale.y = scaleY;
    }

    public void Process(EntityParent entity, params object[] args)
    {
        PlayerEntity playerEntity = entity as PlayerEntity;
        playerEntity.HuntingAutoMove(raycastScale);
    }

    public void Exit(EntityParent entity, params object[] args)
    {
    }
}
