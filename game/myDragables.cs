/*
 * Jigsaw piece that records its authored local position in Start, scatters to a random spot, and
 * can be dragged with the mouse or the first touch. When released within matchDist of that
 * position it snaps there and locks. The static selectedID lets only one piece be held at a time
 * across all pieces. Each lock increments a global counter, and reaching the piece count marks the
 * puzzle solved. While Globals.game_puzzle_show is false, pieces are hidden and ignore input.
 */
using UnityEngine;

[System.Serializable]
public class myDragables : MonoBehaviour {
	public bool selected = false;
	public int myID = 0;
	/// <summary>
	/// Shared by every piece: the myID of the held piece, or -1 when none is held.
	/// </summary>
	public static int selectedID = -1;	
	
	private Vector3 myHitPos=Vector3.zero;
	private bool locked;
	/// <summary>
	/// Release distance, in local units, below which the piece snaps home.
	/// </summary>
	private float matchDist=0.5f;
	public Camera mainCamera;
	private Collider self;
	private Vector2 lastPos=Vector2.zero;
	
	/// <summary>
	/// Cached visibility; SetVisible touches renderers only when the requested value differs.
	/// </summary>
	private bool _visible=true;
	
	public AudioClip npcSnd;


	public virtual void Start() {
		if(mainCamera == null)
		{
			mainCamera = FindCamera();
		}
		self = GetComponent<Collider>();
		// The authored local position is the target spot.
		myHitPos=transform.localPosition;
		locked=false;
		// After visibility is synced, the piece is scattered: the integer overload gives x as -2,
		// -1, 0 or 1, and y is a float in [-1.4, 1.2].
		SetVisible(Globals.game_puzzle_show);
		if (!locked)
			transform.localPosition=new Vector3(Random.Range(-2,2),Random.Range(-1.4f,1.2f),0.2f);
	}
	/// <summary>
	/// Returns the mouse position when there are no touches, otherwise the first touch with z set
	/// to 0.
	/// </summary>
	public virtual Vector3 GetFingerLoc() {
		return 
		(Input.touches.Length<=0) ?
						Input.mousePosition:
						new Vector3(Input.touches[0].position.x,Input.touches[0].position.y,0);
	}

public virtual void Update () {

	if (!Globals.game_puzzle_show) {
		SetVisible(Globals.game_puzzle_show);
		return;
	}


	SetVisible(Globals.game_puzzle_show);
	if (locked) {
		return;
	}
	
	// Skips input while an immediate-mode GUI control owns the pointer, so GUI clicks do not grab
	// pieces.
	if(GUIUtility.hotControl!=0)
			return;

	RaycastHit hit;
	
	// Only one branch runs per frame, tested in the order press, release, then held.
	if ((Input.GetMouseButtonDown(0) || (Input.touchCount>0 && Input.touches[0].phase==TouchPhase.Began )))
	{
		if(!selected && (selectedID==-1))
		{
			// Picks the piece only if a ray from the pointer hits its own collider within 100
			// units and no other piece is held.
			if(self.Raycast(mainCamera.ScreenPointToRay(GetFingerLoc()),out hit,100))
			{
				selected=true;
				selectedID=myID;
			}
		}
	}else if ((Input.GetMouseButtonUp(0) ||(Input.touches.Length >0 && Input.touches[0].phase==TouchPhase.Ended )))
	{
		if(!selected)
			return;
		selected=false;
			if (selectedID==myID)
				selectedID=-1;
			// Example: a release 0.3 units from home locks and snaps the piece; at 0.6 it stays
			// loose and can be picked up again.
			if (Vector3.Distance(transform.localPosition,myHitPos)<matchDist)
			{
				locked=true;
				if (Globals.soundSW && npcSnd && audio)
					audio.PlayOneShot(npcSnd);
				Globals.game_puzzle_pieceLocked++;
				// When the last piece locks, the puzzle flag is set and the piece tool is cleared.
				if (Globals.game_puzzle_pieceLocked>=Globals.game_puzzlePieceCount) {
					Globals.game_puzzle=true;
					Globals.tool_piece=false;
				}
				transform.localPosition=myHitPos;
			}
	}else if ((Input.GetMouseButton(0) || (Input.touches.Length>0 && Input.touches[0].phase==TouchPhase.Moved )))
	{
		if(!selected)
			return;
		Vector3 mousePos = GetFingerLoc();
		// Keeps the pointer 20 pixels inside the screen edges; z 0.22 is the depth passed to
		// ScreenToWorldPoint.
		mousePos=new Vector3(Mathf.Clamp(mousePos.x,20,Screen.width-20),
		Mathf.Clamp(mousePos.y,20,Screen.height-20),0.22f);
		Vector3 targetPos = mainCamera.ScreenToWorldPoint(mousePos);
		Vector3 pos = transform.position;
		// Only x and z follow the pointer; y is unchanged.
		pos.x=targetPos.x;
		transform.position=pos;
		pos = transform.position;
		pos.z=targetPos.z;
		transform.position=pos;
}
}


/// <summary>
/// Uses the object's own camera component if present, otherwise Camera.main.
/// </summary>
public virtual Camera FindCamera () {
	if(camera)
		return camera;
	else
		return Camera.main;
}
public virtual void SetVisible(bool visible){
	if (visible==_visible)
		return;
		
	_visible=visible;
	Renderer[] rs = gameObject.GetComponentsInChildren<Renderer>();
	foreach(Renderer r in rs){
		r.enabled=visible;
	}
}
}
