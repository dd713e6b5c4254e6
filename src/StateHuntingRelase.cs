/*
 * Hunting release state: entry reads a bool from args[0] and keeps it, and every Process step
 * calls StopHunting with that flag until the state is left.
 */
using Entity;
using UnityEngine;

public class StateHuntingRelase : IEntityState
{
	Vector3 raycastScale = Vector3.one;
	bool forceStopHunting  = false;
	public void Enter(EntityParent entity, params object[] args)
	{
		entity.CurrentMotionState = "HuntingRelease";
		forceStopHunting  = (bool)args [0];
	}

	public void Process(EntityParent entity, params object[] args)
	{
		PlayerEntity playerEntity = entity as PlayerEntity;
		playerEntity.StopHunting (forceStopHunting);
	}

	public void Exit(EntityParent entity, params object[] args)
	{
	}
}
