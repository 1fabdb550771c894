/*
 * Picks a random power-up kind on Start and shows the matching texture; powType keeps the kind for
 * other code to read.
 */
using UnityEngine;
using System;

[Serializable]
public class PowManager : MonoBehaviour
{
	
	[NonSerialized]
	public static int TYPE_SPEED=2;
	[NonSerialized]
	public static int TYPE_LIFE=1;
	[NonSerialized]
	public static int TYPE_NUCLEAR=0;
	
	public Texture powSpeed;
	public Texture powLife;
	public Texture powNuclear;
	
	public int powType;
	
	bool goingUp;
	float speedUp;

	
	
	public virtual void Start () {
		goingUp = true;
		speedUp = 2;
		
		// The integer Range excludes its upper bound, giving 0 to 8: 0 is nuclear, 1 is life and
		// the other seven become speed, so speed comes up 7 times in 9.
		powType = UnityEngine.Random.Range(0,9);
		
		if (powType == TYPE_NUCLEAR) {
			GetComponent<Renderer>().material.mainTexture = powNuclear;
		}
		else if (powType == TYPE_LIFE) {
			GetComponent<Renderer>().material.mainTexture = powLife;
		}
		else {
			powType = TYPE_SPEED;
			GetComponent<Renderer>().material.mainTexture = powSpeed;
		}
		
	}
	
	public virtual void Update () {
	}
	
	public virtual void OnTriggerEnter (Collider collision) {
        
	}

}
