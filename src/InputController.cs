/*
 * Manages the row of answer slots, one slot per character of the current answer. Keyboard presses
 * and hints fill the first free slot. Once every slot is filled, the letters are joined and
 * compared with the answer. A match locks all slots, shows the correct marker, advances the game
 * and fires trueText. A mismatch only shows the wrong marker.
 */
using System.Collections.Generic;
using UnityEngine;
using CustomUtils;

public class InputController : MonoBehaviour
{
	public GameController gameContr;
	public InputKeyController inputKeyPrefab;
	private List<InputKeyController> keys = new List<InputKeyController>();
	public GameObject inputField;
	public GameObject trueAnswerField;
	public GameObject falseAnswerField;
	private string trueFrase = string.Empty;
	private bool LevelIsTrue = false;
	public MyListener trueText = new MyListener ();

	public bool LvlTrue {
		get{ return LevelIsTrue; }
	}

	/// <summary>
	/// If no slot is free, the key is not placed, but the check still runs. KeyboardController
	/// tests IsFull before calling this.
	/// </summary>
	public void AddPressedKey (KeyController key)
	{
		foreach (InputKeyController k in keys) {
			if (!k.Enabled) {
				k.KeyPressed (key);
				break;
			}
		}
		CheckAnswer ();
	}

	public void AddHelpKey (KeyController key)
	{
		foreach (InputKeyController k in keys) {
			if (!k.Enabled && !k.Lock) {
				k.KeyHelpPressed (key);
				break;
			}
		}
		CheckAnswer ();
	}

	public int GetActiveCount ()
	{
		int count = 0;
		foreach (InputKeyController k in keys) {
			if (k.Enabled) {
				count++;
			}
		}
		return count;
	}

	public bool IsFull ()
	{
		if (GetActiveCount () >= keys.Count) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Example: slots holding "C", "A", "T" give "CAT", which is compared with the answer by plain
	/// string equality.
	/// </summary>
	private void CheckAnswer ()
	{
		if (GetActiveCount () >= keys.Count) {
			string enterFrase = string.Empty;
			foreach (InputKeyController k in keys) {
				enterFrase += k.Value;
			}
			if (enterFrase == trueFrase) {
				LevelIsTrue = true;
				foreach (InputKeyController k in keys) {
					k.LockKey ();
				}
				trueAnswerField.SetActive (true);
				falseAnswerField.SetActive (false);
				gameContr.Next ();
				SoundManager.instance.Correct ();
				MyAnalytic.CustomEventStatic ("FullWord", "True", enterFrase);
				trueText.Execute ();

			} else {
				trueAnswerField.SetActive (false);
				falseAnswerField.SetActive (true);
				MyAnalytic.CustomEventStatic ("FullWord","Wrong", enterFrase);
			}
		}
	}

	/// <summary>
	/// This must run for each level before the keyboard is set up. It resets the solved flag and
	/// builds s.Length new slots.
	/// </summary>
	public void InitLevelString (string s)
	{
		LevelIsTrue = false;
		trueAnswerField.SetActive (false);
		falseAnswerField.SetActive (false);
		trueFrase = s;
		InitInput (trueFrase.Length);
	}

	private void InitInput (int c)
	{
		DeleteAll ();
		for (int i = 0; i < c; i++) {
			CreateKey ();
		}
	}

	/// <summary>
	/// Help slots and locked slots ignore KeyDown, so revealed letters survive this.
	/// </summary>
	public void ClearAll ()
	{
		foreach (InputKeyController k in keys) {
			k.KeyDown ();
		}
	}

	private void CreateKey ()
	{
		if (inputKeyPrefab != null && inputField != null) {
			GameObject k = Instantiate (inputKeyPrefab.gameObject, inputField.transform);
			k.SetActive (true);
			keys.Add (k.GetComponent<InputKeyController> ());
			k.GetComponent<InputKeyController> ().keyPressed.AddListener (KeyPressed);
		} else {
			Debug.LogWarning ("Init all fields on Input controller!");
		}
	}

	/// <summary>
	/// Any tap that empties a slot hides both result markers.
	/// </summary>
	private void KeyPressed ()
	{
		trueAnswerField.SetActive (false);
		falseAnswerField.SetActive (false);
	}

	/// <summary>
	/// Destroy takes effect only at the end of the frame, so the old children remain until then.
	/// Clearing the list stops them from being counted.
	/// </summary>
	private void DeleteAll ()
	{
		keys.Clear ();
		foreach (Transform child in inputField.transform) {
			Destroy (child.gameObject);
		}
	}
}
