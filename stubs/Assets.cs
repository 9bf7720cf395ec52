// Small working replacements of the outside assets that the scripts call: the spline mover, the
// minimap item and the analytics wrapper. Written from their callers here, not from the assets.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace SWS
{
	public class PathManager : MonoBehaviour
	{
		public Transform[] waypoints;
	}

	// Moves its object along the path's waypoints, frame by frame and round again, until stopped.
	public class splineMove : MonoBehaviour
	{
		public PathManager pathContainer;
		public float speed = 10f;

		bool moving;
		int next;

		public void StartMove()
		{
			moving = true;
			next = 0;
		}

		public void Stop()
		{
			moving = false;
		}

		void Update()
		{
			if (!moving)
				return;
			Vector3 target = pathContainer.waypoints[next].position;
			transform.position = Vector3.MoveTowards (transform.position, target, speed * Time.deltaTime);
			if (transform.position.Equals (target))
				next = (next + 1) % pathContainer.waypoints.Length;
		}
	}
}

public enum ItemEffect
{
	None
}

// A minimap item: when it starts, its marker is made from GraphicPrefab with Icon; DestroyItem
// takes the marker off the minimap.
public class bl_MiniMapItem : MonoBehaviour
{
	public GameObject GraphicPrefab;
	public Sprite Icon;
	public float Size = 8f;
	public bool OffScreen;
	public bool isInteractable;
	public float BorderOffScreen;
	public float OffScreenSize;
	public ItemEffect m_Effect;

	GameObject marker;

	void Start()
	{
		marker = Instantiate (GraphicPrefab);
		marker.GetComponent<Image> ().sprite = Icon;
		marker.transform.position = transform.position;
		marker.transform.localScale = Vector3.one * Size;
		Console.WriteLine ("Minimap: " + name + " marked");
	}

	public void DestroyItem(bool immediate)
	{
		if (marker)
			Console.WriteLine ("Minimap: " + name + " unmarked");
		Destroy (marker);
	}
}

// Stand-in for the analytics service: each event is written to the console.
public class KTFlurry
{
	public static readonly KTFlurry Instance = new KTFlurry ();

	public void LogEvent(string eventName)
	{
		Console.WriteLine ("Analytics: " + eventName);
	}
}
