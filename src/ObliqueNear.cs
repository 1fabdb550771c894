/*
 * Before each cull, replaces the camera's near clip plane with a horizontal plane passing through
 * the plane transform. The plane's normal points down in world space, so geometry above it is
 * clipped.
 */
using UnityEngine;

using System;

[Serializable]
public class ObliqueNear : MonoBehaviour
{
	public Transform plane;

	public virtual Matrix4x4 CalculateObliqueMatrix(Matrix4x4 projection, Vector4 clipPlane)
	{
		// Finds the camera-space point of the far frustum corner that lies opposite the clip
		// plane, chosen by the signs of the plane's x and y.
		Vector4 corner = projection.inverse * new Vector4(Mathf.Sign(clipPlane.x), Mathf.Sign(clipPlane.y), 1f, 1f);
		Vector4 scaledPlane = clipPlane * (2f / Vector4.Dot(clipPlane, corner));
		// Unity matrices index column-major, so 2, 6, 10 and 14 are the third row. Setting that
		// row to the scaled plane minus the fourth row makes clipPlane the new near plane.
		projection[2] = scaledPlane.x - projection[3];
		projection[6] = scaledPlane.y - projection[7];
		projection[10] = scaledPlane.z - projection[11];
		projection[14] = scaledPlane.w - projection[15];
		return projection;
	}

	public virtual void OnPreCull()
	{
		Matrix4x4 projectionMatrix = GetComponent<Camera>().projectionMatrix;
		Matrix4x4 worldToCameraMatrix = GetComponent<Camera>().worldToCameraMatrix;
		Vector3 planePosition = worldToCameraMatrix.MultiplyPoint(plane.position);
		Vector3 planeNormal = worldToCameraMatrix.MultiplyVector(-Vector3.up);
		planeNormal.Normalize();
		Vector4 clipPlane = planeNormal;
		// Gives w the value that puts plane.position exactly on the plane.
		clipPlane.w = -Vector3.Dot(planeNormal, planePosition);
		GetComponent<Camera>().projectionMatrix = CalculateObliqueMatrix(projectionMatrix, clipPlane);
	}

	public virtual void Main()
	{
	}
}
