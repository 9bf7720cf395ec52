/*
 * Spawns one copy of the ambush prefab ambushDelay seconds, 10 by default, after ScheduleAmbush is
 * called.
 */
using UnityEngine;

public class AmbushController : MonoBehaviour
{
	public GameObject ambushPrefab;
	public float ambushDelay = 10f;

	public void ScheduleAmbush()
	{
		Invoke ("Ambush", ambushDelay);
	}

	void Ambush()
	{
		Instantiate (ambushPrefab);
		print ("Ambush!");
	}
}
