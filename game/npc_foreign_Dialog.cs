/*
 * NPC hidden until the bag is owned without clay, then shown and auto-activated once. Closing its
 * state 1 dialog sets the bill flag and sets Globals.hotel to 1, which starts the hotel NPC
 * walking, and this NPC walks off. At waypoint 2 it is hidden and deactivated.
 */
using UnityEngine;

[System.Serializable]
public class npc_foreign_Dialog : DialogController {

bool started;

override
	public void Start () {
	SetVisible(false);
	// Auto-activation waits until Update reveals the NPC.
	isAutoActivate=false;
	base.Start();
}

override
	public void OnShowDialog () {
	// The two branches are complementary, so the state is always set.
	if (!Globals.tool_bag || Globals.game_puzzle)
		state=0;
	else if (Globals.tool_bag && !Globals.game_puzzle)
		state=1;
}

override
	public void OnReachWayPoint (int ptn) {
	if (ptn==2) {
		SetVisible(false);
		this.gameObject.active=false;
	}
}

override
	public void OnCloseDialog () {
	if (state==1) {
		Globals.bill1=true;
		Globals.hotel=1;
		isMoving=true;
		isAutoActivate=false;
		animation.CrossFade("foreign_walk");
	}
}

override
	public void Update () {
	base.Update();
	if (!started && Globals.tool_bag && !Globals.tool_clay) {
		SetVisible(true);
		started=true;
		isAutoActivate=true;
		Globals.DBG("foreign update dialog");
	}
}
}
