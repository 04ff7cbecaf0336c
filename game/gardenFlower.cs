/*
 * Deactivates its whole object tree at start unless Globals.game_garden is 1.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class gardenFlower : MonoBehaviour
{
	public gardenFlower ()
	{
	}

	public virtual void  Start ()
	{
		if (Globals.game_garden != 1) {
			this.gameObject.SetActiveRecursively(false);
		}
	}

	public virtual void  Main ()
	{
		// empty
	}
}
