/*
 * Repeatedly spawns a prefab at this position while the parent Submarine and the ship are alive
 * and play is running.
 */
using UnityEngine;
using System;

[Serializable]
public class Launcher : MonoBehaviour
{
	public GameObject @object;
    public float rate;
    public float init;
    Submarine submarine;

    public virtual void Start () {
        InvokeRepeating("Launch", init, rate);
        submarine = transform.parent.GetComponent<Submarine>();
    }

    public virtual void Launch () {
        if (submarine.IsAlive()) {
            // Range(0,100) yields 0 to 99; at level 0 the threshold is 50, so 49 values in 100
            // launch.
            if (Simulator.SHIP_ALIVE && Simulator.state==Simulator.STATE_PLAYING && UnityEngine.Random.Range(0,100)>(50+GameManager.currentLevel/10)) {
				Instantiate(@object,transform.position, @object.transform.rotation);
				if (@object.transform.tag=="missile_nuclear")
					EffectManager.PlaySound(SoundsLibrary.GEN_NUCLEAR_MISSILE);
			}
        }
    }

}
