/*
 * Slides an object from a start point to an end point given in screen-relative units that Start
 * converts with CustomTools.
 */
using UnityEngine;
using System;

[Serializable]
public class InitAndFinalLocation : MonoBehaviour
{

    public Vector2 initLocation;
    public Vector2 finalLocation;

    float offset;
    float speedInOut;

    public InitAndFinalLocation() {
        speedInOut = .5f;
    }
    
    public virtual void Start () {
        initLocation.x = CustomTools.GetScreenWidthPos(initLocation.x);
        initLocation.y = CustomTools.GetScreenHeightPos(initLocation.y);
        
        finalLocation.x = CustomTools.GetScreenWidthPos(finalLocation.x);
        finalLocation.y = CustomTools.GetScreenHeightPos(finalLocation.y);
        
        transform.position = initLocation;
    }
    public virtual void Update () {
        if (initLocation != finalLocation) {
            initLocation = Math.Vector2Lerp(initLocation,finalLocation,offset);
            transform.position = initLocation;
            // offset grows by 0.5 per frame and Mathf.Lerp clamps it to 1: frame one lerps at 0,
            // frame two halfway, frame three lands on finalLocation, after which the equality
            // check stops motion and resets offset.
            offset += speedInOut;
        }
        else {
            offset = 0;
        }
    }

}
