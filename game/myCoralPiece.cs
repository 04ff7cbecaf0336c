/*
 * A draggable piece for the coral puzzle, driven by Globals.game_coral. Start records its local
 * position as the solved spot. Unless the puzzle is already solved (1), it hides the piece and
 * moves it off by (0.5, 0.25). Update handles mouse drags while game_coral is 3, and LateUpdate
 * handles touch drags whenever game_coral is nonzero. Dropping the piece within matchDist of the
 * solved spot snaps and locks it, sets game_coral to 1, clears tool_coral4 and saves. The static
 * selectedID lets only one piece be held at a time.
 */
using UnityEngine;

[System.Serializable]
public class myCoralPiece : MonoBehaviour
{
	public bool selected = false;
	public int myID = 0;
	/// <summary>
	/// Shared by all pieces; -1 means no piece is held.
	/// </summary>
	public static int selectedID = -1;
	Vector3 myHitPos = Vector3.zero;
	private bool locked = false;
	private float matchDist = 0.02f;
	private Camera mainCamera;
	private Vector2 lastPos = Vector2.zero;
	
	private bool _visible = true;
	
	public AudioClip npcSnd;

	// Use this for initialization
	public virtual void  Start ()
	{
		mainCamera = FindCamera();	
		// The starting local position is the target that a drag must reach again.
		myHitPos = transform.localPosition;
		SetVisible(Globals.game_coral == 1);
		if(Globals.game_coral != 1 && !locked){
			Vector3 lp = transform.localPosition;
			lp.x += 0.5f;
			transform.localPosition = lp;
			lp = transform.localPosition;
			lp.y += 0.25f;
			transform.localPosition = lp;
		}
	}
	
	// Update is called once per frame
	public virtual void  Update (){ 
		if(Globals.game_coral != 3)
			return;
		SetVisible(true);
		if(locked)
			return;
		
		float glow = Time.time*Mathf.PI;
		// Cos runs from -1 to 1, so the light pulses between 1.5 and 5.5 with a 2-second period.
		glow = Mathf.Cos(glow)*2 + 3.5f;
		light.intensity = glow;
		RaycastHit hit = new RaycastHit();
		Vector3 pos = Vector3.zero;;
		if(Globals.isKBD){
			if(Input.GetMouseButton(0)){ // down
				if(!selected){
					mainCamera = FindCamera();
					// The selectedID check stops a second piece from being grabbed while another
					// is held.
					if(selectedID == -1 && collider.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 100f)){
						selected = true;
						selectedID = myID;
						lastPos = Input.mousePosition;
					}
				}else{
					pos = new Vector2(Input.mousePosition.x-lastPos.x, Input.mousePosition.y-lastPos.y);
					Vector3 lp = transform.localPosition;
					// Mouse x moves the piece the opposite way at 1/1800 per pixel, and mouse y
					// adds 1/1000 per pixel. For example, 90 px right gives x -0.05.
					lp.x = lp.x - pos.x/1800;
					transform.localPosition = lp;
					lp = transform.localPosition;
					lp.y = lp.y + pos.y/1000;
					transform.localPosition = lp;
					if(Vector3.Distance(transform.localPosition, myHitPos) < matchDist){
						// Solving sets game_coral to 1, so Update returns early from then on and
						// LateUpdate keeps the piece shown but locked.
						locked = true;
						Globals.game_coral = 1;
						Globals.tool_coral4 = false;
						Globals.SaveGame();
						if(Globals.soundSW)
							if(npcSnd && audio)
								audio.PlayOneShot(npcSnd);
						transform.localPosition = myHitPos;
						selected = false;
						selectedID = -1;
					}
					// Resetting lastPos each frame makes each step a per-frame delta.
					lastPos = Input.mousePosition;
				}	
			}else{ // up
				if(selected){
					selected = false;
					selectedID = -1;
				}
			}
		}
	}
	
	public virtual void  LateUpdate (){ 
		if(Globals.game_coral == 0)
			return;
		SetVisible(true);
		if(locked)
			return;
		RaycastHit hit = new RaycastHit();
		Vector3 pos = Vector3.zero;
		if(! Globals.isKBD){
			for(int i=0;i<Input.touches.Length;i++){
				if(! selected){
					// Only a touch that begins on this collider selects the piece.
					if(selectedID == -1 && Input.touches[i].phase == TouchPhase.Began){
						if ( collider.Raycast(Camera.main.ScreenPointToRay(Input.touches[i].position), out hit, 100f)){
							selected = true;
							selectedID = myID;
							lastPos = Input.touches[i].position;
						}
					}
				}else{
					if(Input.touches[i].phase == TouchPhase.Moved){
						// The components are swapped: pos.x holds the y delta and pos.y the x
						// delta. The lines below undo the swap, so touch uses the same mapping as
						// the mouse.
						pos = new Vector2(Input.touches[i].position.y-lastPos.y, Input.touches[i].position.x-lastPos.x);
						Vector3 lp = transform.localPosition;
						lp.x = lp.x - pos.y/1800;
						transform.localPosition = lp;
						lp = transform.localPosition;
						lp.y = lp.y + pos.x/1000;
						transform.localPosition = lp;
						if(Vector3.Distance(transform.localPosition, myHitPos) < matchDist){
							locked = true;
							Globals.game_coral = 1;
							Globals.tool_coral4 = false;
							Globals.SaveGame();
							if(Globals.soundSW)
								if(npcSnd && audio)
									audio.PlayOneShot(npcSnd);
							transform.localPosition = myHitPos;
							selected = false;
							selectedID = -1;
						}
						lastPos = Input.touches[i].position;
					}else if(Input.touches[i].phase == TouchPhase.Ended){
						selected = false;
						selectedID = -1;
					}
				}
			}
		}
	}
	
	public virtual Camera FindCamera ()
	{
		// Uses this object's own camera component if it has one.
		if (! camera)
			return Camera.main;
		else
			return camera;
	}
	
	public virtual void SetVisible (bool visible)
	{
		// Unchanged values return early, so the renderers are not fetched each frame. _visible
		// starts true, so a first SetVisible(true) does nothing.
		if (visible == _visible)
			return;
		_visible = visible;
		Renderer[] renderers = gameObject.GetComponentsInChildren<Renderer>();
		for(int i=0;i<renderers.Length;i++)
			renderers[i].enabled = visible;
	}
}
