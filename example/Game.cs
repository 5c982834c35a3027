// The host's part: builds what the scenes would hold, turns typed lines into taps, prints the screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using CustomUtils;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Kept a number of the comment lines here, since no overview can go on this line.
/// </summary>
public class Game
{
	public static readonly string DataUrl = new Uri (Path.Combine (AppContext.BaseDirectory, "data")).AbsoluteUri;
	/// <summary>
	/// Parent of every scene object but the loader; it stays inactive until the download callback
	/// activates it, so nothing under it wakes or starts before the levels exist.
	/// </summary>
	public readonly GameObject canvas = new GameObject ("Canvas");
	/// <summary>
	/// Buttons by object name, for Command; a later Btn with the same name replaces the earlier
	/// entry.
	/// </summary>
	private readonly Dictionary<string, Button> buttons = new Dictionary<string, Button> ();
	public GameSessionController session;
	public KeyboardController keyboard;
	public InputController input;
	public HelpPanelController help;
	public CoinsPanelController shop;

	/// <summary>
	/// Scene 0: the database loader, one LevelsDatabase per language.
	/// </summary>
	public static LoadDbController BuildLoader (string baseUrl)
	{
		// The loader sits on its own root outside the canvas, so its components wake at once while
		// the canvas is still inactive.
		GameObject root = new GameObject ("Loader");
		LoadDbController loadDb = root.AddComponent<LoadDbController> ();
		loadDb.loader = root.AddComponent<LevelsLoader> ();
		loadDb.loader.loader = root.AddComponent<AssetBundleLoad> ();
		// Languages that get the Russian levels; a test expects a Ukrainian system to play them.
		loadDb.langsLikeRus = new[] { SystemLanguage.Ukrainian, SystemLanguage.Belarusian };
		loadDb.databaaseParams = new[] { Parameters (baseUrl, SystemLanguage.English, "en"), Parameters (baseUrl, SystemLanguage.Russian, "ru") };
		return loadDb;
	}

	/// <summary>
	/// One database per language: code "ru" gives bundle URL baseUrl/levels_ru and cached file
	/// levels_ru, while both share the version URL.
	/// </summary>
	private static DatabaseParameters Parameters (string baseUrl, SystemLanguage lang, string code)
	{
		LevelsDatabase db = ScriptableObject.CreateInstance<LevelsDatabase> ();
		db.name = lang + " levels";
		db.appLang = lang;
		return new DatabaseParameters { db = db, m_bundleLevelsUrl = baseUrl + "/levels_" + code, m_bundleVersionUrl = baseUrl + "/version",
			m_assetName = "levels", m_fieldName = "levels", m_path = "levels", m_fileName = "levels_" + code };
	}

