/*
 * Bag pickup that moves Globals.bag through three steps while the drawing is known and the bag is
 * not yet owned. Start shows bag1 only at step 1. Each close advances the step. Step 1 also asks
 * Update to open a second dialog at once through restartDialog. Step 2 grants the bag, letter,
 * piece and ink, saves, and deactivates the object.
 */
using UnityEngine;


[System.Serializable]



public class tool_bag : DialogController {
	
	public GameObject bag1;
	
	public override void Start(){
		base.Start();

		
		//drawing, important
		if(Globals.info_drawingTree && !Globals.tool_bag)
		{
			//paper, drawing
			if(Globals.bag == 0)
			{
				mySetVisible(false, bag1);
				bag1.active = false;
			}
			//empty bag ready for picking stuff
			else if(Globals.bag == 1)
			{
				mySetVisible(true, bag1);
				bag1.active = true;
			}
			//full bag , after got some stuff
			else
			{
				mySetVisible(false, bag1);
				bag1.active = false;
			}
		}
		else
		{
			mySetVisible(false, bag1);
			bag1.active = false;
		}
		
	}
	
	public override void Update () {
		base.Update();
		
		
		if(restartDialog)
		{
			restartDialog = false;
				showDialog();
		}
		
	}
	
	public override void activate(){
		
		if(Globals.info_drawingTree && !Globals.tool_bag)
		     showDialog();
			
	}
	
	
	public override void OnShowDialog(){
			
				// The dialog state is the stored step, so a reload resumes on the same line.
				state = Globals.bag;
				
	}
	
	
	public override void OnCloseDialog(){
		
		switch(state){
			
		case 0:
			Globals.bag =1;
			
			mySetVisible(true, bag1);
			bag1.active = true;
			break;
			
		case 1:
			Globals.bag = 2;
			mySetVisible(false, bag1);
			bag1.active = false;
			
			//show second talk
			restartDialog = true;
			break;
		
		case 2:
			Globals.tool_bag = true;
			
			Globals.tool_letter = true;
			Globals.tool_piece = true;
			Globals.tool_ink = true;
			
			Globals.SaveGame();
			gameObject.active = false;
			break;
		 
			
		}
	}
	
}
