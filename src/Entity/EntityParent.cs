/*
 * Holds the shared state of a scene entity (identity, server record, model asset names, movement
 * speeds, capsule size, camp, config bean and Unity object references) and declares empty virtual
 * hooks for model creation, events, per-frame update, movement and hunting. Motion changes go
 * through an EntityFSMMotion created with each instance, while CurrentMotionState is a separate
 * string that starts at "IDLE". Teardown runs through ReleaseModel, which clears the finish
 * callback, calls RemoveEvent and then destroys GameObject, so a RemoveEvent override runs while
 * the object still exists.
 */
using System;
using UnityEngine;

namespace Entity
{
	public class EntityParent
	{
		/// <summary>
		/// Exposed both as this public field and through CreateFinishCallback; both read and write
		/// the same delegate.
		/// </summary>
		public Action<uint, EntityParent> m_createFinishCallback;

		private uint m_uuid;

		protected ulong serverId;

		private Scene.ViewAddPlayer m_serverData;

		private string m_name;

		private SexEnum m_sex;

		private string m_abName;

		private string m_modelName;

		/// <summary>
		/// Speed 5 and rotate speed 50 are the values in effect until the matching setters are
		/// called.
		/// </summary>
		private float m_speed = 5f;

		private float m_rotateSeed = 50f;

		private float m_rotation;

		private uint m_exp;

		private uint m_nextLevelExp;

		private uint m_curHp;

		private uint m_maxHp;

		private uint m_curMp;

		private uint m_maxMp;

		private bool m_immuneDizziness;

		private bool m_immuneCharm;

		private EntityType m_entityType;

		private EntityCampGroup m_campGroup;

		private float m_capsuleHeight = 1f;

		private float m_capsuleRadius = 0.5f;

		private ActorParent m_actor;

		private MecanimBehaviour m_mecanimBehaviour;

		/// <summary>
		/// One FSM per instance; ChangeMotionState passes this entity into it along with the new
		/// state name.
		/// </summary>
		protected EntityFSMMotion m_fsmMotion = new EntityFSMMotion();

		/// <summary>
		/// Within this class only the CurrentMotionState setter writes it, and ChangeMotionState
		/// does not touch it directly.
		/// </summary>
		private string m_currentMotionState = "IDLE";

		private AudioSource m_audioSource;

		private Transform m_transform;

		private GameObject m_gameObject;

		private Transform m_centerPointTrans;

		private OceanCreatureBean m_config;

		public Action<uint, EntityParent> CreateFinishCallback
		{
			get
			{
				return m_createFinishCallback;
			}
			set
			{
				m_createFinishCallback = value;
			}
		}

		public virtual void CreateModel()
		{
		}

		/// <summary>
		/// The callback is nulled first, so any later invoke through this entity finds null.
		/// RemoveEvent runs before Destroy, and Unity defers the actual destruction to the end of
		/// the frame.
		/// </summary>
		public virtual void ReleaseModel()
		{
			m_createFinishCallback = null;
			RemoveEvent();
			UnityEngine.Object.Destroy(GameObject);
		}

		protected virtual void AddEvent()
		{
		}

		protected virtual void RemoveEvent()
		{
		}

		public virtual void OnUpdate(float deltaTime)
		{
		}

		public virtual void OnChangeAnimatorState(bool isEnable)
		{
			// Assumes MecanimBehaviour and its m_animator are already assigned, and only toggles
			// the enabled flag.
			MecanimBehaviour.m_animator.enabled = isEnable;
		}

		public virtual void ChangeMotionState(string newState, params object[] args)
		{
			m_fsmMotion.ChangeStatus(this, newState, args);
		}

		public virtual void Move(Vector3 direction)
		{
		}

		public virtual void StartHunting(FishEntity en)
		{
		}

		public virtual void HuntingMove(Vector3 raycastScale)
		{
		}

		public virtual void HuntingAutoMove(Vector3 raycastScale)
		{
		}

		public virtual void HuntingRelease()
		{
		}

		public virtual void StopHunting(bool force)
		{
		}