	public Game (string baseUrl)
	{
		LoadDbController loadDb = BuildLoader (baseUrl);
		// Deactivated before anything is added under it, so the controllers' Awake and Start wait
		// for the loaded levels.
		canvas.SetActive (false);
		session = Add<GameSessionController> (canvas, "session");
		session.img1 = Add<Image> (canvas, "picture1");
		session.img2 = Add<Image> (canvas, "picture2");
		session.img1txt = Add<Text> (canvas, "word1text");
		session.img2txt = Add<Text> (canvas, "word2text");
		input = session.input = Add<InputController> (canvas, "input");
		input.inputField = Child (canvas, "row");
		input.inputKeyPrefab = Add<InputKeyController> (canvas, "slot");
		// The slot template stays inactive so it never wakes or counts as shown; it hangs under
		// the canvas, not the row, so Slots never lists it.
		input.inputKeyPrefab.gameObject.SetActive (false);
		input.inputKeyPrefab.gameObject.AddComponent<Image> ();
		input.inputKeyPrefab.txt = Add<Text> (input.inputKeyPrefab.gameObject, "letter");
		input.inputKeyPrefab.bg = Add<Image> (input.inputKeyPrefab.gameObject, "bg");
		input.trueAnswerField = Child (canvas, "right");
		input.falseAnswerField = Child (canvas, "wrong");
		// The next button sits under the right-answer field, so a tap on it only goes through
		// while that field is active.
		Btn (input.trueAnswerField, "next", session.InitLevel);
		keyboard = session.keyboard = Add<KeyboardController> (canvas, "keyboard");
		keyboard.session = session;
		keyboard.input = input;
		keyboard.likeRuslang = loadDb.langsLikeRus;
		keyboard.charsLng = ScriptableObject.CreateInstance<LanguageChars> ();
		keyboard.charsLng.defaultValue = new LanguageString { lang = SystemLanguage.English, value = "abcdefghijklmnopqrstuvwxyz" };
		keyboard.charsLng.allLangs = new[] { new LanguageString { lang = SystemLanguage.Russian, value = "абвгдежзийклмнопрстуфхцчшщъыьэюя" } };
		keyboard.keys = new KeyController[12];
		for (int i = 0; i < keyboard.keys.Length; i++) {
			KeyController key = keyboard.keys [i] = Add<KeyController> (keyboard.gameObject, "key" + (i + 1));
			key.gameObject.AddComponent<Image> ();
			key.txt = Add<Text> (key.gameObject, "letter");
			key.teachClr = new Color (1, 0.8f, 0);
		}
		keyboard.teachFinger = Child (canvas, "finger");
		// The lambda reads help when tapped, since help is only assigned further down.
		session.hideInTeach = new[] { Btn (canvas, "help", () => help.Show ()).gameObject };
		session.showInTeach = new[] { keyboard.teachFinger };
		session.showInTeachTrue = new[] { Child (canvas, "teach tip") };
		Btn (canvas, "clear", session.ClearInput);
		Btn (canvas, "teach", session.InitTeaching);
		shop = Add<CoinsPanelController> (canvas, "coin shop");
		shop.gameObject.SetActive (false);
		Btn (shop.gameObject, "close", shop.Hide);
		help = Add<HelpPanelController> (canvas, "help panel");
		help.gameObject.SetActive (false);
		help.coins = shop;
		help.session = session;
		// Hint prices in coins: 100 coins, less two opened letters and both words, leaves 100 - 30
		// - 30 - 10 - 10 = 20, as a test expects.
		help.costOpenLetter = 30;
		help.costHideLetter = 20;
		help.costShow1Word = 10;
		help.costShow2Word = 10;
		help.costSkipLevel = 100;
		// Each hint button sits on the help panel, so it only takes taps while the panel is shown;
		// its cost Text is what gets stored.
		help.textOpenLetter = Hint ("open", help.OpenLetter);
		help.textHideLetter = Hint ("remove", help.HideLetter);
		help.textShow1Word = Hint ("word1", help.Show1Word);
		help.textShow2Word = Hint ("word2", help.Show2Word);
		help.textSkipLevel = Hint ("skip", help.SkipLevel);
		SoundManager sound = Add<SoundManager> (canvas, "sound");
		sound.source = sound.gameObject.AddComponent<AudioSource> ();
		sound.slotMachine = new AudioClip { name = "slot machine" };
		sound.correct = new AudioClip { name = "correct" };
		sound.keyboard = new AudioClip { name = "key" };
		// Under the canvas, so its Start, which initialises the database and the first level,
		// waits until the canvas is active.
		input.gameContr = Add<GameController> (canvas, "game");
		input.gameContr.session = session;
		// The callback activates the canvas, and the frame run next gives the newly woken
		// components their Start.
		loadDb.StartDownload (() => canvas.SetActive (true));
		Engine.RunFrame ();
	}

	private static GameObject Child (GameObject parent, string name)
	{
		GameObject g = new GameObject (name);
		g.transform.parent = parent.transform;
		return g;
	}

	private static T Add<T> (GameObject parent, string name) where T : Component
	{
		return Child (parent, name).AddComponent<T> ();
	}

