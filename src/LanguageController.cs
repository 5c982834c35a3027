/*
 * Gives a localized string. Russian returns defaultStr; other languages return their matching
 * entry, else the first entry, else defaultStr.
 */
using UnityEngine;

[System.Serializable]
[CreateAssetMenu(fileName = "Frase", menuName = "Frases/Frase Language", order = 1)]
public class LanguageController : ScriptableObject
{
	public string defaultStr;
	public StringValue[] lines;

	public string Value {
		get {
			SystemLanguage lang = Application.systemLanguage;
			if (lang == SystemLanguage.Russian) {
				return defaultStr;
			}
			foreach (StringValue s in this.lines) {
				if (s.language == lang) {
					return s.val;
				}
			}
			if (lines.Length > 0) {
				return lines [0].val;
			}
			return defaultStr;
		}
	}
}
