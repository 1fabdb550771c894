/*
 * Turns screen touches into events about the objects touched. Each frame, while allowTouch is set,
 * every touch is raycast from the main camera against layerMask. Each touch that hits a collider
 * becomes a CustomTouch and is raised through touchStarted, touching or touchEnded by its phase.
 * CheckPCInputs maps the left mouse button onto the same three events.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TouchManager : MonoBehaviour
{
	public LayerMask layerMask;
	/// <summary>
	/// Static, so clearing it stops dispatch for every TouchManager at once.
	/// </summary>
	public static bool allowTouch = true;
	
	public delegate void TouchStarted(CustomTouch customTouch);
	public event TouchStarted touchStarted;
	public delegate void Touching (CustomTouch customTouch);
	public event Touching touching;
	public delegate void TouchEnded (CustomTouch customTouch);
	public event TouchEnded touchEnded;
	private List<CustomTouch> customTouches;
	
	void Start ()
	{

	}

	void Update ()
	{
		if (allowTouch)
		{

			customTouches = null;
			int numberOfTouches = Input.touchCount;
			if (numberOfTouches > 0)
			{
				customTouches = new List<CustomTouch> ();
				for (int i = 0; i < numberOfTouches; i++)
				{

					Touch currentTouch = Input.GetTouch (i);
					Ray myRay = Camera.main.ScreenPointToRay (currentTouch.position);
					RaycastHit hitInfo = new RaycastHit ();
					// Touches whose ray hits nothing on layerMask are dropped and raise no event.
					if (Physics.Raycast (myRay, out hitInfo, float.PositiveInfinity, layerMask))
					{
						CustomTouch newCustomTouch = new CustomTouch (currentTouch, currentTouch.position, hitInfo.collider.gameObject);
						customTouches.Add (newCustomTouch);
					}
				}
				
				foreach (CustomTouch customTouch in customTouches)
				{
					// Began raises touchStarted, Moved and Stationary raise touching every frame,
					// and Ended or Canceled raise touchEnded.
					if (customTouch.touch.phase == TouchPhase.Began)
					{
						touchStarted (customTouch);
					} else if (customTouch.touch.phase == TouchPhase.Moved || customTouch.touch.phase == TouchPhase.Stationary)
					{
						touching (customTouch);
					} else if (customTouch.touch.phase == TouchPhase.Canceled || customTouch.touch.phase == TouchPhase.Ended)
					{
						touchEnded (customTouch);
					}
				}
			}
		}
	}

	private void CheckPCInputs ()
	{
		RaycastHit hitInfo = new RaycastHit ();
		// Checked as down, held, then up; GetMouseButton is also true on the press frame, so the
		// else-if makes that frame raise only touchStarted.
		if (Input.GetMouseButtonDown (0))
		{

			Ray myRay = Camera.main.ScreenPointToRay (Input.mousePosition);
			if (Physics.Raycast (myRay, out hitInfo, float.PositiveInfinity, layerMask))
			{
				// A default Touch fills the touch field, so for mouse input only position and
				// objectTouched carry data.
				CustomTouch newCustomTouch = new CustomTouch (new Touch (), Input.mousePosition, hitInfo.collider.gameObject);
				touchStarted (newCustomTouch);
			}
		} else if (Input.GetMouseButton (0))
		{

			Ray myRay = Camera.main.ScreenPointToRay (Input.mousePosition);
			if (Physics.Raycast (myRay, out hitInfo, float.PositiveInfinity, layerMask))
			{
				CustomTouch newCustomTouch = new CustomTouch (new Touch (), Input.mousePosition, hitInfo.collider.gameObject);
				touching (newCustomTouch);
			}
		} else if (Input.GetMouseButtonUp (0))
		{

			Ray myRay = Camera.main.ScreenPointToRay (Input.mousePosition);
			if (Physics.Raycast (myRay, out hitInfo, float.PositiveInfinity, layerMask))
			{
				CustomTouch newCustomTouch = new CustomTouch (new Touch (), Input.mousePosition, hitInfo.collider.gameObject);
				touchEnded (newCustomTouch);
			}
		}
	}

	public class CustomTouch
	{
		public Touch touch;
		/// <summary>
		/// Screen position of the touch or mouse pointer.
		/// </summary>
		public Vector3 position;
		public GameObject objectTouched;

		public CustomTouch (Touch touch, Vector3 position, GameObject objectTouched)
		{
			this.touch = touch;
			this.position = position;
			this.objectTouched = objectTouched;
		}
	}

}
