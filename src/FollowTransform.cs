/*
 * Copies a target transform's position onto this object every frame, and also its forward
 * direction when faceForward is set.
 */
using UnityEngine;

using System;

[Serializable]
public class FollowTransform : MonoBehaviour
{
	public Transform targetTransform;

	public bool faceForward;

	private Transform thisTransform;

	public virtual void Start()
	{
		// Cached here, so Update depends on Start having run first.
		thisTransform = transform;
	}

	public virtual void Update()
	{
		thisTransform.position = targetTransform.position;
		if (faceForward)
		{
			thisTransform.forward = targetTransform.forward;
		}
	}

	public virtual void Main()
	{
	}
}
