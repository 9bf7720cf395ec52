/*
 * Keeps its object at target's position plus offset, applied again every LateUpdate or on
 * ResetCamera.
 */
using UnityEngine;

public class KTCamera : MonoBehaviour
{
	public Transform target;
	public Vector3 offset;

	void LateUpdate()
	{
		ResetCamera ();
	}

	public void ResetCamera()
	{
		transform.position = target.position + offset;
	}
}
