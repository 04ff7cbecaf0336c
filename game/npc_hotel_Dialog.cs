/*
 * Hotel NPC usable only in region 2. Setting Globals.hotel to 1 makes it walk to waypoint 0, where
 * it stops once and opens its dialog; showing the puzzle later makes it walk on from waypoint 0 to
 * waypoint 2. OnShowDialog picks a state from money and quest flags in priority order, and
 * OnCloseDialog applies that state's purchase, reward or flag.
 */
using UnityEngine;

[System.Serializable]
public class npc_hotel_Dialog : DialogController {

/// <summary>
/// Set on the first arrival at waypoint 0, so the stop-and-talk runs only once.
/// </summary>
bool once;
/// <summary>
/// Last waypoint reached, or -1 before any.
/// </summary>
int currentPtn=-1;

override
	public void Update () {
	if (Globals.hotel==1 && !once) {
		isMoving=true;
		animation.Play("hotel_walk");
	}else if (currentPtn==0 && Globals.game_puzzle_show) {
		isMoving=true;
		animation.Play("hotel_walk");
	}
	if (Globals.playerRegion==2)
		myActive=true;
	else
		myActive=false;
	base.Update();
}

override
	public void OnReachWayPoint (int ptn) {
	Globals.DBG("WPT:"+ptn);
	currentPtn=ptn;
	if (ptn==0 && !once) {
		once=true;
		isMoving=false;
		animation.Play("hotel_idle");
		base.activate();
	}else if (ptn==2) {
		isMoving=false;
		animation.Play("hotel_idle");
	}
}

override
	public void OnShowDialog () {
	Globals.DBG("state="+state+":"+Globals.hotel);
	if (Globals.hotel==1) {
		state=0;
	}else if (Globals.hotel==0) {
		// Example: money 250 with the check owed gives state 1 and leaves 50; money 150 falls
		// through to the later tests.
		if (Globals.money>=200 && Globals.info_literInformTellAboutChang && !Globals.info_literCheckPaid) {
			state=1;
		}else if (Globals.money>=20 && !Globals.info_bunBought) {
			// With at least 20 money and no bun bought, state 3 sells one if food is needed, while
			// state 9 only talks.
			if (Globals.info_poorNeedFood)
				state=3;
			else
				state=9;
		}else if (Globals.info_cafeLiterGuest && !Globals.info_literCafeTime) {
			// From 17:00 to 18:59 the cafe-time dialog is state 5, otherwise state 4; both set the
			// same flag.
			if (Globals.cHour==17 || Globals.cHour==18)
				state=5;
			else
				state=4;
		}else if (Globals.info_hamGet) {
			// info_shipDish values 0, 1 and 2 map to states 6, 7 and 8; state 8 sets it to 3 and
			// pays 50.
			if (Globals.info_shipDish==0)
				state=6;
			else if (Globals.info_shipDish==1)
				state=7;
			else if (Globals.info_shipDish==2)
				state=8;
			else
				state=2;
		}else {
			state=2;
		}
	}
	Globals.DBG("Estate="+state);
}

override
	public void OnCloseDialog () {
	Globals.DBG("Cstate="+state);
	// States 2, 7 and 9 change nothing.
	switch (state) {
	case 0:
		Globals.hotel=0;
		break;
	case 1:
		Globals.money-=200;
		Globals.info_literCheckPaid=true;
		Globals.SaveGame();
		break;
	case 3:
		Globals.money-=20;
		Globals.tool_bun=true;
		Globals.info_bunBought=true;
		Globals.SaveGame();
		break;
	case 4:
	case 5:
		Globals.info_literCafeTime=true;
		Globals.SaveGame();
		break;
	case 6:
		Globals.info_shipDish=1;
		Globals.tool_hotelFish=true;
		Globals.SaveGame();
		break;
	case 7:
		break;
	case 8:
		Globals.info_shipDish=3;
		Globals.money+=50;
		Globals.SaveGame();
		break;
	}
}
}
