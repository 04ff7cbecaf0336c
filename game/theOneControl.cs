/*
 * Drives the player avatar each frame from keyboard, GPS or on-screen joysticks, moving it through
 * its CharacterController and turning it and a camera pivot. Pending position or rotation changes
 * from Globals are applied after a two-frame delay and block other input until done; otherwise
 * each frame writes the avatar's position and yaw back to Globals. The keyboard flag and previous
 * GPS fix are static, so every instance shares them. Movement is forward and backward only, with
 * camera pitch kept within 60 degrees of level.
 */
using UnityEngine;
using System;

[Serializable]
[RequireComponent(typeof(CharacterController))]

public class theOneControl : MonoBehaviour {
	
	public Joystick moveJoystick;
	public Joystick tiltJoystick;

	public GameObject cameraPivot;  /// for keyboard only
	public GameObject myLamp;  /// if any
	public GameObject myDetector;  /// if any

	

	public bool  Gravity = true;
	public float forwardSpeed = 16;
	public float backwardSpeed = 12;
	public float sidestepSpeed = 2;
	public Vector2 rotationSpeed = new Vector2(50, 15);


	
	Transform thisTransform;
	CharacterController character;
	Vector3 cameraVelocity;
	Vector3 velocity;
	
	public static int getInitAcc;
	
	static bool KBD;
	
	Vector2 moveAcc = new Vector2(0, 0);
	float movX;
	float movY;
	
	static LocationInfo prevLocation;
	static bool hasPrevLoc;
	
	static float rToPi = (180/Mathf.PI);
	
	int posR = 2;  // for slow start from transit	
	int rotR = 2;
	

	public float GPS_scale = 111000;   /// at 35 deg latitude; 110574 + cos(x) * -371.9 * (x/36)
	static Gyroscope gyro;
	
	bool newLevel;
	bool startGyroFollow;

	Quaternion rotFix;
	
	public float pushPower = 2.0F;

	public int initHeading;

	public float TiltAngleX;

	static Vector3 att = Vector3.zero;

	public virtual void Start() {
		thisTransform = (Transform) GetComponent(typeof(Transform));
		character = (CharacterController) GetComponent(typeof(CharacterController));
		KBD = Globals.isKBD;
		newLevel = true;
		float scale = thisTransform.localScale.x;
		Globals.DBG("Scale="+scale);
		// Distances scale with the avatar's x scale; at scale 2 a renderDist0 of 100 becomes 200,
		// truncated to int.
		Globals.renderDist = (int)(Globals.renderDist0 * scale);
		Globals.animDist = (int)(Globals.animDist0 * scale);
		Globals.actDist = (int)(Globals.actDist0 * scale);

		}
		
		
		
	public virtual void OnEndGame() {
		if (moveJoystick != null) moveJoystick.Disable();
		if (tiltJoystick != null) tiltJoystick.Disable();
		if (gyro != null) gyro.enabled = false;
		enabled = false;
		}
		
	public virtual void OnDestroy() {
		if (gyro != null) gyro.enabled = false;
		}
		
		
	public virtual void OnControllerColliderHit (ControllerColliderHit hit) {
		
		Rigidbody body = hit.collider.attachedRigidbody;

		if (body == null || body.isKinematic)
			return;

		// A hit moving mostly downward, such as standing on the body, pushes nothing.
		if (hit.moveDirection.y < -0.3f)
			return;

		// Push velocity is horizontal only: the hit direction with y dropped, times pushPower.
		body.velocity = new Vector3(hit.moveDirection.x, 0, hit.moveDirection.z) * pushPower;
		}

	
	////////////////// fps update cycle ///////////////////
	
