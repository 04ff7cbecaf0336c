/*
 * A book that slides out along local x when toggled. OnActivate works only while info_isAllowOpen
 * is set and the book door is closed. It flips this book's entry in info_openBooks and opens the
 * door when every entry equals info_keyBooks.
 */
using UnityEngine;

[System.Serializable]
public class obj_book : ObjController {
	
	public int book_id;
	private Vector3 originalPos;
	private bool isOpen = false;
	private float Xmove = 0;
	private float targetXmove = 0.06f;
	private float openXmove = 0.06f;
	
	public override void  Start (){
		originalPos = transform.localPosition;
		base.Start();
	}
	
	
	public override void  Update (){
		if(isOpen){
			// While the book is open, a change to the shared array from elsewhere can close it.
			isOpen = Globals.info_openBooks[book_id];
			targetXmove = openXmove;
		}else{
			targetXmove = 0;
		}
		
		if (Xmove != targetXmove){
			// Moves 10% of the remaining gap each frame; opening from 0 gives 0.006, then 0.0114.
			Xmove += ((targetXmove - Xmove) * 0.1f);
			Vector3 lp = transform.localPosition;
			lp.x = originalPos.x + Xmove;
			transform.localPosition = lp;
		}
	}
	
	public override void OnActivate(){
		if(Globals.info_isAllowOpen && !Globals.info_bookDoorOpen){
			isOpen = !isOpen;
			Globals.info_openBooks[book_id] = isOpen;
			int i;
			for(i=0;i<Globals.info_openBooks.Length;i++){
				if(Globals.info_openBooks[i] != Globals.info_keyBooks[i])
					break;
			}
			if(i == Globals.info_openBooks.Length)
				Globals.info_bookDoorOpen = true;
		}
	}
}
