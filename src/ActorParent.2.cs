using Entity;
using UnityEngine;


/// <summary>
/// GetEntity always returns null and Release does nothing, so callers must handle a null entity.
/// </summary>
public class ActorParent
{
    public Entity.EntityParent GetEntity()
    {
        return null;
    }

    public void Release()
    { }
}
