/*
 * Central hub that holds the references to the other controllers, which scripts reach through
 * SharedController. It also offers small actions: spawning an enemy, stopping player movement, and
 * showing a notification or tip that hides itself after a given time.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
	public UIController uiController;
	public Player player;
	public FadeInFadeOut fadeInfadeOut;
	public FamilyController familyController;
	public AmbushController ambushController;
	public SoundManager soundManager;
	public GameObject enemyPrefab;
	public Text achNotificationText;
	public Text tipText;

	public static GameController SharedController()
	{
		return FindObjectOfType<GameController> ();
	}

	public void StopJoystickMovement()
	{
		player.canMove = false;
	}

	public void CallEnemyGenerator()
	{
		Instantiate (enemyPrefab);
	}

	public void ShowAchNotification(string text, float seconds)
	{
		Show (achNotificationText, text, seconds, "HideAchNotification");
	}

	public void ShowTipText(string text, float seconds)
	{
		Show (tipText, text, seconds, "HideTipText");
	}

	// A newer text gets its full time: the pending hide of the older one is dropped.
	void Show(Text label, string text, float seconds, string hideMethod)
	{
		label.text = text;
		label.gameObject.SetActive (true);
		CancelInvoke (hideMethod);
		// Example: a tip shown for 3 seconds at time 5 and another shown at time 6 is hidden at 9,
		// not 8.
		Invoke (hideMethod, seconds);
	}

	void HideAchNotification()
	{
		achNotificationText.gameObject.SetActive (false);
	}

	void HideTipText()
	{
		tipText.gameObject.SetActive (false);
	}
}
