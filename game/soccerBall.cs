/*
 * Soccer ball that destroys itself once game_soccerOn is cleared. Each physics step it keeps its
 * shadow flat just above the ground beneath it, and each time it enters theDoor it adds one to the
 * static soccerControl.score.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class soccerBall : MonoBehaviour
{
	public Collider theDoor;

	public GameObject myShadow;

	public soccerBall ()
	{
	}

	public virtual void  Start ()
	{
		// pass
	}

	public virtual void  Update ()
	{
		if (!Globals.game_soccerOn) {
			Destroy(this.gameObject);
		}
	}

	public virtual void  FixedUpdate ()
	{
		myShadow.transform.position = new Vector3(transform.position.x, 0.0005f, transform.position.z);
		myShadow.transform.eulerAngles = new Vector3(- 90, 0, 0);
	}

	public virtual void  OnTriggerEnter (Collider other)
	{
		if (other == theDoor) {
			soccerControl.score++;
		}
	}

	public virtual void  Main ()
	{
		// empty
	}
}
