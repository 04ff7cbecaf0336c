/*
 * Flower pickup that counts toward Globals.count_flower only while game_flower is 3; activation in
 * that stage plays the sound and hides this flower.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class obj_flower : DialogController
{
	public bool isFound;

	private bool sndDone;

	public AudioClip succSnd;

	public obj_flower ()
	{
	}

	public virtual void  playSnd (bool succ)
	{
		if (Globals.soundSW && succSnd && audio) {
			audio.PlayOneShot(succSnd);
		}
	}

	public virtual void  Start ()
	{
		base.Start();
		isFacing = false;
	}

	public virtual void  Update ()
	{
		if (isFound) {
			isVisible = false;
		} else {
			isVisible = true;
		}
		
		base.Update();
	}

	public override void  OnShowDialog ()
	{
		// The dialog state shown equals the current flower count.
		state = Globals.count_flower;
	}

	public override void  activate ()
	{
		if (Globals.game_flower == 3) {
			playSnd(true);
			base.activate();
		}
	}

	public override void  OnActivate ()
	{
		if (Globals.game_flower == 3) {
			// At count 5, one more pick raises the count to 6 but does not mark the flower found;
			// after that the count stops rising.
			if (Globals.count_flower > 5) {
				return;
			}
			
			Globals.count_flower++;
			if (Globals.count_flower <= 5) {
				isFound = true;
			}
		}
	}
}
