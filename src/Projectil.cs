/*
 * Moves a projectile straight up or down each frame by currentSpeed times frame time, heading down
 * unless currentDirection is changed.
 */
using UnityEngine;
using System;

[Serializable]
public class Projectil : MonoBehaviour {
	
	public int currentDirection;
	public float currentSpeed;
	public float acceleration;
	
	public Projectil() {
		currentDirection = GameManager.DIRECTION_DOWN;
	}
	
	public virtual void Start () {
		
	}
	
	public virtual void Update () {
		float posY;	
		
		if (currentDirection == GameManager.DIRECTION_UP)
		{
			posY = transform.position.y + currentSpeed * Time.deltaTime;
			Vector3 finalLocation = transform.position;
            finalLocation.y=posY;
			transform.position = finalLocation;
		}
		else if (currentDirection == GameManager.DIRECTION_DOWN)
		{
			posY = transform.position.y - currentSpeed * Time.deltaTime;
            Vector3 finalLocation = transform.position;
            finalLocation.y = posY;
            transform.position = finalLocation;
		}

		// Acceleration is added once per frame, not scaled by deltaTime, and still applies when
		// the direction matches neither case.
		currentSpeed+=acceleration;
	}
	
	public virtual void OnCollisionEnter (Collision collision) {
		
	}

}
