/*
 * Turns its object toward target every LateUpdate, once targets have moved.
 */
using UnityEngine;

public class CameraLookAt : MonoBehaviour
{
	public Transform target;

	void LateUpdate()
	{
		transform.LookAt (target);
	}
}
