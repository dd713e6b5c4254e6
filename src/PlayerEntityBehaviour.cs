/*
 * Gives other code holding this GameObject a place to store and read its PlayerEntity and
 * Rigidbody through plain properties.
 */
using UnityEngine;

public class PlayerEntityBehaviour : MonoBehaviour {
    private Entity.PlayerEntity m_entity;
    public Entity.PlayerEntity Entity {
        get { return m_entity; }
        set { m_entity = value; }
    }

    private Rigidbody rigidbody;
    public Rigidbody Rigidbody {
        get {return rigidbody; }
        set { rigidbody = value; }
    }
}
