/*
 * Builds the on-screen letter keys for the current answer. It pads the answer with random letters
 * of the keyboard language and shuffles them. Presses are forwarded to InputController. The hint
 * methods either reveal the answer letters in order or hide filler keys. Their counters are reset
 * whenever InitChars or InitTeaching sets up a level.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class KeyboardController : MonoBehaviour
{
	public GameSessionController session;

	public InputController input;
	public KeyController[] keys;
	[HideInInspector]
	public SystemLanguage keyboardLang;
	public SystemLanguage[] likeRuslang;
	public LanguageChars charsLng;
	public GameObject teachFinger;

	private int helpCount = 0;
	private int helpRemoveCount = 0;

	// Use this for initialization
	void Start ()
	{
		// A system language listed in likeRuslang becomes Russian, and any other non-Russian
		// language becomes English.
		keyboardLang = Application.systemLanguage;
		foreach (SystemLanguage l in likeRuslang) {
			if (keyboardLang == l) {
				keyboardLang = SystemLanguage.Russian;
				break;
			}
		}
		if (keyboardLang != SystemLanguage.Russian) {
			keyboardLang = SystemLanguage.English;
		}
		Debug.Log (keyboardLang);
		InitKeyCallbacks ();
	}

	private void InitKeyCallbacks ()
	{
		foreach (KeyController k in keys) {
			k.keyPressed += KeyPressed;
		}
	}

	/// <summary>
	/// KeyDown has already hidden the key, so when the input is full the key is shown again.
	/// </summary>
	private void KeyPressed (KeyController k)
	{
		if (k.teach) {
			teachFinger.SetActive (false);
		}
		if (!input.IsFull ()) {
			input.AddPressedKey (k);
		} else {
			k.Show ();
		}
	}

	/// <summary>
	/// Puts the answer letter at position helpCount into the input. It uses the first unlocked key
	/// with that letter, then hides and locks the key. The counter advances even when no key
	/// matches. Example: for "CAT", the third call leaves helpCount at 3 and returns false.
	/// </summary>
	public bool AddHelpKey ()
	{
		if (helpCount < session.Level.trueText.Length) {
			string c = session.Level.trueText [helpCount].ToString ();
			foreach (KeyController k in keys) {
				if (k.KeyValue == c && !k.Lock) {
					k.Hide ();
					k.Lock = true;
					input.AddHelpKey (k);
					break;
				}
			}
			helpCount++;
		}
		if (helpCount < session.Level.trueText.Length) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// The limit is the number of filler keys. Example: 12 keys and a 4-letter answer allow 8
	/// removals.
	/// </summary>
	public bool RemoveHelpKey ()
	{
		if (helpRemoveCount < keys.Length - session.Level.trueText.Length) {
			foreach (KeyController k in GetWhongLetters()) {
				if (!k.Lock && !k.Pressed) {
					k.Hide ();
					k.Lock = true;
					break;
				}
			}
			helpRemoveCount++;
		}
		if (helpRemoveCount < keys.Length - session.Level.trueText.Length) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Each answer character claims a different key, and every key left unclaimed counts as filler.
	/// Example: for the answer "AA" with three "A" keys, two are claimed and the third is filler.
	/// </summary>
	private List<KeyController> GetWhongLetters ()
	{
		List<KeyController> keysL = new List<KeyController> ();
		List<KeyController> whongLetter = new List<KeyController> ();
		
		foreach (char c in session.Level.trueText) {
			foreach (KeyController k in keys) {
				if (k.KeyValue == c.ToString() && !keysL.Contains(k)) {
					keysL.Add (k);
					break;
				}
			}
		}
		foreach (KeyController k in keys) {
			if (!keysL.Contains(k)) {
				whongLetter.Add (k);
			}
		}

		return whongLetter;
	}

	public void SkipLevel ()
	{
		for (int i = 0; i < session.Level.trueText.Length; i++) {
			AddHelpKey ();
		}
	}

	/// <summary>
	/// Returns false when the answer is longer than the key count. InitLevel then skips that level.
	/// </summary>
	public bool InitChars (string str)
	{
		ClearState ();
		if (str.Length <= keys.Length) {
			InitKeyboard (GetShakedStr (str));
			return true;
		}
		return false;
	}

	/// <summary>
	/// The answer letters stay in order on the first keys, and the filler letters go to inactive
	/// buttons.
	/// </summary>
	public bool InitTeaching (string str)
	{
		ClearState ();
		if (str.Length <= keys.Length) {
			InitKeyboard (str + GetRandomKeys (keys.Length - str.Length), true, str.Length);
			return true;
		}
		return false;
	}

	private void ClearState ()
	{
		helpCount = 0;
		helpRemoveCount = 0;
	}

	/// <summary>
	/// The result always has keys.Length characters, so the loop in InitKeyboard stays within keys.
	/// Ordering by random keys shuffles the letters.
	/// </summary>
	private string GetShakedStr (string str)
	{
		int c = keys.Length - str.Length;
		str += GetRandomKeys (c);
		System.Random rnd = new System.Random ();
		var result = str.OrderBy (item => rnd.Next ());
		string r = string.Empty;
		foreach (char ch in result) {
			r += ch.ToString ();
		}
		return r;
	}

	private string GetRandomKeys (int count)
	{
		string str = string.Empty;
		for (int i = 0; i < count; i++) {
			str += GetRandomKey ().ToString ();
		}
		return str;
	}

	/// <summary>
	/// Random.Range with ints excludes the maximum. An empty character set makes the index read
	/// throw.
	/// </summary>
	private char GetRandomKey ()
	{
		string str = charsLng.GetChars (keyboardLang);
		return str [Random.Range (0, str.Length)];
	}

	private void InitKeyboard (string shakeStr, bool teaching = false, int wordLength = 0)
	{
		ClearAll (true);
		if (teaching) {
			for (int i = 0; i < shakeStr.Length; i++) {
				if (i >= keys.Length)
					break;
				if (teaching && i < wordLength) {
					keys [i].InitKeyValue (shakeStr [i].ToString (), true);
				} else {
					keys [i].InitKeyValue (shakeStr [i].ToString (), false, false);
				}
			}
		} else {
			for (int i = 0; i < shakeStr.Length; i++) {
				keys [i].InitKeyValue (shakeStr [i].ToString (), false);
			}
		}
	}

	/// <summary>
	/// Does nothing once the level is solved. With full set, locked keys are unlocked, and
	/// otherwise they stay hidden.
	/// </summary>
	public void ClearAll (bool full)
	{
		if (!input.LvlTrue) {
			foreach (KeyController k in keys) {
				if (full) {
					k.Unlock ();
				}
				k.ClearState ();
				k.Show ();
			}
			input.ClearAll ();
		}
	}
}