		public bool IsDepressionAngle()
		{
			// Reads the config bean, so config must be set before calling. Only a value of exactly
			// 1 gives true; 0, 2 or any other value gives false.
			return config.DepressionAngle == 1;
		}

		public Scene.ViewAddPlayer ServerData
		{
			get
			{
				return m_serverData;
			}
			set
			{
				m_serverData = value;
			}
		}

		public ActorParent Actor
		{
			get
			{
				return m_actor;
			}
			set
			{
				m_actor = value;
			}
		}

		public virtual Transform Transform
		{
			get
			{
				return m_transform;
			}
			set
			{
				m_transform = value;
			}
		}

		public virtual GameObject GameObject
		{
			get
			{
				return m_gameObject;
			}
			set
			{
				m_gameObject = value;
			}
		}

		public virtual Transform CenterPointTrans
		{
			get
			{
				return m_centerPointTrans;
			}
			set
			{
				m_centerPointTrans = value;
			}
		}

		public OceanCreatureBean config
		{
			get
			{
				return m_config;
			}
			set
			{
				m_config = value;
			}
		}

		public uint UUID
		{
			get
			{
				return m_uuid;
			}
			set
			{
				m_uuid = value;
			}
		}

		public ulong ServerId
		{
			get
			{
				return serverId;
			}
			set
			{
				serverId = value;
			}
		}

		public string Name
		{
			get
			{
				return m_name;
			}
			set
			{
				m_name = value;
			}
		}

		public SexEnum Sex
		{
			get
			{
				return m_sex;
			}
			set
			{
				m_sex = value;
			}
		}

		public string AbName
		{
			get
			{
				return m_abName;
			}
			set
			{
				m_abName = value;
			}
		}

		public string ModelName
		{
			get
			{
				return m_modelName;
			}
			set
			{
				m_modelName = value;
			}
		}

		public float Speed
		{
			get
			{
				return m_speed;
			}
			set
			{
				m_speed = value;
			}
		}

		public float RotateSeed
		{
			get
			{
				return m_rotateSeed;
			}
			set
			{
				m_rotateSeed = value;
			}
		}

		public uint MaxMp
		{
			get
			{
				return m_maxMp;
			}
			set
			{
				m_maxMp = value;
			}
		}

		public EntityType EnityTypeValue
		{
			get
			{
				return m_entityType;
			}
			set
			{
				m_entityType = value;
			}
		}

		public EntityCampGroup CampGroup
		{
			get
			{
				return m_campGroup;
			}
			set
			{
				m_campGroup = value;
			}
		}

		public string CurrentMotionState
		{
			get
			{
				return m_currentMotionState;
			}
			set
			{
				m_currentMotionState = value;
			}
		}

		public MecanimBehaviour MecanimBehaviour
		{
			get
			{
				return m_mecanimBehaviour;
			}
			set
			{
				m_mecanimBehaviour = value;
			}
		}

		/// <summary>
		/// Returns the same FSM instance that ChangeMotionState drives.
		/// </summary>
		public EntityFSMMotion CurMotion => m_fsmMotion;

		/// <summary>
		/// Pass-through to AudioSourceComponent, so both properties read and write m_audioSource.
		/// </summary>
		public AudioSource AudioSource
		{
			get
			{
				return AudioSourceComponent;
			}
			set
			{
				AudioSourceComponent = value;
			}
		}

		public float BodyCapsuleRadius
		{
			get
			{
				return m_capsuleRadius;
			}
			set
			{
				m_capsuleRadius = value;
			}
		}

		public float BodyCapsuleHeight
		{
			get
			{
				return m_capsuleHeight;
			}
			set
			{
				m_capsuleHeight = value;
			}
		}

		public AudioSource AudioSourceComponent
		{
			get
			{
				return m_audioSource;
			}
			set
			{
				m_audioSource = value;
			}
		}

		/// <summary>
		/// The base versions always answer false; they are virtual so a subclass can supply a real
		/// test.
		/// </summary>
		public virtual bool IsNearMyselfPlayer()
		{
			return false;
		}

		public virtual bool IsInView()
		{
			return false;
		}
	}
}
