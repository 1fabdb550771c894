/*
 * Slides this object from (0,-1) to (0,0) while the simulator is playing, stepping through
 * Math.Vector2Lerp with an offset that grows by 0.1 per frame.
 */
using UnityEngine;

[System.Serializable]
public class GIUButtonsGroup : MonoBehaviour
{
	public Simulator simulator;

	private Vector2 initLocation;
	private Vector2 finalLocation;
	private float offset;

	private float speedInOut = 0.1f;

	public void Start ()
	{
		initLocation.x = 0;
		initLocation.y = -1;

		finalLocation.x = 0;
		finalLocation.y = 0;

		transform.position = initLocation;
	}

	public void Update ()
	{
		// The else below belongs to the inner if, so offset is reset only while playing and
		// already in place.
		if(Simulator.state == Simulator.STATE_PLAYING)
		if(initLocation != finalLocation)
		{
			initLocation = Math.Vector2Lerp(initLocation, finalLocation, offset);
			transform.position = initLocation;
			offset+=speedInOut;
		}
		else
			offset = 0;
	}
}
