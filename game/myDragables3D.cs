/*
 * Makes a jigsaw piece that can be dragged with the mouse or first touch, dropped under physics,
 * and snapped into place when released near where it started. The static selectedID allows only
 * one piece to be held at a time. Each snap raises Globals.game_chinaJigsawPieceLocked, and
 * reaching 14 marks the puzzle done.
 */
using UnityEngine;

public class myDragables3D : MonoBehaviour{

	public bool selected=false;
	[System.NonSerialized] 
	public static int selectedID=-1;
	public int myID=0;
	Vector2 myHitPos=Vector2.zero;
	Vector3 myHitPosFin=Vector3.zero;        // for 3D
	Vector3 myHitRot=Vector3.zero;
	bool locked=false;
	float matchDist=0.04f;
		
	public 	Camera mainCamera;
	Collider self;

	Vector3 lastPos=Vector3.zero;
	bool _visible=true;

	Vector2 lp=Vector2.zero;
	public AudioClip npcSnd;
	float minY;

	// Use this for initialization
	public virtual void Start () {
		if (mainCamera == null) mainCamera = FindCamera();
		self=(Collider)this.GetComponent(typeof(Collider));
		myHitPos=new Vector2(this.transform.localPosition.x,this.transform.localPosition.y);
		// The starting local pose is the solved pose, and turning gravity on lets the piece fall
		// away from it.
		myHitPosFin=this.transform.localPosition;
		myHitRot=this.transform.localEulerAngles;
		this.rigidbody.useGravity=true;

	}
	
	public virtual Vector3 GetFingerLoc() {
		if (Input.touches.Length <= 0) return Input.mousePosition;
		else return new Vector3(Input.touches[0].position.x,Input.touches[0].position.y,0);
	}

	// Update is called once per frame
	public virtual void Update () {
		if (!Globals.game_chinaJigsawOn)
		   	SetVisible(false);
		
		else {
			SetVisible(true);
			if (locked) return;
		// A nonzero hotControl means a GUI control has the pointer, so the press is left to it.
		if (GUIUtility.hotControl!=0) return;
		if (Input.GetMouseButtonDown(0) || Input.touchCount>0 && Input.touches[0].phase==TouchPhase.Began) {
			RaycastHit rch=new RaycastHit();
			if (!selected && selectedID==-1 && self.Raycast(mainCamera.ScreenPointToRay(GetFingerLoc()),out rch, 100)) { 
				selected=true;
				selectedID=myID;
				this.rigidbody.useGravity=false;
				this.rigidbody.isKinematic=true;
				this.transform.localEulerAngles=myHitRot;
			}
		} else if (Input.GetMouseButtonUp(0) || Input.touches.Length>0 && Input.touches[0].phase == TouchPhase.Ended) {
				if (!selected) return;
				selected=false;
				if (selectedID==myID) selectedID=-1;
				// Snaps only within 0.04 local units: released 0.03 away it locks, while 0.05 away
				// it falls again under physics.
				if (!(Vector3.Distance(transform.localPosition,myHitPosFin)<matchDist)) { 
						this.rigidbody.useGravity=true;
						this.rigidbody.isKinematic=false;
						return;
				}
				locked=true;
				if (Globals.soundSW && npcSnd && audio) audio.PlayOneShot(npcSnd);
				this.rigidbody.useGravity=false;
				Globals.game_chinaJigsawPieceLocked++;
				this.transform.localPosition=myHitPosFin;
				this.transform.localEulerAngles=myHitRot;
			Globals.DBG(Globals.game_chinaJigsawPieceLocked+"  hit:"+myID);
				if (Globals.game_chinaJigsawPieceLocked>=14) Globals.game_chinaJigsaw=1;
		} else if (Input.GetMouseButton(0) || Input.touches.Length>0 && Input.touches[0].phase == TouchPhase.Moved) {
				if (!selected) return;
				Vector3 pos=GetFingerLoc();
				// Keeps the pointer 20 pixels inside the screen edges and places the piece 0.96
				// world units in front of the camera.
				pos=new Vector3(Mathf.Clamp(pos.x,20,Screen.width-20),Mathf.Clamp(pos.y,20,Screen.height-20),0.96f);
				Vector3 scrpos=mainCamera.ScreenToWorldPoint(pos);
				transform.position=scrpos;
				}

			}		// game on;
	}

	
	public virtual Camera FindCamera(){
		if (camera) return camera;
		else return Camera.main;
	}
	
	public virtual void SetVisible(bool visible){
		// Skips repeat calls so the renderers are not gathered every frame. Only renderers are
		// toggled, not colliders.
		if (visible==_visible) return;
		_visible=visible;
		Renderer[] RList=this.gameObject.GetComponentsInChildren<Renderer>();
		foreach (Renderer r in RList) r.enabled=visible;
		return;
	}



}
