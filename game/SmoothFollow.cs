/*
 * Keeps a camera trailing a target: each LateUpdate it eases its yaw and height toward the
 * target's, places itself a fixed distance behind, then aims at it.
 */
using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("Camera-Control/Smooth Follow")]
public class SmoothFollow : MonoBehaviour {
    public Transform target;
    public float distance = 10.0f;
    public float height = 5.0f;
    public float heightDamping = 2.0f;
    public float rotationDamping = 3.0f;
    // Execute after its frame has concluded
    public virtual void LateUpdate () {
        if (!target)
             return;
        var wantedRotationAngle = target.eulerAngles.y;
        var wantedHeight = target.position.y + height;
        var currentRotationAngle = transform.eulerAngles.y;
        var currentHeight = transform.position.y;
        // Damping times frame time is the lerp fraction; with rotationDamping 3 and a 0.02 s
        // frame, 6% of the remaining angle gap closes each frame.
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle,wantedRotationAngle,rotationDamping * Time.deltaTime);
        currentHeight = Mathf.Lerp(currentHeight,wantedHeight,heightDamping * Time.deltaTime);
        var currentRotation = Quaternion.Euler(0,currentRotationAngle,0);
        // Only yaw enters currentRotation, so the offset stays horizontal; height is replaced
        // afterward by the damped value.
        transform.position = target.position;
        transform.position -= currentRotation * Vector3.forward * distance;
        transform.position = new Vector3(transform.position.x,currentHeight,transform.position.z);
        // Always look at target
        transform.LookAt(target);
    }
    
    public virtual void Main () {
    }
}
