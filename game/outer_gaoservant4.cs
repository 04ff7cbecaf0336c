/*
 * Dialog character hidden while info_event011 is 2 that offers a paid choice, kept in PlayerPrefs
 * under gaoservant4_paid. Its shown state comes from game_truthEvent, is replaced by a paid-based
 * state once info_event014 is set, and becomes state 3 once info_event010 is set. Every close
 * writes the choice back.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class outer_gaoservant4 : DialogController
{
	/// <summary>
	/// 0 means no choice, 1 paid, 2 button 1 chosen and 3 too little money; OnShowDialog maps these
	/// to states 2, 4, 6 and 5.
	/// </summary>
	private int paid;

	public outer_gaoservant4 ()
	{
	}

	public virtual void  Awake ()
	{
		if (PlayerPrefs.HasKey("gaoservant4_paid")) {
			paid = PlayerPrefs.GetInt("gaoservant4_paid");
		}
	}

	public virtual void  saveState ()
	{
		PlayerPrefs.SetInt("gaoservant4_paid", paid);
	}

	public virtual void  Update ()
	{
		if (Globals.info_event011 == 2) {
			isVisible = false;
		} else {
			isVisible = true;
		}
		
		base.Update();
	}

	public override void  OnShowDialog ()
	{
		if (Globals.game_truthEvent == 1) {
			state = 1;
		} else {
			state = 0;
		}
		
		if (Globals.info_event014) {
			state = 2;
			
			if (paid == 0) {
				state = 2;
			} else if (paid == 1) {
				state = 4;
			} else if (paid == 2) {
				state = 6;
			} else if (paid == 3) {
				state = 5;
			}
		}
		
		if (Globals.info_event010) {
			state = 3;
		}
	}

	public override void  OnCloseDialog ()
	{
		switch (state) {
			case 0:
				// pass;
				break;
			
			case 2:
				// For example, with money 500 and a price of 1000, button 0 stores 3 and nothing
				// is deducted, so the next showing gives state 5.
				if (lastBtn == 0 && Globals.money >= Globals.price_treasureOut) {
					Globals.money -= Globals.price_treasureOut;
					paid = 1;
				} else if (lastBtn == 0 && Globals.money < Globals.price_treasureOut) {
					paid = 3;
				} else if (lastBtn == 1) {
					paid = 2;
				}
				
				// Auto activation stays on until state 4, 5 or 6 closes, and states 5 and 6 reset
				// the choice to 0.
				isAutoActivate = true;
				break;
			
			case 4:
				Globals.info_event010 = true;
				isAutoActivate = false;
				break;
			
			case 5:
			case 6:
				paid = 0;
				isAutoActivate = false;
				break;
		}
		
		saveState();
	}
}
