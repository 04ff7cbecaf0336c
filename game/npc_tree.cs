using UnityEngine;


[System.Serializable]



public class npc_tree : DialogController {
	
	public int treeSpec = 0;
	
	public override void Start (){
		
		
		// The park tree appears only after the drawing has been handed over. It has to be set
		// before base.Start runs.
		if(treeSpec == 1)
			gameObject.SetActiveRecursively(Globals.info_drawingTree);
		
		base.Start();
	
	}//remove or disable this,it will not active dialog again.
	
	
	
	//overide 0, common things
	public virtual void ShowNormalTree(){
		
		//time limit
		if(Globals.cHour > 10 && Globals.cHour < 15){
			state = 1;
		}
		else if(Globals.cHour > 18 || Globals.cHour < 6)
		{
			state=2;
		}
		else
			state = 0;//normal beautified;
		
	}
	
	
	public override void OnShowDialog(){
		
		//normal tree
		if(treeSpec == 0){
			ShowNormalTree();
		}
		//magic tree in park, after getting drawing
		else if(treeSpec == 1)
		{
			//not got drawing
			if(!Globals.info_drawingTree)
				state = 3;
			else if(!Globals.tool_bag)
				state = 4;
			else 
				state = 5;//get the evidence
		}
		else if(treeSpec == 2)
		{
			//cinnamon tree
			if(!Globals.info_cinnamonTree)
				ShowNormalTree();
			else if(!Globals.tool_cinnamon)
				state = 6;
			
			//after checking, become normal tree
			else
				state = 7;
		}
		
	}
	
	
	public override void OnCloseDialog(){
		
		if(state == 6){
			
			Globals.tool_cinnamon = true;
			
			Globals.SaveGame();
		}
		
		
	}
	
	public override void Update () {
		
		if(Globals.playerRegion == 0)
			myActive = true;
		else 
			myActive = false;

		base.Update();
		
		
	}
}
