using UnityEngine;

/// <summary>
/// Fires its projectile prefab from where it stands.
/// </summary>
public class MachineGunController : MonoBehaviour
{
	public GameObject projectile;

	public void LaunchProjectile ()
	{
		Instantiate (projectile, transform.position, projectile.transform.rotation);
		EffectManager.PlaySound (SoundsLibrary.SHOOT);
	}
}
