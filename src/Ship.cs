using UnityEngine;
using System;

/// <summary>
/// The player's warship: each enemy hit costs a life, and the last life ends the game.
/// </summary>
[Serializable]
public class Ship : MonoBehaviour
{
	public bool isAlive = true;
	public Simulator simulator;

	/// <summary>
	/// Shots still falling after the last life do nothing more, so the game ends only once.
	/// </summary>
	public virtual void ReceivingImpact(Vector3 position)
	{
		if (!isAlive)
			return;
		GameManager.currentLifes -= 1;
		if (GameManager.currentLifes <= 0)
		{
			isAlive = false;
			simulator.ShipDeath();
		}
	}
}
