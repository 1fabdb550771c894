/*
 * Pushes the rigidbody with the device accelerometer, then rotates the object in proportion to the
 * distance it has moved so that it appears to roll.
 */
using UnityEngine;

using System;

[Serializable]
[RequireComponent(typeof(Rigidbody))]
public class RollABall : MonoBehaviour
{
	public Vector3 tilt = Vector3.zero;

	public float speed;

	private float circ;

	private Vector3 previousPosition;

	public virtual void Start()
	{
		// Circumference is 2π times the collider's half-width on x.
		circ = (float)System.Math.PI * 2f * GetComponent<Collider>().bounds.extents.x;
		previousPosition = transform.position;
	}

	public virtual void Update()
	{
		tilt.x = -Input.acceleration.y;
		tilt.z = Input.acceleration.x;
		GetComponent<Rigidbody>().AddForce(tilt * speed * Time.deltaTime);
	}

	public virtual void LateUpdate()
	{
		Vector3 movement = transform.position - previousPosition;
		// The spin axis lies horizontal and perpendicular to the motion: movement (x, z) becomes
		// axis (z, 0, -x).
		movement = new Vector3(movement.z, 0f, -movement.x);
		// Moving one full circumference yields a 360 degree turn.
		transform.Rotate(movement / circ * 360f, Space.World);
		previousPosition = transform.position;
	}

	public virtual void Main()
	{
	}
}
