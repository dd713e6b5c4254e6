/*
 * Drives one fish inside a flock: it idles for a random time, then asks its FishFlockEntity for a
 * new local position and swims there in local space, repeating. Init must run first, because it
 * binds the transform and the flock, whose fishSchoolConfig supplies the idle-time and speed
 * ranges. OnUpdate dispatches on CurrentMotionState, while transitions go through a FishFSMMotion
 * kept apart from the base class FSM.
 */
using UnityEngine;

public class FishElementEntity : Entity.EntityParent
{
	private Entity.FishFSMMotion m_fsm = new Entity.FishFSMMotion();

	private FishFlockEntity m_fishFlock;

	private float m_localMoveSpeed = 1f;

	private Vector3 m_targetPosition;

	private Vector3 m_localMoveDirection = Vector3.zero;

	protected float m_curCurIdleTime;

	protected const float IdleDurationMin = 1f;

	protected const float IdleDurationMax = 3f;

	private const float Distance = 0.01f;

	public void Init(Transform tran, FishFlockEntity fishFlock)
	{
		m_fishFlock = fishFlock;
		Transform = tran;
		m_targetPosition = tran.localPosition;
		GameObject = tran.gameObject;
		// Random.Range with int bounds excludes 100, so roll is 0 to 99. Values 51 to 99 (49 of
		// 100) start idle, and the rest start moving.
		int roll = Random.Range(0, 100);
		if (roll > 50)
		{
			m_fsm.ChangeStatus(this, "IDLE");
			m_curCurIdleTime = Random.Range(m_fishFlock.fishSchoolConfig.LocalIdleMinTime, m_fishFlock.fishSchoolConfig.LocalIdleMaxTime);
		}
		else
		{
			m_fsm.ChangeStatus(this, "LOCALMOVE");
			m_targetPosition = m_fishFlock.GetNewLocalPositionInFishFlock(this);
			m_localMoveSpeed = Random.Range(m_fishFlock.fishSchoolConfig.LocalMoveSpeedMin, m_fishFlock.fishSchoolConfig.LocalMoveSpeedMax);
			// Records the starting heading, which __CheckLocalMoveAI compares against to detect
			// passing the target.
			m_localMoveDirection = m_targetPosition - Transform.localPosition;
		}
	}

	public override void OnUpdate(float deltaTime)
	{
		switch (CurrentMotionState)
		{
		case "IDLE":
			__CheckIdleAI(deltaTime);
			break;
		case "LOCALMOVE":
			__CheckLocalMoveAI(deltaTime);
			break;
		}
	}

	private void __CheckIdleAI(float deltaTime)
	{
		m_curCurIdleTime -= deltaTime;
		if (m_curCurIdleTime > 0f)
		{
			return;
		}
		Vector3 newLocalPositionInFishFlock = m_fishFlock.GetNewLocalPositionInFishFlock(this);
		// If the flock returns the same target, the fish stays idle and draws a fresh wait.
		if (newLocalPositionInFishFlock != m_targetPosition)
		{
			m_targetPosition = newLocalPositionInFishFlock;
			m_fsm.ChangeStatus(this, "LOCALMOVE");
			m_localMoveSpeed = Random.Range(m_fishFlock.fishSchoolConfig.LocalMoveSpeedMin, m_fishFlock.fishSchoolConfig.LocalMoveSpeedMax);
			m_localMoveDirection = m_targetPosition - Transform.localPosition;
		}
		else
		{
			m_curCurIdleTime = Random.Range(m_fishFlock.fishSchoolConfig.LocalIdleMinTime, m_fishFlock.fishSchoolConfig.LocalIdleMaxTime);
			m_fsm.ChangeStatus(this, "IDLE");
		}
	}

	private void __CheckLocalMoveAI(float deltaTime)
	{
		Vector3 toTarget = m_targetPosition - Transform.localPosition;
		Vector3 normalized = toTarget.normalized;
		Vector3 step = normalized * m_localMoveSpeed * Time.deltaTime;
		Transform.localPosition += step;
		// The dot turns negative once the fish overshoots. Starting at (0,0,0) with target
		// (1,0,0), the heading is (1,0,0); at (1.02,0,0) the normalized toTarget is (-1,0,0), so
		// the dot is -1 and the fish goes idle. At the exact target the normalized vector is zero,
		// so the dot is 0 and the fish also goes idle.
		float dot = Vector3.Dot(normalized, m_localMoveDirection);
		if (dot <= 0f)
		{
			m_curCurIdleTime = Random.Range(m_fishFlock.fishSchoolConfig.LocalIdleMinTime, m_fishFlock.fishSchoolConfig.LocalIdleMaxTime);
			m_fsm.ChangeStatus(this, "IDLE");
		}
	}
}
