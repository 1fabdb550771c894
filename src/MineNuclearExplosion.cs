/*
 * Hits any submarine that enters this nuclear mine blast's trigger. Update does nothing.
 */
using UnityEngine;
using System;

[Serializable]
public class MineNuclearExplosion : MonoBehaviour
{
   
    public virtual void Update () {
        
    }

    public virtual void OnTriggerEnter (Collider collision) {
        if (collision.gameObject.tag == "submarine") {
            Submarine sub = collision.gameObject.GetComponent<Submarine>();
            // Nuclear mine blast applies three hits to the submarine at once.
            sub.ReceivingImpact(collision.gameObject.transform.position.x,transform.position.y); 
            sub.ReceivingImpact(collision.gameObject.transform.position.x,transform.position.y); 
            sub.ReceivingImpact(collision.gameObject.transform.position.x,transform.position.y); 
        }
        
    }

}
