/*
 * Holds one answer slot. It stores the letter of the keyboard key that filled it. Tapping it
 * returns that key to the keyboard and empties the slot. Slots filled by a hint, or locked after a
 * correct answer, cannot be emptied.
 */
using UnityEngine;
using UnityEngine.UI;
using CustomUtils;

[RequireComponent (typeof(Button))]
public class InputKeyController : MonoBehaviour
{
	public Text txt;
	public Image bg;
	private Button btn;
	private KeyController key;
	public MyListener keyPressed = new MyListener ();
	private bool isHelp = false;
	private bool filled = false;

	public bool Enabled {
		get{ return this.filled; }
	}

	public bool Lock {
		get{ return isHelp; }
	}

	/// <summary>
	/// Every slot starts empty.
	/// </summary>
	private void Awake ()
	{
		btn = gameObject.GetComponent<Button> ();
		btn.onClick.AddListener (KeyDown);
		Hide ();
	}

	/// <summary>
	/// LockKey uses the same flag as help letters, so a solved answer can no longer be edited.
	/// </summary>
	public void LockKey ()
	{
		isHelp = true;
	}

	public void KeyPressed (KeyController k)
	{
		filled = true;
		key = k;
		val = key.KeyValue;
		txt.text = key.KeyValue;
		Show ();
	}

	public void KeyHelpPressed (KeyController k)
	{
		filled = true;
		isHelp = true;
		key = k;
		val = key.KeyValue;
		txt.text = key.KeyValue;
		Show ();
	}

	public void KeyDown ()
	{
		if (!isHelp) {
			if (key != null) {
				key.Show ();
			}
			Hide ();
			keyPressed.Execute ();
		}			
	}

	private string val = string.Empty;

	public string Value {
		get{ return this.val; }
	}

	public void Show ()
	{
		filled = true;
		btn.enabled = true;
		btn.GetComponent<Image> ().enabled = true;
		txt.enabled = true;
		bg.enabled = false;
	}

	/// <summary>
	/// For help or locked slots this does nothing, so their letter and value stay.
	/// </summary>
	public void Hide ()
	{
		if (!isHelp) {
			filled = false;
			btn.enabled = false;
			btn.GetComponent<Image> ().enabled = false;
			txt.enabled = false;
			val = string.Empty;
			bg.enabled = true;	
		}
	}
}
