/*
 * Provides the actor base MonoBehaviour and a generic subclass that stores a typed entity and
 * returns it through the untyped GetEntity override, so callers can reach the entity without
 * knowing T.
 */
using Entity;
using UnityEngine;

public class ActorParent<T> : ActorParent where T : EntityParent
{
    #region Field
    private T m_theEntity;
    #endregion

    #region Function

    public T theEntity
    {
        get { return m_theEntity; }
        set { m_theEntity = value; }
    }

    public override EntityParent GetEntity()
    {
        return m_theEntity;
    }
    #endregion
}

public class ActorParent : MonoBehaviour
{
    #region Fields
    protected Animator m_animator;
    #endregion

    #region Functions
    public virtual EntityParent GetEntity()
    {
        return null;
    }

    protected virtual void Awake() { }

    protected virtual void Update() { }

    public virtual void Release() { }
    #endregion
}
