using UnityEngine;


[System.Serializable]

public class npc_sodier5_Dialog : DialogController {
	
	
	/// <summary>
	/// Values are 0 for not asked, 1 paid, 2 refused and 3 for not enough money. State 5 offers the
	/// payment and sets one of these.
	/// </summary>
	private int paid=0;//0, no process yes, 1 yes, 2 no
	
	//backup setting in destroy process
	
	public override void Awake(){
		
		// paid is kept in PlayerPrefs apart from the main save, so it survives a scene switch.
		if(PlayerPrefs.HasKey("cityOutGate_paid"))
			paid = PlayerPrefs.GetInt("cityOutGate_paid");
		
	}
	
	public override void saveState(){
		PlayerPrefs.SetInt("cityOutGate_paid", paid);
	}
	

	public override void OnShowDialog(){
		
		if(Globals.dress == 0)
			state = 0;
		
		//dress right with hat OK
		else if(!Globals.tool_pass)
		{
			state = 1;
		}

		//have pass , no cause
		else if(Globals.tool_pass && !Globals.info_cinnamonDemand){
			state = 2;
		}
		
		
		else if(Globals.tool_pass && Globals.info_cinnamonDemand)
		{
			if(paid == 0)
				state = 5;//got opportunity to pay
			else if(paid == 1)
				state = 3;//just pay , can go
			else if(paid == 2)
				state = 7;//reject to pay , give pass anyway
			else if(paid == 3)
				state = 6; //have no money , let go
		}

		else 
			state = 4;
		
		
	}
	
	
	
	public override void OnCloseDialog(){
		
		//after dlg we need reset player's position , "state" control is covering the acitvate for haven't update this "country wide update" shared by all dialogs.---!!!
		if(state != 3 && state != 5 && state != 6 && state != 7)			
			hero.transform.position = new Vector3(-12.5f, 1.24f, 0.4178515f);
		
		//plz wear hat
		if(state == 1)
		{
			Globals.info_gateNeedPass = true;
			Globals.SaveGame();
		}
		
		//need another pass , price, time limited etc
		else if(state == 2){
			Globals.info_gateNeedCause = true;
			Globals.SaveGame();
		}
		//pay
		else if(state == 3){
			
			Globals.tool_pass = false;
			
			Globals.tool_loveLetterSend = false;
			Globals.tool_loveLetterRejected = false;

			//reset the two flags for post-office letter
			
			Globals.tool_hotelFish = false;
			
			//for next city area setting
			Globals.SwitchScene2(Globals.s_CityIn);

		}
		else if(state == 5){
			// Payment happens only when money covers the price. If it does not, money is untouched
			// and paid becomes 3.
			if(lastBtn == 0 && Globals.money >= Globals.price_cityOut)
			{
				Globals.money -= Globals.price_cityOut;
				paid = 1;
			}
			else if(lastBtn == 0 && Globals.money < Globals.price_cityOut)
			 	paid = 3;
			else if(lastBtn == 1)
				paid = 2;
			
		}
		//rejected or no money--- let go anyway
		else if(state == 6 || state == 7){
			paid = 0;
			Globals.SwitchScene2(Globals.s_CityIn);
		}
			

		
		// Runs after every close, so every change to paid is stored.
		saveState();
		
	}
	
	
}
