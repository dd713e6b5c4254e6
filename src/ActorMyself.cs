/*
 * Binds ActorMyself to MyselfEntity as a concrete subclass with no members.
 */
using UnityEngine;

public class ActorMyself : ActorMyself<MyselfEntity>
{
}
