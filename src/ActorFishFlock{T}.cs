/*
 * Generic flock actor that limits ActorParent to FishFlockEntity types and adds no members.
 */
using UnityEngine;

public class ActorFishFlock<T> : ActorParent<T> where T : FishFlockEntity
{
}
