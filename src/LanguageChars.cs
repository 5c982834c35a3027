/*
 * Maps a system language to its keyboard letters, returned in upper case. A language that matches
 * neither the default nor any list entry gets the default letters.
 */
using UnityEngine;

[System.Serializable]
[CreateAssetMenu(fileName = "chars", menuName = "Levels/Lang Chars Database", order = 1)]
public class LanguageChars : ScriptableObject
{
	public LanguageString defaultValue;
	public LanguageString[] allLangs;

	public string GetChars (SystemLanguage lng)
	{
		string v = defaultValue.value;
		if (defaultValue.lang == lng) {
			return v.ToUpper ();
		}
		foreach (LanguageString l in allLangs) {
			if (l.lang == lng) {
				v = l.value;
				break;
			}
		}
		return v.ToUpper ();
	}
}

[System.Serializable]
public class LanguageString
{
	public SystemLanguage lang;
	public string value;
}
