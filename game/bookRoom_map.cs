/*
 * Opens its own dialog once game_magic_stone reaches 1, using state 1 or 2 depending on
 * info_gaoMapPiece. Closing in state 0 moves the stone game to stage 2 and blocks saving, while
 * other states clear tool_mapStone.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class bookRoom_map : ObjDialogController
{
	[NonSerialized]
	public static bool isNearMap;

	public bookRoom_map ()
	{
	}

	public virtual void  Update ()
	{
		if (state == 0 && Globals.game_magic_stone == 1) {
			if (Globals.info_gaoMapPiece) {
				state = 1;
			} else {
				state = 2;
			}
			showDialog();
		}
		
		base.Update();
	}

	public override void  OnCloseDialog ()
	{
		if (state == 0) {
			isNearMap = true;
			Globals.game_magic_stone = 2;
			Globals.noSave = true;
		} else {
			Globals.tool_mapStone = false;
		}
	}
}
