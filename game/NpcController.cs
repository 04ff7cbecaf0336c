/*
 * Drives a non-player character that is shown or hidden by the hour in Globals.cHour, walks a list
 * of waypoints, and reacts when the hero object named theOne comes near or the player clicks or
 * taps it. Start caches the character controller, the hero transform and the first waypoint.
 * Update is skipped while a menu is open or stealth is on. Otherwise it applies visibility, then
 * either turns both characters toward each other during a dialog or moves the character and checks
 * for activation. activate plays the optional sound and calls OnActivate, which, like
 * OnReachWayPoint, is an empty virtual hook.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
[RequireComponent(typeof(AudioSource))]
[RequireComponent(typeof(CharacterController))]
public class NpcController : Globals {
    /// <summary>
    /// Hours compared against Globals.cHour; the pair 0 and 24 means the character is never hidden
    /// by time.
    /// </summary>
    public int activeTimeStart = 0;
    public int activeTimeEnd = 24;
    private CharacterController characterController;
    public string npcName = "NPC";
    public bool isVisible = true;
    public bool isMoving = false;
    public bool isFacing = true;
    protected bool myActive = true;
    private bool canMove = false;
    private bool canShow = true;
    protected bool isShowDialog = false;
    public float travelSpeed = 0.8f;
    /// <summary>
    /// Degrees per second.
    /// </summary>
    private float rotateSpeed = 180;
    private Transform target;
    protected int targetIndex = 0;
    public Transform[] targetAry;
    public float targetRadius = 1;
    public AudioClip npcSnd;
    protected GameObject hero;
    public Transform heroTransform;
    public float activeDistance = Globals.actDist;
    public bool isAutoActivate = false;
    public bool moveLoop = true;
    public bool complexMove = false;
    public bool nonImportant = false;
    protected bool offWork = false;
    /// <summary>
    /// Hold the visibility state last applied, so changes can be detected.
    /// </summary>
    private bool _canShow = true;
    private bool _visible = true;

    public virtual void Start() {
        // Destroy takes effect at the end of the frame, so the rest of Start still runs.
        if (nonImportant && (Screen.width < 1440)) Destroy(gameObject);
        characterController = (CharacterController)GetComponent(typeof(CharacterController));
        hero = GameObject.Find("theOne");
        if (hero) heroTransform = hero.transform;
        else Globals.DBG("Missing hero, please put `theOne' in the Scene");
        // With an empty array, target stays null and moveAround only walks forward.
        if (targetAry.Length > 0) target = targetAry[targetIndex];
    }
    public virtual void Update() {
        if ((!myActive || Globals.inToolmenu) || Globals.inMainmenu || Globals.stealth) return;
        if (!((activeTimeStart == 0) && (activeTimeEnd == 24))) {
            // When start is below end, the window is inclusive; for example, 8 to 18 hides at
            // hours 7 and 19. When start is above end, the window wraps midnight; for example, 22
            // to 6 hides only at hours 7 to 21. Equal bounds never hide.
            if (((activeTimeStart < activeTimeEnd) && ((Globals.cHour < activeTimeStart) || (Globals.cHour > activeTimeEnd))) || ((activeTimeStart > activeTimeEnd) && (Globals.cHour < activeTimeStart) && (Globals.cHour > activeTimeEnd))) {
                SetVisible(false);
                offWork = true;
            }
            else {
                SetVisible(true);
                offWork = false;
            }
        }
        float dist = heroTransform ? (heroTransform.position - transform.position).magnitude : 0;
        _canShow = canShow;
        canMove = true;
        canShow = true;
        // Reapplies visibility when canShow changed since the last frame, or when isVisible was
        // set directly without SetVisible.
        if ((_canShow != canShow) || (_visible != isVisible)) SetVisible(isVisible);
        if (((canShow && isVisible) && !Globals.inToolmenu) && !Globals.inMainmenu) 
            if (isShowDialog) {
                if (heroTransform) {
                    if (isFacing) RotateTowardsPosition(heroTransform.position, rotateSpeed);
                    RotateHeroTowardsPosition(transform.position, rotateSpeed);
                }
            }
            else {
                if (canMove && isMoving) moveAround();
                // Without a hero, only clicks activate. Within activeDistance, activate runs every
                // frame the auto conditions hold; otherwise a click is checked. Beyond that range,
                // nothing is checked.
                if (!heroTransform) checkClick();
                else if (!(dist > activeDistance)) if (!Globals.posChange && isAutoActivate && !Globals.onDialog) activate();
                    else checkClick();
            }
    }
    public virtual void activate() {
        // `audio` is the component shortcut for the required AudioSource.
        if ((npcSnd && Globals.soundSW) && audio) audio.PlayOneShot(npcSnd);
        OnActivate();
    }
    public virtual void OnActivate() {
    }
    private void checkClick() {
        RaycastHit clickHit;
        clickHit = new RaycastHit();
        // Skips while an IMGUI control holds the pointer, so a press on a GUI button does not also
        // activate the character.
        if ((GUIUtility.hotControl != 0)) return;
        if (characterController) 
            if (Globals.isKBD) {
                // CharacterController.Raycast tests only this character's collider. Activation
                // repeats every frame the button is held.
                if ((Input.GetMouseButton(0) && characterController.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out clickHit, float.PositiveInfinity))) {
                    Globals.DBG(name + " clicked");
                    activate();
                }
            }
            else
                for (int i = 0; i < Input.touchCount; i++) {
                    // A touch fires once, when a single-tap finger lifts.
                    if ((Input.GetTouch(i).phase == TouchPhase.Ended)) 
                        if ((Input.GetTouch(i).tapCount == 1)) {
                            Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(i).position);
                            if (characterController.Raycast(ray, out clickHit, float.PositiveInfinity)) {
                                activate();
                            }
                        }
                }
    }
    public virtual void moveForward() {
        Vector3 moveVector = (transform.TransformDirection(Vector3.forward * travelSpeed));
        if (complexMove) {
            // Adds a fixed 9.8 drop per second while airborne, then scales by deltaTime.
            // SimpleMove takes a per-second speed and applies gravity itself.
            if (!characterController.isGrounded) moveVector.y -= 9.8f;
            characterController.Move(moveVector * Time.deltaTime);
        }
        else characterController.SimpleMove(moveVector);
    }
    public virtual void moveAround() {
        moveForward();
        if (target) {
            RotateTowardsPosition(target.position, rotateSpeed);
            float dist = ((transform.position - target.position)).magnitude;
            // A waypoint counts as reached within targetRadius, inclusive.
            if (!(dist > targetRadius)) {
                OnReachWayPoint(targetIndex);
                targetIndex++;
                // Past the last waypoint, moveLoop wraps to 0. Otherwise the character stops and
                // the index steps back; for example, with 3 points it goes 2 to 3 to 2, so the
                // last point stays the target.
                if (targetIndex == targetAry.Length) 
                    if (moveLoop) targetIndex = 0;
                    else {
                        isMoving = false;
                        targetIndex--;
                    }
                target = targetAry[targetIndex];
            }
        }
    }
    public virtual void OnReachWayPoint(int ptn) {
    }
    public virtual float RotateTowardsPosition(Vector3 targetPos, float rotateSpeed) {
        Vector3 relativePos = (transform.InverseTransformPoint(targetPos));
        // Signed yaw to the point, converted from radians to degrees. Positive turns right; for
        // example, local (1, 0, 1) gives 45.
        float angle = (Mathf.Atan2(relativePos.x, relativePos.z) * 57.29578f);
        // For example, 180 degrees per second at 60 fps caps a frame's turn at 3 degrees. The
        // unclamped angle is returned.
        float maxRotation = ((rotateSpeed * Time.deltaTime));
        float clampedAngle = (Mathf.Clamp(angle, -maxRotation, maxRotation));
        transform.Rotate(0, clampedAngle, 0);
        return angle;
    }
    public virtual float RotateHeroTowardsPosition(Vector3 targetPos, float rotateSpeed) {
        Vector3 relativePos = (heroTransform.InverseTransformPoint(targetPos));
        float angle = (Mathf.Atan2(relativePos.x, relativePos.z) * 57.29578f);
        // At the default speed of 180, the hero turns at most 36 degrees per second.
        float maxRotation = (((0.2f * rotateSpeed) * Time.deltaTime));
        float clampedAngle = (Mathf.Clamp(angle, -maxRotation, maxRotation));
        // Clamped turns below 0.01 degrees either way are not applied and return 0.
        if (!(Mathf.Abs(clampedAngle) >= 0.01f)) return 0;
        heroTransform.Rotate(0, clampedAngle, 0);
        return angle;
    }
    public virtual void SetVisible(System.Boolean visible) {
        // _canShow is maintained by Update, not here.
        if ((visible == _visible) && (canShow == _canShow)) return;
        _visible = visible;
        isVisible = visible;
        System.Object renderers = gameObject.GetComponentsInChildren(typeof(Renderer));
        System.Object colliders;
        foreach (Renderer renderer in renderers as IEnumerable) {
            // Renderers need both canShow and visible.
            renderer.enabled = ((canShow) && visible);
        }
        colliders = gameObject.GetComponentsInChildren(typeof(Collider));
        foreach (Collider collider in colliders as IEnumerable) {
            // Colliders follow visible alone, so a character hidden only through canShow can still
            // be clicked.
            collider.enabled = visible;
        }
    }
}
