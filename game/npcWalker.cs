/*
 * Adds random idling to NpcController: a walker reaching a waypoint may stop, then resumes after a
 * countdown.
 */
using UnityEngine;
using System;
using Boo.Lang;

[Serializable]
public class npcWalker : NpcController {
	
	public bool walkRandomly;
	public string idleAnim;
	public string walkAnim;

	public int idleTime = 1000;
	public float stopProb = 0.5f;
	
	int idleTimer;
	
	public override void Start () 
	{
		base.Start();
		idleTimer = idleTime;
		myActive = true;
	}
	
	public override void Update () {
		base.Update();
		if (!isMoving && walkRandomly) {
			// The timer drops by one per Update, so idleTime counts frames; 1000 at 60 fps is
			// about 17 seconds.
			idleTimer--;
			if (idleTimer <= 0) {
				idleTimer = idleTime;
				isMoving = true;
				if (walkAnim != null) animation.CrossFade(walkAnim);
				}
			}
		}
		
	public override void OnReachWayPoint(int ptn) {
		// With stopProb 0.5, about half of waypoint arrivals end in a stop.
		if (walkRandomly && UnityEngine.Random.Range(0f, 1f) < stopProb) {
			isMoving = false;
			if (idleAnim != null) animation.CrossFade(idleAnim);
			}
		}
}
