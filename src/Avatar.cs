/*
 * Shows a sprite with either a fixed label or an editable name kept in PlayerPrefs under the key
 * given to SetItems, so SetItems must run before an edit is saved.
 */
using UnityEngine;
using UnityEngine.UI;

public class Avatar : MonoBehaviour 
{
	public Image icon;
	public Text iconName;
	public InputField inputField;
	string nameKey;

	void Start () {
		
	}

	public void SetItems(Sprite sprite, string text)
	{
		icon.sprite = sprite;
		gameObject.SetActive (true);

		if (inputField == null) {
			iconName.text = text;
		} else {
			nameKey = text;
			inputField.text = GetPersistedName ();
		}
	}

	public void OnEndEditName(string name)
	{
		inputField.text = name;
		PersistName (name);
	}

	string GetPersistedName()
	{
		// When nothing is stored yet, the key text itself is shown as the name.
		string defaultName = PlayerPrefs.GetString (nameKey);
		if (string.IsNullOrEmpty (defaultName))
			return nameKey;
		else
			return defaultName;
	}

	void PersistName(string name)
	{
		PlayerPrefs.SetString (nameKey, name);
		PlayerPrefs.Save (); 
	}
}
