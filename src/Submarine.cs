using UnityEngine;
using System;

/// <summary>
/// One plane of a squadron: each impact costs a hit point, and at none left it dies once and
/// scores.
/// </summary>
[Serializable]
public class Submarine : MonoBehaviour
{
	public int hitPoints = 1;
	public bool isBoss;

	private int startHitPoints;
	/// <summary>
	/// Destroy waits for the end of the frame and one frame can bring several impacts, so death
	/// is kept here.
	/// </summary>
	private bool alive = true;

	public virtual void Awake()
	{
		startHitPoints = hitPoints;
	}

	public virtual void Start()
	{
		if (isBoss)
			GraphicsInterfaceCanvas.bossHealth = 1;
	}

	public virtual bool IsAlive()
	{
		return alive;
	}

	public virtual void ReceivingImpact(float x, float y)
	{
		if (!alive)
			return;
		hitPoints -= 1;
		if (isBoss)
			GraphicsInterfaceCanvas.bossHealth = hitPoints / (float) startHitPoints;
		if (hitPoints <= 0)
		{
			alive = false;
			Simulator.SUBMARINES_DEFEATED++;
			Simulator.SUBMARINES_ACTIVES--;
			Simulator.SCORE_BONUS++;
			Simulator.desireScore += (isBoss ? Simulator.SCORE_BOSS : Simulator.SCORE_SUBMARINE) * Simulator.SCORE_BONUS;
			EffectManager.PlaySound(SoundsLibrary.EXPLOSION_UNDERWATER);
			Destroy(gameObject);
		}
	}
}