	/// <summary>
	/// Registers the button by name so Command can tap it; each call adds one more listener.
	/// </summary>
	private Button Btn (GameObject parent, string name, UnityAction click)
	{
		Button b = buttons [name] = Add<Button> (parent, name);
		b.onClick.AddListener (click);
		return b;
	}

	private Text Hint (string name, UnityAction click)
	{
		return Add<Text> (Btn (help.gameObject, name, click).gameObject, "cost");
	}

	/// <summary>
	/// Visible and tappable means active all the way up and with an enabled Button, which the
	/// component's object must carry.
	/// </summary>
	public static bool Shown (Component c)
	{
		return c.gameObject.activeInHierarchy && c.GetComponent<Button> ().enabled;
	}

	/// <summary>
	/// The row's children in their current order, each read as an InputKeyController, so slot 1 is
	/// the first child.
	/// </summary>
	public InputKeyController[] Slots {
		get { return input.inputField.transform.Cast<Transform> ().Select (t => t.GetComponent<InputKeyController> ()).ToArray (); }
	}

	/// <summary>
	/// A Button's name taps it, a number taps that answer slot, letters tap the first shown key of each.
	/// </summary>
	public void Command (string line)
	{
		// The trimmed word is tried in order as a button name, a number, then letters, so a word
		// naming a button is never typed, and button names match only as written.
		string word = line.Trim ();
		int slot;
		if (buttons.ContainsKey (word)) {
			buttons [word].Click ();
		} else if (int.TryParse (word, out slot)) {
			// Number n taps child n - 1; 0, a negative number or one past the last slot finds
			// nothing, so nothing is tapped.
			Slots.ElementAtOrDefault (slot - 1)?.GetComponent<Button> ().Click ();
		} else {
			// Letters are upper-cased, so bat types B, A, T; Shown is checked afresh for each
			// letter, so a key an earlier tap hid is passed over, and a letter with no shown key
			// is skipped.
			foreach (char c in word.ToUpper ()) {
				keyboard.keys.FirstOrDefault (k => k.KeyValue == c.ToString () && Shown (k))?.GetComponent<Button> ().Click ();
			}
		}
		// One frame per command, so pending Start and Destroy calls happen before Screen reads the
		// state.
		Engine.RunFrame ();
	}

	public string Screen ()
	{
		StringBuilder s = new StringBuilder ("\n");
		if (!canvas.activeSelf) {
			return s.AppendLine ("No levels loaded.").ToString ();
		}
		s.AppendLine ("Solved " + LevelsDatabase.CurrentLevel + " of " + session.db.levels.Count + "   coins " + Settings.Coins);
		s.AppendLine ("Pictures: " + session.img1.sprite?.name + " | " + session.img2.sprite?.name);
		s.AppendLine ("Words:    " + session.img1txt.text + " | " + session.img2txt.text);
		// Disabled slots print as _, e.g. _ A _ after typing BA and tapping slot 1.
		s.AppendLine ("Answer:   " + string.Join (" ", Slots.Select (k => k.Enabled ? k.Value : "_")));
		// Hidden keys print as a dot, and teaching keys carry a star.
		s.AppendLine ("Keys:     " + string.Join (" ", keyboard.keys.Select (k => Shown (k) ? k.KeyValue + (k.teach ? "*" : "") : "."))
		+ (keyboard.teachFinger.activeSelf ? "   (finger on the * keys)" : ""));
		// At most one verdict is printed, RIGHT taking precedence.
		if (input.trueAnswerField.activeSelf || input.falseAnswerField.activeSelf) {
			s.AppendLine (input.trueAnswerField.activeSelf ? "RIGHT! (next)" : "WRONG");
		}
		if (help.gameObject.activeSelf) {
			s.AppendLine ("Help: open " + help.textOpenLetter.text + ", remove " + help.textHideLetter.text + ", word1 "
			+ help.textShow1Word.text + ", word2 " + help.textShow2Word.text + ", skip " + help.textSkipLevel.text);
		}
		if (shop.gameObject.activeSelf) {
			s.AppendLine ("Coin shop: not enough coins (close)");
		}
		return s.ToString ();
	}
}
