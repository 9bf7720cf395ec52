/*
 * A serializable key and value pair, both starting as empty strings.
 */
using System;

[Serializable]
public class TutorialData
{
	public string key = string.Empty;
	public string value = string.Empty;
}
