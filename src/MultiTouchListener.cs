using UnityEngine;

/// <summary>
/// Base for components that react to the touches a TouchManager traces; Initialize subscribes
/// the three handlers.
/// </summary>
public class MultiTouchListener : MonoBehaviour
{
	public GameObject objectWithCollider;
	public TouchManager touchManager;

	public void Initialize ()
	{
		touchManager.touchStarted += TouchStarted;
		touchManager.touching += Touching;
		touchManager.touchEnded += TouchEnded;
	}

	protected virtual void TouchStarted (TouchManager.CustomTouch customTouch)
	{
	}

	protected virtual void Touching (TouchManager.CustomTouch customTouch)
	{
	}

	protected virtual void TouchEnded (TouchManager.CustomTouch customTouch)
	{
	}
}
