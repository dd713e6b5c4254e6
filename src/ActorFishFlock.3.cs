/*
 * The members are placeholders: the two void methods do nothing, and IsBeCovered returns false for
 * any flock, null included.
 */
using Entity;
using UnityEngine;

public class ActorFishFlock
{
    public void __CheckHuntingFood()
    { }

    public void Init(float aLiveTime, Vector3 aBornPosition)
    { }

    public bool IsBeCovered(FishFlockEntity aFishFlock)
    {
        return false;
    }
}
