/*
 * Draggable stone piece that is active only while Globals.game_magic_stone is 2. Its start
 * position is its target, and at start it is shifted 0.25 along x. The mouse moves it in Update
 * and touches move it in LateUpdate, in the x-z plane only. Within matchDist of the target it
 * snaps in, locks, plays a sound and later calls endGame, which returns the stage to 1, lifts the
 * save block and disables the camera.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class myMagicStone : MonoBehaviour
{
	public bool selected;

	public int myID;

	private Vector3 myHitPos;

	private bool locked;

	/// <summary>
	/// Snap radius in world units; because of the 0.25 start offset, the piece must be dragged back
	/// to within 0.02 of its start.
	/// </summary>
	private float matchDist;

	public Camera mainCamera;

	private Vector2 lastPos;

	private bool _visible;

	public AudioClip npcSnd;

	/// <summary>
	/// Static, so one value is shared by every piece.
	/// </summary>
	[NonSerialized]
	public static int selectedID = - 1;

	public myMagicStone ()
	{
		this.myHitPos = Vector3.zero;
		this.matchDist = 0.02f;
		this.lastPos = Vector2.zero;
		this._visible = true;
	}

	public virtual void  Start ()
	{
		if (mainCamera == null) {
			mainCamera = FindCamera();
		}
		
		myHitPos = transform.position;
		
		if (Globals.game_magic_stone == 0) {
			SetVisible(false);
		} else {
			SetVisible(true);
		}
		
		// locked is only set while dragging, after Start, so each piece begins 0.25 left of its
		// target.
		if (!locked) {
			Vector3 pos = transform.position;
			pos.x = pos.x - 0.25f;
			transform.position = pos;
		}
	}

	public virtual void  Update ()
	{
		if (Globals.game_magic_stone != 2) {
			return;
		}
		
		SetVisible(true);
		mainCamera.active = true;
		if (locked) {
			return;
		}
		
		RaycastHit hit = default(RaycastHit);
		Vector3 p = default(Vector3);
		
		// Mouse
		if (Globals.isKBD) {
			if (!Input.GetMouseButton(0)) {
				if (selected) {
					selected = false;
				}
			} else if (!selected) {
				if (collider.Raycast(mainCamera.ScreenPointToRay(Input.mousePosition), out hit, 100.0f)) {
					selected = true;
					Globals.DBG("Hit");
				}
			} else {
				// Converting at depth 1.2 from the camera gives a world point; only its x and z
				// are used, so the piece keeps its height.
				p = mainCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 1.2f));
				Vector3 pos = transform.position;
				pos.x = p.x;
				pos.z = p.z;
				transform.position = pos;
				if (Vector3.Distance(transform.position, myHitPos) < matchDist) {
					locked = true;
					transform.position = myHitPos;
					selected = false;
					if (Globals.soundSW && npcSnd && audio) {
						audio.PlayOneShot(npcSnd);
					}
					
					// Invoke calls endGame by name one second later; the touch path waits two.
					Invoke("endGame", 1);
				}
			}
		}
	}

	public virtual void  endGame ()
	{
		Globals.game_magic_stone = 1;
		Globals.noSave = false;
		mainCamera.enabled = false;
	}

	public virtual void  LateUpdate ()
	{
		if (Globals.game_magic_stone != 2) {
			return;
		}
		
		SetVisible(true);
		mainCamera.active = true;
		if (locked) {
			return;
		}
		
		RaycastHit hit = default(RaycastHit);
		Vector3 p = default(Vector3);
		
		// multi touch input
		if (!Globals.isKBD) {
			// Every touch in the frame is checked, so one touch can select the piece and another
			// can move it.
			for (int i = 0; i < Input.touches.Length; ++i) {
				Touch t = Input.touches[i];
				if (!selected) {
					if (t.phase == TouchPhase.Began && collider.Raycast(mainCamera.ScreenPointToRay(t.position), out hit, 100.0f)) {
						selected = true;
					}
				} else if (t.phase == TouchPhase.Moved) {
					p = mainCamera.ScreenToWorldPoint(new Vector3(t.position.x, t.position.y, 1.2f));
					Vector3 pos = transform.position;
					pos.x = p.x;
					pos.z = p.z;
					transform.position = pos;
					if (Vector3.Distance(transform.position, myHitPos) < matchDist) {
						locked = true;
						transform.position = myHitPos;
						selected = false;
						if (Globals.soundSW && npcSnd && audio) {
							audio.PlayOneShot(npcSnd);
						}
						
						Invoke("endGame", 2);
					}
				} else if (t.phase == TouchPhase.Ended) {
					selected = false;
				}
			}
		}
	}

	public virtual Camera FindCamera ()
	{
		return camera ? camera : Camera.main;
	}

	/// <summary>
	/// Returns early when the value is unchanged, so calling it every frame does not walk the
	/// renderers again.
	/// </summary>
	public virtual void  SetVisible (bool visible)
	{
		if (visible == _visible) {
			return;
		}
		
		_visible = visible;
		
		foreach (Renderer r in gameObject.GetComponentsInChildren<Renderer>() ) {
			r.enabled = visible;
		}
	}

	public virtual void  Main ()
	{
	}
}
