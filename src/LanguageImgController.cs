/*
 * Gives a localized sprite. Russian returns defaultImg; other languages return their matching
 * entry, else the first entry, else defaultImg.
 */
using UnityEngine;

[System.Serializable]
[CreateAssetMenu(fileName = "Image", menuName = "Frases/Frase img Language", order = 1)]
public class LanguageImgController : ScriptableObject
{
	public Sprite defaultImg;
	public ImgValue[] lines;

	public Sprite Value {
		get {
			SystemLanguage lang = Application.systemLanguage;
			if (lang == SystemLanguage.Russian) {
				return defaultImg;
			}
			foreach (ImgValue s in this.lines) {
				if (s.language == lang) {
					return s.val;
				}
			}
			if (lines.Length > 0) {
				return lines [0].val;
			}
			return defaultImg;
		}
	}
}
