/*
 * A single keyboard key holding one letter. A tap hides the key and raises keyPressed with the key
 * itself. Lock freezes the key's visibility, and teach mode paints it with teachClr.
 */
using UnityEngine;
using UnityEngine.UI;

public delegate void keyDelegate (KeyController key);

[RequireComponent (typeof(Button))]
public class KeyController : MonoBehaviour
{
	public Text txt;
	private bool isPressed = false;
	private Button btn;
	public Color teachClr;
	private Color defaultClr;
	[HideInInspector]
	public bool teach = false;
	private bool locked = false;
	public bool Lock {
		get{ return locked; }
		set{ locked = value; }
	}

	public bool Pressed {
		get{ return this.isPressed; }
		set{ isPressed = value; }
	}

	public event keyDelegate keyPressed;

	/// <summary>
	/// The starting color is saved so that non-teaching keys can return to it.
	/// </summary>
	private void Awake ()
	{
		btn = gameObject.GetComponent<Button> ();
		btn.onClick.AddListener (KeyDown);
		defaultClr = btn.GetComponent<Image> ().color;
	}

	/// <summary>
	/// Lock is cleared before Show so the key becomes visible. When activeButton is false the whole
	/// object is deactivated, which is how teaching mode hides the filler keys.
	/// </summary>
	public void InitKeyValue (string s, bool teach = false, bool activeButton = true)
	{
		this.teach = teach;
		Lock = false;
		keyValue = s;
		txt.text = s;
		if (!teach) {
			btn.gameObject.SetActive (activeButton);
			btn.GetComponent<Image> ().color = defaultClr;
		} else {
			btn.gameObject.SetActive (activeButton);
			btn.GetComponent<Image> ().color = teachClr;
		}

		ClearState ();
		Show ();
	}

	/// <summary>
	/// A tap is ignored while the key is locked, already pressed, or has an empty value.
	/// </summary>
	public void KeyDown ()
	{
		if (!Lock) {
			if (!isPressed && KeyValue != string.Empty) {
				isPressed = true;
				SoundManager.instance.Keyboard ();
				Hide ();
				if (keyPressed != null) {
					keyPressed (this);
				}
			}
		}
	}

	private string keyValue = string.Empty;

	public string KeyValue {
		get{ return this.keyValue; }
	}

	public void ClearState ()
	{
		isPressed = false;
	}

	public void Unlock ()
	{
		Lock = false;
	}

	/// <summary>
	/// Show also clears the pressed flag so the key can be tapped again. A locked key keeps its
	/// current look and state.
	/// </summary>
	public void Show ()
	{
		if (!Lock) {
			btn.enabled = true;
			btn.GetComponent<Image> ().enabled = true;
			txt.enabled = true;
			ClearState ();
		}
	}

	public void Hide ()
	{
		if (!Lock) {
			btn.enabled = false;
			btn.GetComponent<Image> ().enabled = false;
			txt.enabled = false;
		}
	}
}
