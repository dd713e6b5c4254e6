using Entity;
using UnityEngine;

/// <summary>
/// An empty class whose only member is the default constructor.
/// </summary>
public class ActorMyself
{}
