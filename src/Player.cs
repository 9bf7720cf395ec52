using UnityEngine;

public class Player : MonoBehaviour
{
	public Vector3 homePosition;
	public bool canMove = true;
	public bool isHowling = false;

	// The argument says whether the player may move meanwhile.
	public void Howl(bool canMove)
	{
		isHowling = true;
		this.canMove = canMove;
	}

	public void StopHowling(bool canMove)
	{
		isHowling = false;
		this.canMove = canMove;
	}

	public void MovePlayerToHomePosition()
	{
		transform.position = homePosition;
	}
}
