/*
 * Hunting state for a transformed player chasing a fish: entry takes the prey from args[0] and
 * sets the diving and top hunting speeds from the target creature config. It also builds a raycast
 * scale from the fish's BoxCollider, which each Process step passes to HuntingMove.
 */
using Entity;
using UnityEngine;

public class StateHunting : IEntityState
{
    Vector3 raycastScale = Vector3.one;

    public void Enter(EntityParent entity, params object[] args)
    {
        entity.CurrentMotionState = "Hunting";
        PlayerEntity playerEntity = (PlayerEntity)entity;
        playerEntity.FoodEntity = (FishEntity)args[0];
        float speed = playerEntity.TargetCreatureConfig.QuickDivingSpeed;
        playerEntity.HuntingMaxSpeed = speed / 1000.0f;

        playerEntity.Speed = playerEntity.TargetCreatureConfig.DivingSpeed / 1000.0f;

        //射线的 Z *2
        BoxCollider boxCollider = playerEntity.FishGo.GetComponent<BoxCollider>();
        // A collider size of (1, 0.5, 3) gives a scale of (1, 0.5, 6); x stays at 1 from
        // Vector3.one.
        var scaleZ = boxCollider.size.z * 2.0f;
        var scaleY = boxCollider.size.y * 1f;
        raycastScale.z = scaleZ;
        raycastScale.y = scaleY;
    }

    public void Process(EntityParent entity, params object[] args)
    {
        PlayerEntity playerEntity = entity as PlayerEntity;
        playerEntity.HuntingMove(raycastScale);
    }

    public void Exit(EntityParent entity, params object[] args)
    {
    }
}
