/*
 * Tilts this object away from its starting local rotation using device acceleration. Each frame
 * adds a yaw step and a pitch step to the running rotation, then keeps it within the set limits.
 */
using UnityEngine;

public class GyroCam : MonoBehaviour {

	public float rotationX;
	public float rotationY;
	public Vector3 originRot;
	public Vector2 restrictionMin;
	public Vector2 restrictionMax;
	
	// Use this for initialization
	void Start () 
	{
		originRot = transform.localEulerAngles;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Pitch is shifted by 45 degrees.
		float pitch = Mathf.Atan2(Input.acceleration.z, -Input.acceleration.y) * Mathf.Rad2Deg + 45f;
		float yaw = Mathf.Atan2(Input.acceleration.x, -Input.acceleration.y) * Mathf.Rad2Deg;
		// Maps pitch from -25 to 25 degrees onto a step from -1 to 1. For example, a pitch of 12.5
		// gives 0.5, and any pitch beyond the range stays at ±1.
		float pitch_delta = (Mathf.InverseLerp(-25, 25, pitch)*2)-1;
		float yaw_delta = (Mathf.InverseLerp(-45, 45, yaw)*2)-1;
		rotationX += yaw_delta;
		rotationY -= pitch_delta;
		// restrictionMin holds positive magnitudes, so they are negated here to form the lower
		// bounds.
		rotationX = Mathf.Clamp(rotationX, -restrictionMin.x, restrictionMax.x);
		rotationY = Mathf.Clamp(rotationY, -restrictionMin.y, restrictionMax.y);
		transform.localEulerAngles = new Vector3(originRot.x - rotationY, originRot.y + rotationX, originRot.z);
	}
}
