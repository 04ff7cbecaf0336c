/*
 * Turns its object to face a target each LateUpdate, either eased by Slerp at a rate set by
 * damping or snapped with LookAt.
 */
using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("Camera-Control/Smooth Look At")]
public class SmoothLookAt : MonoBehaviour {
    public Transform target;
    public float damping = 6.0f;
    public bool smooth = true;
    public virtual void LateUpdate () {
        if (target) {
            if (smooth) {
                var rotation = Quaternion.LookRotation((target.position - transform.position));
                transform.rotation = Quaternion.Slerp(transform.rotation,rotation,Time.deltaTime * damping);
            }
             else {
                transform.LookAt(target);
            }
        }
    }
    
    public virtual void Start () {
        // Freezing the rigidbody's rotation keeps physics from turning the object against this
        // script.
        if (rigidbody) {
            rigidbody.freezeRotation = true;
        }
    }
    
    public virtual void Main () {
    }
}
