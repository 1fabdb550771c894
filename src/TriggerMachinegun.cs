/*
 * Machine gun trigger: when Touching reports a touch on objectWithCollider, it launches a
 * projectile through machineGunController and plays the shot clip once per call.
 */
using UnityEngine;
using UnityEngine.UI;

public class TriggerMachinegun : MultiTouchListener
{

	public MachineGunController machineGunController; 
	public AudioClip shot;

	AudioSource audio;


	void Start ()
	{
		Initialize ();
	}

	protected void TouchStarted (TouchManager.CustomTouch customTouch)
	{

	}
	
	protected override void Touching (TouchManager.CustomTouch customTouch)
	{

		if (customTouch.objectTouched.Equals(objectWithCollider))
		{
			machineGunController.LaunchProjectile();
		
			audio = GetComponent<AudioSource>();
			audio.PlayOneShot(shot);
		}
	}

	protected override void TouchEnded (TouchManager.CustomTouch customTouch)
	{
		
	}
}
