/*
 * Decides what a projectile or mine does when its trigger touches another collider, choosing first
 * by whether it is an enemy weapon and then by the tags of the other object and of itself. Each
 * outcome plays a sound through EffectManager, spawns one of the assigned explosion prefabs
 * through a ReceivingImpact variant and usually destroys this object. It also passes damage on to
 * the Ship or Submarine it hit and raises static counters on Simulator. The variants differ only
 * in which prefab they spawn, where they place it, and whether they remove this object.
 */
using UnityEngine;
using System;

[Serializable]
public class ImpactManagerForComplex : MonoBehaviour
{
    public GameObject effectExplosion;
    public GameObject effectExplosionWater;
    public GameObject shockWave;

    public bool isEnemyWeapon;

    public bool isNuclearMissile;

    public GameObject effectExplosionBig;

    public Transform target;

    float height;

    public virtual void Start () {
        // Height is measured from the target's renderer when set, else this object's; either one
        // must have a Renderer or Start throws.
        if (target != null)
            height = target.GetComponent<Renderer>().bounds.max.y - target.GetComponent<Renderer>().bounds.min.y;
        else
            height = transform.GetComponent<Renderer>().bounds.max.y - transform.GetComponent<Renderer>().bounds.min.y;
    }
    
    /// <summary>
    /// The small explosion is spawned one unit below this object, and then the object is removed.
    /// The depth charge branch also calls this on the other object to destroy it.
    /// </summary>
    public virtual void ReceivingImpact () {
        Vector3 finalLocation = transform.position;
        finalLocation.y = finalLocation.y - 1;
        Instantiate(effectExplosion, finalLocation, Quaternion.identity);
        Destroy(gameObject);
    }

    /// <summary>
    /// The big explosion keeps the prefab's own rotation rather than taking this object's rotation.
    /// </summary>
    public virtual void ReceivingImpactBig () {
        Instantiate(effectExplosionBig, transform.position, effectExplosionBig.transform.rotation);
        Destroy(gameObject);
    }

    /// <summary>
    /// The ship hit explosion is placed one unit up and one unit lower on z, and it uses this
    /// object's rotation.
    /// </summary>
    public virtual void ReceivingShipImpact () {
        Instantiate(effectExplosion, new Vector3(transform.position.x,transform.position.y+1,transform.position.z-1),transform.rotation);
        Destroy(gameObject);
    }

    /// <summary>
    /// The splash is spawned half a unit up. Unlike the other variants, it leaves this object
    /// alive, so OnTriggerEnter decides whether to destroy it.
    /// </summary>
    public virtual void ReceivingImpactWater () {
        Instantiate(effectExplosionWater, new Vector3(transform.position.x,transform.position.y+.5f,transform.position.z), transform.rotation);
    }

    public virtual void OnCollisionEnter (Collision collision) {

    }

    public virtual void OnTriggerEnter (Collider collision) {
        // Enemy weapons react to the surface, the ship, counters and nuclear blast colliders.
        // Player weapons react to the seabed, submarines and, for depth charges, nuclear targets.
        if (isEnemyWeapon) {
            if (collision.gameObject.tag == "surface") {
                EffectManager.PlaySound(SoundsLibrary.EXPLOSION_SHIP_DAMAGE);
                ReceivingImpactWater();
                // Nuclear missiles survive hitting the surface; other enemy weapons are destroyed
                // there.
                if (!isNuclearMissile)
                    Destroy(gameObject);
            } else {
                if (collision.gameObject.tag == "ship") {
                    // Ship damage only counts during play, so hits after game over are ignored.
                    if (Simulator.state == Simulator.STATE_PLAYING) {
                        ReceivingShipImpact();
                        // Any object tagged ship is expected to carry a Ship, and it receives this
                        // projectile's position as the point of impact.
                        Ship ship = collision.gameObject.GetComponent<Ship>();
                        ship.ReceivingImpact(transform.position);
                    }
                }
                else {
                    // Counters absorb ordinary enemy weapons but not nuclear ones; both objects
                    // are destroyed.
                    if (!isNuclearMissile && collision.gameObject.tag == "counter") {
                        // Each interception is tallied on Simulator before both objects are
                        // destroyed.
                        Simulator.COUNTER_EFFECTIVE++;

                        EffectManager.PlaySound(SoundsLibrary.EXPLOSION_SHIP_DAMAGE); 
                        ReceivingImpact();
                        Destroy(collision.gameObject);
                    }
                    else
                    if (collision.gameObject.tag == "exp_mine_nuclear"||collision.gameObject.tag == "exp_missile_nuclear") {
                        // Touching a nuclear blast collider destroys any enemy weapon, nuclear or
                        // not, with the small explosion.
                        EffectManager.PlaySound(SoundsLibrary.EXPLOSION_SHIP_DAMAGE);
                        ReceivingImpact();
                    }
                }
            } 
        } else {
            // A player weapon that reaches the seabed always explodes. The sound depends only on
            // whether this object is tagged mine_nuclear.
            if (collision.gameObject.tag == "seabed") {
                ReceivingImpact();
                if (this.tag == "mine_nuclear") 
                    EffectManager.PlaySound(SoundsLibrary.EXPLOSION_NUCLEAR);
                else
                    EffectManager.PlaySound(SoundsLibrary.EXPLOSION_SHIP_DAMAGE);
            }
            else {
                if (collision.gameObject.tag == "submarine") {
                    Submarine sub = collision.gameObject.GetComponent<Submarine>();
                    // Hits on a dead submarine are ignored, leaving the projectile in place.
                    if (sub.IsAlive())
                        if (this.tag == "missile_nuclear") {
                            // The big explosion destroys the missile, and the submarine gets the
                            // impact's x and y.
                            ReceivingImpactBig();
                            EffectManager.PlaySound(SoundsLibrary.EXPLOSION_NUCLEAR);
                            sub.ReceivingImpact(transform.position.x,transform.position.y); 
                            // Nuclear missile hit sets both big-bomb flags for Simulator.
                            Simulator.bigBomb=true;
                            Simulator.bigBombFirst=true;
                        }
                        else {
                            // Every other player weapon uses the small explosion and deals a
                            // single hit at its own position.
                            ReceivingImpact();
                            EffectManager.PlaySound(SoundsLibrary.EXPLOSION_SHIP_DAMAGE);
                            sub.ReceivingImpact(transform.position.x,transform.position.y); 
                        }
                    
                }
                else {
                    // Depth charges can detonate nuclear mines with the big explosion, and nuclear
                    // missiles with the small one.
                    if (this.tag == "charge") {
                        // A nuclear mine hit by a charge destroys both objects, and the mine goes
                        // off with the big explosion.
                        if (collision.gameObject.tag == "mine_nuclear") {
                            EffectManager.PlaySound(SoundsLibrary.EXPLOSION_NUCLEAR);
                            ReceivingImpact();
                            ImpactManagerForComplex impactManager = collision.gameObject.GetComponent<ImpactManagerForComplex>();
                            impactManager.ReceivingImpactBig();
                        }
                        else {
                            if (collision.gameObject.tag == "missile_nuclear") {
                                EffectManager.PlaySound(SoundsLibrary.EXPLOSION_NUCLEAR);
                                ReceivingImpact();
                                ImpactManagerForComplex impactManager = collision.gameObject.GetComponent<ImpactManagerForComplex>();
                                // A nuclear missile hit by a charge is removed with the small
                                // explosion and tallied in NUCLEAR_DESTROYED.
                                impactManager.ReceivingImpact();
                                Simulator.NUCLEAR_DESTROYED++;
                            }
                        }
                    }
                }
            }
        }   
    }

}
