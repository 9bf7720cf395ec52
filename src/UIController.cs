/*
 * Controls the in-game HUD: hides the whole game UI or only the instructions text, and sets the
 * quest title shown; each field must be assigned first.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIController : MonoBehaviour
{
	public GameObject gameUI;
	public Text questTitleText;
	public Text instructionsText;

	public void DisableGameUI()
	{
		gameUI.SetActive (false);
	}

	public void UpdateQuestTitle(string title)
	{
		questTitleText.text = title;
	}

	public void HideInstructionsText()
	{
		instructionsText.gameObject.SetActive (false);
	}
}
