/*
 * Blends two 2D vectors component by component with Mathf.Lerp, clamped between them.
 */
using UnityEngine;
using System;

[Serializable]
public partial class Math : MonoBehaviour
{

    public static Vector2 Vector2Lerp(Vector2 v1, Vector2 v2,float pos) {
        return new Vector2(Mathf.Lerp(v1.x,v2.x,pos),Mathf.Lerp(v1.y,v2.y,pos));
    }

}
