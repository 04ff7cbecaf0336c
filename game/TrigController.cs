/*
 * Base class for trigger objects. Start looks up the hero object named theOne. When that hero
 * enters the trigger outside dialog and stealth, activate runs: it plays npcSnd once if sound is
 * on, then calls the OnActivate hook that subclasses fill in. Any collision calls activate without
 * those checks.
 */
using UnityEngine;


[System.Serializable]
public class TrigController : Globals {
	protected bool isShowDialog = false;
	public bool isVisible = true;
	protected GameObject hero;
	public Transform heroTransform;
	public AudioClip npcSnd;
	private bool _visible = true;
	
	public virtual void Start (){
		if (collider==null) {
			DBG(this.name+" does not exist any collider");
		}
		
		hero=GameObject.Find("theOne");
		
		if (hero)
		{
			heroTransform=hero.transform;
		}else{
			print("No the One!!!!!");
		}
	}
	
	public virtual void Update (){
	}
	
	public virtual void activate (){
		DBG(name + " activated");
		if (npcSnd && Globals.soundSW && audio){
			audio.PlayOneShot(npcSnd);
		}
		OnActivate();
	}
	
	public virtual void OnActivate (){
	}
	
	public virtual void OnTriggerEnter (Collider other){
		// If theOne was not found at Start, hero is null, no collider matches it, and every entry
		// is skipped.
		if (other.gameObject == hero && !Globals.onDialog && !Globals.stealth){
			activate();
		} else {
			DBG("Trigger skipped:"+Globals.onDialog+"-"+Globals.stealth);
		}
	}
	
	public virtual void OnCollisionEnter (Collision collision){
		activate();
	}
	
	public virtual void SetVisible (bool visible){
		// The _visible check skips calls that change nothing. Both variants share this flag, so a
		// state set by one makes the other ignore the same value.
		if (visible != _visible){
			_visible = visible;
			isVisible = visible;
			Component[] comps = gameObject.GetComponentsInChildren(typeof(Renderer));
			foreach (Renderer c in comps){
				c.enabled = visible;
			}
			Component[] cols = gameObject.GetComponentsInChildren(typeof(Collider));
			foreach (Collider col in cols){
				col.enabled = visible;
			}
			
		}
	}
	
	/// <summary>
	/// Same as SetVisible, but child colliders stay as they are.
	/// </summary>
	public virtual void SetVisible1 (bool visible){
		if (visible != _visible){
			_visible = visible;
			isVisible = visible;
			Component[] comps = gameObject.GetComponentsInChildren(typeof(Renderer));
			foreach (Renderer c in comps){
				c.enabled = visible;
			}
		}
	}
}
