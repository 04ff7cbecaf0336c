/*
 * Finds the hero by name once at start. Each frame it measures the distance to the hero, decides
 * whether the object may be drawn, and then takes one action: it turns the hero toward itself
 * during a dialog, activates on its own near the hero, or checks for a click or tap on its
 * collider. Update snapshots canShow into _canShow before recomputing it, so SetVisible can tell
 * whether anything changed. Activation plays an optional sound and then calls OnActivate for
 * subclasses to override.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class ObjController : Globals {
    public string objName = "OBJ";
    public bool isVisible = true;
    protected bool myActive = true;
    private bool canShow = true;
    protected bool isShowDialog = false;
    private float rotateSpeed = 180;
    public AudioClip npcSnd;
    protected GameObject hero;
    private Transform heroTransform;
    public float activeDistance = Globals.actDist;
    public bool isAutoActivate = false;
    public float distanceFromHero = 0;
    private bool _canShow = true;
    private bool _visible = true;

    public virtual void Start() {
        hero = GameObject.Find("theOne");
        if (hero) heroTransform = hero.transform;
        else Globals.DBG("Missing hero, please put `theOne' in the Scene");
    }
    public virtual void Update() {
        if ((!myActive || Globals.inToolmenu) || Globals.inMainmenu || Globals.stealth) return;
        // Without a hero the distance is 0, so the object counts as near and stays drawable.
        distanceFromHero = heroTransform ? ((heroTransform.position - transform.position)).magnitude : 0;
        _canShow = canShow;
        // Shown within animDist or renderDist of the hero, hidden beyond both.
        if (!(distanceFromHero > Globals.animDist)) canShow = true;
        else if (!(distanceFromHero > Globals.renderDist)) canShow = true;
        else canShow = false;
        // Reapplies visibility only when canShow flips or isVisible was changed from outside.
        if ((_canShow != canShow) || (_visible != isVisible)) SetVisible(isVisible);
        // Each else pairs with the nearest if. When a hero exists, clicks are checked only within
        // activeDistance, and only when auto-activation does not apply.
        if (((canShow && isVisible) && !Globals.inToolmenu) && !Globals.inMainmenu) if (isShowDialog) RotateHeroTowardsPosition(transform.position, rotateSpeed);
        else if (!heroTransform) checkClick();
        else if (!(distanceFromHero > activeDistance)) if (isAutoActivate && !Globals.onDialog && !Globals.stealth) activate();
        else checkClick();
    }
    public virtual void activate() {
        // The sound needs a clip, the global sound switch and an audio source; OnActivate runs
        // either way.
        if ((npcSnd && Globals.soundSW) && audio) audio.PlayOneShot(npcSnd);
        OnActivate();
    }
    public virtual void OnActivate() {
    }
    private void checkClick() {
        RaycastHit clickHit;
        clickHit = new RaycastHit();
        if ((GUIUtility.hotControl != 0)) return;
        // Uses the object's own collider; without one, clicks and taps are ignored.
        if (collider) if (Globals.isKBD) {
                // A mouse press counts on button release, once per click.
                if ((Input.GetMouseButtonUp(0) && collider.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out clickHit, float.PositiveInfinity))) {
                    activate();
                }
            }
        else for (int i = 0; i < Input.touchCount; i++) if ((Input.GetTouch(i).phase == TouchPhase.Ended)) if ((Input.GetTouch(i).tapCount == 1)) {
                        // Each ended single tap casts its own ray, so two fingers lifting over the
                        // object in one frame activate it twice.
                        Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(i).position);
                        if (collider.Raycast(ray, out clickHit, float.PositiveInfinity)) {
                            activate();
                        }
                    }
    }
    /// <summary>
    /// The atan2 of the local x and z gives the signed angle to the target, for example 90 for a
    /// point directly to the hero's right. The full angle is returned, not the clamped step.
    /// </summary>
    public virtual float RotateHeroTowardsPosition(Vector3 targetPos, float rotateSpeed) {
        Vector3 relativePos = (heroTransform.InverseTransformPoint(targetPos));
        float angle = (Mathf.Atan2(relativePos.x, relativePos.z) * 57.29578f);
        // With the default speed this is 0.2 × 180 = 36 degrees per second.
        float maxRotation = ((0.2f * rotateSpeed)) * Time.deltaTime;
        float clampedAngle = (Mathf.Clamp(angle, -maxRotation, maxRotation));
        if (!(Mathf.Abs(clampedAngle) >= 0.01f)) return 0;
        heroTransform.Rotate(0, clampedAngle, 0);
        return angle;
    }
    public virtual void SetVisible(System.Boolean visible) {
        // Update's canShow snapshot lets a canShow flip alone count as a change.
        if ((visible == _visible) && (canShow == _canShow)) return;
        _visible = visible;
        isVisible = visible;
        System.Object renderers = gameObject.GetComponentsInChildren(typeof(Renderer));
        foreach (Renderer renderer in renderers as IEnumerable) {
            // Only renderers are toggled; colliders keep their current state.
            renderer.enabled = ((canShow) && visible);
        }
    }
}
