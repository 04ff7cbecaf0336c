/*
 * Chooses the dialog state from Globals.info_shihAnswer and shows the question again when it
 * closes unanswered. Answer 1 leads to state 2, which clears the answer and moves the player to
 * targetPosition. Answer 2 leads to state 1, which only clears it.
 */
using UnityEngine;

[System.Serializable]
public class door_shih : TrigDialogController{
	public Transform targetPosition;//新角色的位置	
	//extends TrigController
	public override void Start(){
		base.Start();
		SetVisible1(false);
	}
	
	//overrided methods
	public override void OnShowDialog(){
		if(Globals.info_shihAnswer==1)
		{
			//label2
			state=2;
		}
		else if(Globals.info_shihAnswer==2)
		{
			//label1
			state=1;
		}
		else
		{
			//label0
			state=0;
		}
	}
	
	public override void OnCloseDialog(){
		if(state==0)
			{
				showDialog();
			}
			else if(state==1)
			{
				Globals.info_shihAnswer = 0;
			}
			else if(state==2)
			{
				Globals.info_shihAnswer = 0;
				Globals.SetNewPosition(targetPosition.position);
			}
	}
	
	
	public override void OnClickButton(int buttonId){
		
		// Button clicks only count in state 0. Any id other than 1 is stored as answer 2.
		if(state==0)
			{
				if(buttonId==1)
				{
					Globals.info_shihAnswer = 1;
				}
				else
				{
					Globals.info_shihAnswer = 2;
				}
			}
	}
}
