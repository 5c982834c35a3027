/*
 * Drives a fresh Game with the typed commands the console host uses, then checks the pictures,
 * answer slots, keys, coins and saved level that follow. The constructor resets the scene, prefs
 * and cache before each test, and Fresh turns off parallel runs because the engine state is
 * static. Expected words and sprite names come from the level data under Game.DataUrl, whose first
 * level is BAT.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
	private readonly Game game;

	public GameTests ()
	{
		Fresh.Reset ();
		game = new Game (Game.DataUrl);
	}

	private string Answer {
		get { return string.Concat (game.Slots.Select (s => s.Enabled ? s.Value : "_")); }
	}

	private string ShownKeys {
		// Sorted, so the shuffled key order does not matter.
		get { return string.Concat (game.keyboard.keys.Where (Game.Shown).Select (k => k.KeyValue).OrderBy (c => c)); }
	}

	private void Tap (params string[] lines)
	{
		foreach (string line in lines) {
			game.Command (line);
		}
	}

	[Fact]
	public void StartShowsTheSavedLevelOnAShuffledKeyboard ()
	{
		Assert.Equal ("bat_animal bat_baseball", game.session.img1.sprite.name + " " + game.session.img2.sprite.name);
		Assert.Equal ("___", Answer);
		Assert.Equal (12, ShownKeys.Length);
		Assert.All ("BAT", c => Assert.Contains (c, ShownKeys));
	}

	[Fact]
	public void RussianLikeLanguagePlaysRussianLevels ()
	{
		// Resetting again clears the constructor's game; Ukrainian is among the Russian-like
		// languages.
		Fresh.Reset (SystemLanguage.Ukrainian);
		Game ru = new Game (Game.DataUrl);
		Assert.Equal ("КЛЮЧ", ru.session.Level.trueText);
		Assert.All (ru.keyboard.keys, k => Assert.InRange (k.KeyValue [0], 'А', 'Я'));
	}

	[Fact]
	public void RightAnswerLocksTheRowAndAdvancesTheSavedLevel ()
	{
		bool solved = false;
		game.input.trueText.AddListener (() => solved = true);
		Tap ("BAT");
		Assert.True (solved && game.input.trueAnswerField.activeSelf && game.Slots.All (s => s.Lock));
		Assert.Equal (1, LevelsDatabase.CurrentLevel);
	}

	[Fact]
	public void WrongAnswerShowsTheFalseField ()
	{
		Tap ("TAB");
		Assert.True (game.input.falseAnswerField.activeSelf);
		Assert.False (game.input.trueAnswerField.activeSelf);
		Assert.Equal (0, LevelsDatabase.CurrentLevel);
	}

	[Fact]
	public void TappedSlotsAndClearGiveLettersBackButASolvedRowStays ()
	{
		Tap ("BA", "1");
		Assert.Equal ("_A_", Answer);
		Assert.Contains ('B', ShownKeys);
		Tap ("clear");
		Assert.Equal ("___", Answer);
		Assert.Equal (12, ShownKeys.Length);
		// Once BAT is solved the row is locked, so clear leaves it in place.
		Tap ("BAT", "clear");
		Assert.Equal ("BAT", Answer);
	}

	[Fact]
	public void NextShowsTheFollowingLevelAndWrapsAfterTheLast ()
	{
		bool ended = false;
		game.session.db.levelsEnd.AddListener (() => ended = true);
		Tap ("BAT", "next");
		Assert.Equal ("bark_tree", game.session.img1.sprite.name);
		Assert.Equal ("____", Answer);
		// Three levels here: after RING, next wraps back to BAT and raises levelsEnd.
		Tap ("BARK", "next", "RING", "next");
		Assert.True (ended);
		Assert.Equal ("BAT", game.session.Level.trueText);
	}

	[Fact]
	public void TeachingPutsTheAnswerInOrderOnTheFirstKeys ()
	{
		Tap ("teach");
		Assert.Equal ("BAT", string.Concat (game.keyboard.keys.Take (3).Select (k => k.KeyValue)));
		Assert.True (game.keyboard.keys.Take (3).All (k => k.teach) && game.keyboard.keys.Skip (3).All (k => !k.gameObject.activeSelf));
		Assert.Equal ("NIGHT FLYER SPORTS GEAR", game.session.img1txt.text + " " + game.session.img2txt.text);
		Assert.True (game.keyboard.teachFinger.activeSelf && game.session.showInTeachTrue [0].activeSelf && !game.session.hideInTeach [0].activeSelf);
		Tap ("B");
		Assert.False (game.keyboard.teachFinger.activeSelf);
		Tap ("AT");
		Assert.False (game.session.showInTeachTrue [0].activeSelf);
	}

	[Fact]
	public void HintsCostTheirPriceAndOpenLettersInAnswerOrder ()
	{
		Settings.Coins = 100;
		Tap ("help");
		Assert.Equal ("30", game.help.textOpenLetter.text);
		// Each hint closes the panel, so help is tapped before each one; clear keeps opened
		// letters, and 100 - 30 - 30 - 10 - 10 leaves 20.
		Tap ("open", "help", "open", "clear");
		Assert.Equal ("BA_", Answer);
		Tap ("help", "word1", "help", "word2");
		Assert.Equal ("NIGHT FLYER SPORTS GEAR", game.session.img1txt.text + " " + game.session.img2txt.text);
		Assert.Equal (20, Settings.Coins);
		Assert.False (game.help.gameObject.activeSelf);
	}

	[Fact]
	public void RemoveNeverTakesAnAnswerLetter ()
	{
		Settings.Coins = 1000;
		// Twelve removes, more than the nine letters outside BAT, still leave its three keys.
		for (int i = 0; i < 12; i++) {
			Tap ("help", "remove");
		}
		Assert.Equal ("ABT", ShownKeys);
		Tap ("BAT");
		Assert.True (game.input.LvlTrue);
	}

	[Fact]
	public void SkipAfterAnOpenedLetterSolvesTheLevel ()
	{
		Settings.Coins = 1000;
		Tap ("help", "open", "help", "skip");
		Assert.Equal ("BAT", Answer);
		Assert.True (game.input.LvlTrue);
		Assert.Equal (1, LevelsDatabase.CurrentLevel);
	}

	[Fact]
	public void ShortfallDeductsNothingAndOpensTheCoinShop ()
	{
		// 20 coins are short of the 30 an opened letter costs.
		Settings.Coins = 20;
		Tap ("help", "open");
		Assert.Equal (20, Settings.Coins);
		Assert.Equal ("___", Answer);
		Assert.True (!game.help.gameObject.activeSelf && game.shop.gameObject.activeSelf);
	}

	[Fact]
	public void LevelLongerThanTheKeyboardIsPassedOver ()
	{
		game.session.db.levels.Insert (0, new Level { trueText = "ABCDEFGHIJKLM" });
		game.session.InitLevel ();
		// The frame carries out any Destroy calls the rebuild queued, so Answer sees only the
		// current slots.
		Engine.RunFrame ();
		Assert.Equal ("BAT", game.session.Level.trueText);
		Assert.Equal ("___", Answer);
	}
}
