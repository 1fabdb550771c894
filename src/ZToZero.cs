/*
 * Every frame resets this object's world z position to zero, keeping x and y.
 */
using UnityEngine;

public class ZToZero : MonoBehaviour {

	void Update () 
	{
		Vector3 pos = this.transform.position;
		pos.z = 0;
		transform.position = pos;
	}
}
