/*
 * Loads grid layouts from text assets and spawns box and goal objects for the current level.
 * shipCam's Awake parses each TextAsset into a levelPos. OnEnable reads Globals.game_sokobanLevel,
 * clones allBox[k] at every position in row k, and places one pepper at the goal. It then advances
 * that shared index, wrapping to 0 after the last file. A grid cell (x,y) maps to world x =
 * anchor.x + x*boxSize.x and z = anchor.z + y*boxSize.y.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class levelPos {

	public Array allPos;
	public Vector2 goalPos;

	public levelPos(){
		allPos = new Array();
		goalPos = Vector2.zero;
		
	}


	/// <summary>
	/// Each of the first four lines opens a new row in allPos, even if it holds no pairs.
	/// Space-separated tokens that contain a comma are read as integer x,y. Line index 4 sets
	/// goalPos instead, so its last pair wins. Lines after index 4 keep appending to the fourth
	/// row.
	/// </summary>
	public virtual void init(TextAsset txtFile)
	{
		if(!txtFile) return ;
		string[] lines = txtFile.text.Split("\n"[0]);
		
		Array list  = null;
		
		for(int k=0; k < lines.Length; k++)
		{
			string str = lines[k];
			
			int start = str.IndexOf("//");
			if(start != -1)
				str = str.Substring(0,start);
			//strip comments 
			
			//new array row for each of the first 4 lines
			if(k<4) {
				list = new Array();
				allPos.Push(list);
			}
			if(!str.Contains(",")) 	continue;
			string[] args = str.Split(" "[0]);
			 
			foreach(string arg in args){
				if(!arg.Contains(",")) continue;
				string[] t = arg.Split(","[0]);
				string x = t[0];
				string y = t[1];
				
				Vector2 thePos = new Vector2(UnityBuiltins.parseInt(x), UnityBuiltins.parseInt(y));
				
				if(k != 4)
					list.Push(thePos);
				else 
					goalPos = thePos;
				 
			}
		}
			
	}

}

[System.Serializable]
public class shipCam : MonoBehaviour {

	public GameObject[] allBox ;
	public GameObject pepper ;
	public Vector3 anchor ;//bottomLeft;
	public Vector2 boxSize;

	public TextAsset[] levelFile;

	Array levelData  = new Array();

	GameObject oneBox  ;
	/// <summary>
	/// Euler rotation per row index, applied to every clone of the matching allBox prefab.
	/// </summary>
	Vector3[] boxRot = {
			new Vector3(90,0,0), new Vector3(270, 0, 0), Vector3.zero,	new Vector3(90,0,0) };


	public virtual void Awake(){
		for(int i=0; i< levelFile.Length; i++)
		{
			levelPos lev = new levelPos();
			lev.init(levelFile[i]);
			levelData.Push(lev);
		}
	}

	public virtual void OnEnable(){
		
		levelPos oneLevel = levelData[Globals.game_sokobanLevel] as levelPos;
		
		
		for(int k=0; k<4; k++){
			foreach(Vector2 v2 in (IEnumerable)oneLevel.allPos[k])
			{

				Vector3 v = new Vector3(anchor.x + v2.x * boxSize.x, allBox[k].transform.position.y , anchor.z + v2.y * boxSize.y);
				
				// Row 2 is shifted by half a cell on x, one cell on y and 1.4 cells on z; for
				// example, boxSize (2,2) adds (1,2,2.8).
				if(k==2) v+=new Vector3(boxSize.x /2 ,boxSize.y, boxSize.y *1.4f);
				
				oneBox = GameObject.Instantiate(allBox[k]) as GameObject;
				oneBox.transform.position = v;
				oneBox.transform.eulerAngles =  boxRot[k];
				oneBox.active = true;
			}
		}
		
		
		oneBox = GameObject.Instantiate(pepper) as GameObject;
		oneBox.transform.position = new Vector3(anchor.x + oneLevel.goalPos.x *boxSize.x, pepper.transform.position.y , anchor.z + oneLevel.goalPos.y * boxSize.y);
		oneBox.transform.eulerAngles = Vector3.zero;
		oneBox.active = true;
		
		
		//set next level
		if(Globals.game_sokobanLevel == (levelFile.Length-1))
			Globals.game_sokobanLevel = 0;
		else 
			Globals.game_sokobanLevel++;
	

	}
}
