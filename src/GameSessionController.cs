using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class GameSessionController : MonoBehaviour
{
	private LoadDbController loader;
	public LevelsDatabase db;
	private Level activelevel;
	private bool isActive;
	public Image img1;
	public Image img2;
	public Text img1txt;
	public Text img2txt;
	public InputController input;
	public KeyboardController keyboard;
	public GameObject[] hideInTeach;
	public GameObject[] showInTeach;
	public GameObject[] showInTeachTrue;

	public Level Level {
		get{ return activelevel; }
	}

	private bool dbLoaded = false;

	/// <summary>
	/// The loader is looked up in the root objects of build scene 0, so that scene must be loaded.
	/// The listener is added once, when the database loads.
	/// </summary>
	public void InitGameDB ()
	{
		if (!dbLoaded) {
			GameObject[] root = SceneManager.GetSceneByBuildIndex (0).GetRootGameObjects ();
			foreach (GameObject g in root) {
				if (g.GetComponent<LoadDbController> ()) {
					loader = g.GetComponent<LoadDbController> ();
					Debug.Log (g.name);
					break;
				}
			}
			if (loader != null) {
				db = loader.GetDatabase ();
				Debug.Log ("Loader finded");
				Debug.Log (db.name + " " + db.levels.Count);
				dbLoaded = true;
				input.trueText.AddListener (TrueEvent);
			} else {
				Debug.Log ("Loader not finded");
			}
		}
	}

	public void SetTeachState (bool b)
	{
		foreach (GameObject g in hideInTeach) {
			g.SetActive (!b);
		}
		foreach (GameObject g in showInTeach) {
			g.SetActive (b);
		}
		foreach (GameObject g in showInTeachTrue) {
			g.SetActive (b);
		}
	}

	public void TrueEvent ()
	{
		foreach (GameObject g in showInTeachTrue) {
			g.SetActive (false);
		}
	}

	/// <summary>
	/// When the keyboard is too small for the answer, the saved level advances past it and this
	/// recurses to the next level.
	/// </summary>
	public void InitLevel ()
	{
		SetTeachState (false);
		ClearText ();
		activelevel = db.GetNextLevel ();
		input.InitLevelString (activelevel.trueText);
		if (!keyboard.InitChars (activelevel.trueText)) {
			db.NextLevel ();
			InitLevel ();
			return;
		}
		img1.sprite = activelevel.pic1;
		img2.sprite = activelevel.pic2;
	}

	public void InitTeaching ()
	{
		SetTeachState (true);
		ClearText ();
		activelevel = db.GetNextLevel ();
		input.InitLevelString (activelevel.trueText);
		// If teaching setup fails, it falls back to a normal level with teaching objects hidden.
		if (!keyboard.InitTeaching (activelevel.trueText)) {
			InitLevel ();
			return;
		}
		img1.sprite = activelevel.pic1;
		img2.sprite = activelevel.pic2;
		Open1Word ();
		Open2Word ();
	}

	public void ClearText ()
	{
		img1txt.text = string.Empty;
		img2txt.text = string.Empty;
	}

	public void ClearInput ()
	{
		keyboard.ClearAll (false);
	}

	public void Open1Word ()
	{
		img1txt.text = activelevel.picText1;
	}

	public void Open2Word ()
	{
		img2txt.text = activelevel.picText2;
	}
}
