/*
 * Moves a GameObject in one of two modes: wandering between randomly picked points of a path list,
 * or chasing a target Transform. StartAutoMove and ChangeTargetPoint switch between the modes.
 * Update then moves the object along its local forward axis each frame and turns it toward the
 * current goal by a Lerp factor, totalTime, which grows each frame and is reset on every switch.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TrackMoveComp : MonoBehaviour
{
	public TrackMoveComp()
	{
	}

	private void Start()
	{
		// random is created here, so StartAutoMove and ChangeNextPoint need Start to have run
		// first.
		this.random = new System.Random(Guid.NewGuid().GetHashCode());
		this.trackMoveSpeed = 2f * this.moveSpeed;
	}

	private void Update()
	{
		if (this.isAutoMove)
		{
			base.transform.Translate(Vector3.forward * this.moveSpeed * Time.deltaTime);
			// The Lerp factor grows by a hundredth of elapsed time, so turning starts gentle and
			// strengthens. After 1 s it is 0.01, and Lerp treats any value from 1 upward as a full
			// snap.
			this.totalTime += Time.deltaTime / 100f;
			Quaternion to = Quaternion.LookRotation(this.curPathPoint - base.transform.position);
			base.transform.rotation = Quaternion.Lerp(base.transform.rotation, to, this.totalTime);
			// Once within 2 units of the point, a new point is picked.
			if (Vector3.Distance(this.curPathPoint, base.transform.position) < 2f)
			{
				this.ChangeNextPoint();
			}
		}
		if (this.isTrackMove)
		{
			Vector3 forward = Vector3.forward;
			Vector3 direction = this.moveTarget.position - base.transform.position;
			// Tracking turns ten times faster than wandering and moves at trackMoveSpeed, which is
			// 6 with the default moveSpeed.
			this.totalTime += Time.deltaTime / 10f;
			Quaternion to2 = Quaternion.LookRotation(this.moveTarget.position - base.transform.position);
			base.transform.rotation = Quaternion.Lerp(base.transform.rotation, to2, this.totalTime);
			base.transform.Translate(forward * this.trackMoveSpeed * Time.deltaTime);
		}
	}

	public void StartAutoMove(List<Vector3> pathPointList)
	{
		this.pathList = pathPointList;
		this.curPointIndex = this.random.Next(0, this.pathList.Count);
		this.curPathPoint = this.pathList[this.curPointIndex];
		this.isAutoMove = true;
		this.isTrackMove = false;
		this.totalTime = 0f;
	}

	public void ChangeNextPoint()
	{
		this.isTrackMove = false;
		this.isAutoMove = true;
		int num = this.random.Next(0, this.pathList.Count);
		// If the roll repeats the current index, the method rerolls by recursion. With a single
		// point, index 0 is accepted.
		if (num != this.curPointIndex || this.pathList.Count < 2)
		{
			this.curPointIndex = num;
			this.curPathPoint = this.pathList[this.curPointIndex];
			this.totalTime = 0f;
		}
		else
		{
			this.ChangeNextPoint();
		}
	}

	public void ChangeTargetPoint(Transform food)
	{
		this.isAutoMove = false;
		this.isTrackMove = true;
		this.totalTime = 0f;
		this.moveTarget = food;
	}

	private List<Vector3> pathList;

	private Transform moveTarget;

	private Vector3 curPathPoint;

	private int curPointIndex;

	private System.Random random;

	private bool isAutoMove;

	private bool isTrackMove;

	private float totalTime;

	private float moveSpeed = 3f;

	private float trackMoveSpeed;
}
