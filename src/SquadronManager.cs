using UnityEngine;
using System;

/// <summary>
/// Root of a squadron: moves its planes across, turns back past the far creation point and is
/// destroyed once no plane is alive.
/// </summary>
[Serializable]
public class SquadronManager : MonoBehaviour
{
	public Submarine[] planes;
	public float speed = 3;

	/// <summary>
	/// Simulator sets it right after Instantiate, before Start, so no callback resets it.
	/// </summary>
	private int direction;

	public virtual void SquadronDirection(int dir)
	{
		direction = dir;
	}

	public virtual void SetLeader(int dir)
	{
		transform.rotation = Quaternion.Euler(0, dir == GameManager.DIRECTION_LEFT ? 180 : 0, 0);
	}

	public virtual void Update()
	{
		Vector3 position = transform.position;
		position.x += (direction == GameManager.DIRECTION_LEFT ? -speed : speed) * Time.deltaTime;
		transform.position = position;
		if (direction == GameManager.DIRECTION_RIGHT && position.x > Simulator.CREATION_RIGHT)
		{
			SquadronDirection(GameManager.DIRECTION_LEFT);
			SetLeader(GameManager.DIRECTION_LEFT);
		}
		else if (direction == GameManager.DIRECTION_LEFT && position.x < Simulator.CREATION_LEFT)
		{
			SquadronDirection(GameManager.DIRECTION_RIGHT);
			SetLeader(GameManager.DIRECTION_RIGHT);
		}
		foreach (Submarine plane in planes)
			if (plane.IsAlive())
				return;
		Destroy(gameObject);
	}
}
