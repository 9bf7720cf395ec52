/*
 * Spawns a cub from cubPrefab and records in the saved progress that a cub was born.
 */
using UnityEngine;

public class FamilyController : MonoBehaviour
{
	public GameObject cubPrefab;

	public void CubBorned()
	{
		Instantiate (cubPrefab);
		Controller.CubBorned ();
		print ("A cub is born");
	}
}
