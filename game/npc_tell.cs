/*
 * Runs an informant who sells a random missing hint for 3000. Closing state 0 collects the number
 * of every hint group with at least one unset Globals flag and picks one at random, or picks 13
 * when none is missing. That pick is then replaced by 14 when button 0 was chosen with under 3000
 * money, and by 15 for any other button.
 */
using UnityEngine;

[System.Serializable]
public class npc_tell : DialogController {
	
	private UnityScript.Lang.Array prepareStates;

	public override void Update (){
		
		base.Update();
		
		if (restartDialog){
			restartDialog = false;
			showDialog();
		}
		
	}

	public override void OnCloseDialog ()
	{
		switch (state){
			case 0:
				// The list is rebuilt on every request, so hints learned since the last visit drop
				// out.
				prepareStates = new UnityScript.Lang.Array();
				if (!Globals.info_poorTellPaperLoc || !Globals.info_poorInformBox) {
					prepareStates.Push(1);}
				
				if (!Globals.info_confirmPrisonLoc || !Globals.info_wineBottleBroken || !Globals.info_prisonGuardAway || !Globals.info_shinLongStory) {
					prepareStates.Push(2);}
				
				if (!Globals.info_gaoFuUseful || !Globals.info_gaoMapPiece) {
					prepareStates.Push(3);}
				
				if (!Globals.info_changHomeAdr) {
					prepareStates.Push(4);}
				
				if (!Globals.info_askLeeAboutChang) {
					prepareStates.Push(5);}
				
				if (!Globals.info_meetLee1st || !Globals.info_leeRoomPasswd || !Globals.info_changInGao) {
					prepareStates.Push(6);}
				
				if (!Globals.info_leeWhere) {
					prepareStates.Push(7);}
				
				if (!Globals.info_herbHearGaoPass || !Globals.info_shinlongBossHerbalEvent
					|| !Globals.info_afterShinlongDone || !Globals.info_afterHearGaoPass) {
					prepareStates.Push(8);}
				
				if (!Globals.info_gaoPaintingTrick || !Globals.info_gaoservantKnowsChinaboss || !Globals.info_gaoservantSayRules) {
					prepareStates.Push(9);}
				
				if (!Globals.info_gaoHireNews || !Globals.info_gaoservantLover || !Globals.info_gaoservantLoverWantMoreFromLee) {
					prepareStates.Push(10);}
				
				if (!Globals.info_gaofuBribeLiao ) {
					prepareStates.Push(11);}
				
				if (!Globals.info_pawnObjectSold || !Globals.info_pawnTransacted) {
					prepareStates.Push(12);}
				
				if (prepareStates.length == 0) state = 13; //show how to easily get all info by pay money.
				else {
					// Example: if only info_changHomeAdr and info_leeWhere are unset, the list is
					// [4, 7]. Random.Range(0, 2) with ints returns 0 or 1, which chooses 4 or 7.
					var idx = Random.Range(0,prepareStates.length);
					state = (int)prepareStates[idx];
				}
				
				if (lastBtn == 0){
					if (Globals.money < 3000){
						state = 14;
					}					
				}else state = 15;
				
				restartDialog = true;
				break;
			
			default:
				// For states 14 and 15 the two lines cancel and money stays the same. Every other
				// reply state, including 13, costs 3000 on close.
				if (state == 14 || state == 15) Globals.money += 3000;
				Globals.money -= 3000;
				
				state = 0;
				break;
		}
		
	}
}