	public virtual void Update () {
		
			/// wait until after level was loaded

		if (myLamp != null && myLamp.active != Globals.game_avatar_lampON) Globals.SetActive(myLamp, Globals.game_avatar_lampON);
		if (myDetector != null && myDetector.active != Globals.detectorOn) Globals.SetActive(myDetector, Globals.detectorOn);
		
		if (Globals.posChange) {
			// posR delays the teleport by two Update calls before copying Globals.myPos and
			// resetting the counter.
			posR--;
			if (posR <= 0) {
				this.transform.position = Globals.myPos;
				Globals.posChange = false;
				posR = 2;
				}
			}

		if (Globals.rotChange) {
			rotR--;
			if (rotR <= 0) {
				Vector3 yEuler = new Vector3(0, Globals.myYRot, 0);
				Quaternion rot = this.transform.rotation;
				rot.eulerAngles = yEuler;
				this.transform.rotation = rot;
				yEuler = new Vector3(0, Globals.myYRot, 0);
				rot = cameraPivot.transform.rotation;
				rot.eulerAngles = yEuler;
				cameraPivot.transform.rotation = rot;
				Globals.rotChange = false;
				rotR = 2;
				}
			}

			
		if (Globals.controlSW == false) {   /// user controls 
			
			if (!Globals.isKBD && moveJoystick != null) moveJoystick.enabled = true;
			if (!Globals.isKBD && tiltJoystick != null) tiltJoystick.enabled = true;
			
			}
		
		// Returning while a change is pending keeps the myPos and myYRot writes below from
		// overwriting the requested values.
		if (Globals.posChange || Globals.rotChange) return;	
			
		Globals.showCut = -1;
		if (Globals.enableFreeze && Globals.freezeTheOne || Globals.inMainmenu || Globals.inToolmenu) return;
		if (newLevel && Globals.showCut != -1 && Time.deltaTime < Globals.fpsCnt) {
			Globals.showCut = -1;
			newLevel = false;
			}
		
		// Stores the avatar's current position and yaw in Globals each frame.
		Globals.myPos = this.transform.position;
		Globals.myYRot = thisTransform.rotation.eulerAngles.y;

				////// movement //////////
		
		moveAcc = Vector2.zero;
		var move = false;
		var motion = Vector3.zero;
		
		movX = movY = 0;
		
		if (KBD) {
			// Arrow keys give -1, 0 or 1; left wins over right and up over down.
			movX = Input.GetKey("left") ? -1 : Input.GetKey("right") ? 1 : 0;
			movY = Input.GetKey("up") ? 1 : Input.GetKey("down") ? -1 : 0;
			
			// Only one of a, d, w, s counts per frame, in that order; its value of 2 later feeds
			// rotation, not movement.
			if (Input.GetKey("a")) moveAcc.x = 2;
			else if (Input.GetKey("d")) moveAcc.x = -2;
			else if (Input.GetKey("w")) moveAcc.y = 2;
			else if (Input.GetKey("s")) moveAcc.y = -2;
			}
			

		else if (Globals.controlSW) {   /// gps control
			LocationInfo loc = Input.location.lastData;
			if (hasPrevLoc) {
				// Degree differences between consecutive fixes become distance; a latitude change
				// of 0.0001 times 111000 gives 11.1.
				movX = GPS_scale * (loc.longitude - prevLocation.longitude);
				movY = GPS_scale * (loc.latitude - prevLocation.latitude);
				}
			else hasPrevLoc = true;
			prevLocation = loc;
			}

			
		else if (moveJoystick != null) {   /// joystick - iPAD, IPOD ONLY
			movY = moveJoystick.position.y;
			movX = moveJoystick.position.x;
			}
			

		if (Globals.currentSceneIdx != Globals.s_Init && !Globals.freezeTheOnePosition) {
			// Sideways input is discarded, leaving forward and backward motion only.
			movX = 0;

			movY *= Time.deltaTime;
			
			var vector = new Vector3(movX * forwardSpeed, 0, movY * forwardSpeed);
			// Forward step per frame is capped near 0.43; movY 1 at 0.02 s with forwardSpeed 16
			// gives 0.32, under the cap.
			if (vector.z >= 0.44) vector.z = 0.43F;
			
			if (Gravity) vector += Physics.gravity * Time.deltaTime;

			// The local vector is turned into world space so forward follows the avatar's heading.
			character.Move(this.transform.TransformDirection(vector));
			}
			
		//// rotation ///// 


		if (Globals.freezeTheOneRotation) return;
		
		Vector2 euler = new Vector2();
		
		if (KBD) {
			// Pressing a gives x 2, times rotationSpeed.x 50, so 100 degrees per second of
			// negative yaw.
			euler = moveAcc;  /// computed above
			
			euler.x *= rotationSpeed.x;
			euler.y *= rotationSpeed.y;

			euler *= Time.deltaTime;

			thisTransform.Rotate(0, -euler.x, 0, Space.Self);
			cameraPivot.transform.Rotate(-euler.y, 0, 0, Space.Self);
						
			TiltAngleX = cameraPivot.transform.rotation.eulerAngles.x;
			// Pitch between 60 and 300 is snapped to the nearer limit: 70 goes to 60 since 10 is
			// less than 230, and 290 goes to 300.
			if (TiltAngleX < 300 && TiltAngleX > 60) {
				if (TiltAngleX - 60 < 300 - TiltAngleX) {
					Quaternion rot = cameraPivot.transform.rotation;
					Vector3 v = rot.eulerAngles;
					v.x = 60;
					rot.eulerAngles = v;
					cameraPivot.transform.rotation = rot;
					}
				else {
					Quaternion rot = cameraPivot.transform.rotation;
					Vector3 v = rot.eulerAngles;
					v.x = 300;
					rot.eulerAngles = v;
					cameraPivot.transform.rotation = rot;
					}
				}
			}
			
		
		
		else {   /// iPad, IPOD, Win

			if (Globals.joyTiltSW) {
				// The tilt joystick drives turning only when joyTiltSW is set; otherwise euler
				// stays zero and nothing rotates.
				moveAcc = new Vector2(-tiltJoystick.position.x * 1, tiltJoystick.position.y * 1);
				euler = moveAcc;
				euler.x *= rotationSpeed.x;
				euler.y *= rotationSpeed.y;
				}
					
					
			euler *= Time.deltaTime;
	
			thisTransform.Rotate(0, -euler.x, 0, Space.Self);
			cameraPivot.transform.Rotate(-euler.y, 0, 0, Space.Self);
						
			TiltAngleX = cameraPivot.transform.rotation.eulerAngles.x;
			if (TiltAngleX < 300 && TiltAngleX > 60) {
				if (TiltAngleX - 60 < 300 - TiltAngleX) {
					Quaternion rot = cameraPivot.transform.rotation;
					Vector3 v = rot.eulerAngles;
					v.x = 60;
					rot.eulerAngles = v;
					cameraPivot.transform.rotation = rot;
					}
				else {
					Quaternion rot = cameraPivot.transform.rotation;
					Vector3 v = rot.eulerAngles;
					v.x = 300;
					rot.eulerAngles = v;
					cameraPivot.transform.rotation = rot;
					}
				}

			}	
		
			
		}

	public virtual void Main () { }
}
