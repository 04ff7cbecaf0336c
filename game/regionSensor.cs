/*
 * Trigger that acts only for the object named theOne. On entry it sends the message named in snd
 * to the object named UI, and on exit it sends playBGM. Both objects are found by name once, in
 * Start.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class regionSensor : MonoBehaviour
{
	private GameObject mainMenu;

	private GameObject hero;

	public String snd;

	public regionSensor ()
	{
	}

	public virtual void  Start ()
	{
		mainMenu = GameObject.Find("UI");
		hero = GameObject.Find("theOne");
	}

	public virtual void  OnTriggerEnter (Collider other)
	{
		if (other.gameObject != hero) {
			return;
		}
		
		mainMenu.SendMessage(this.snd, 0);
	}

	public virtual void  OnTriggerExit (Collider other)
	{
		if (other.gameObject != hero) {
			return;
		}
		
		mainMenu.SendMessage("playBGM", 0);
	}

	public virtual void  Main ()
	{
		// empty
	}
}
