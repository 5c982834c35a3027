using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class LoaderTests
{
	/// <summary>
	/// Each test instance gets its own temporary directory, which acts as the server root; Load
	/// passes its file URI to Game.BuildLoader.
	/// </summary>
	private readonly string remote = Directory.CreateTempSubdirectory ().FullName;
	/// <summary>
	/// Counts calls of the StartDownload callback during the latest Load.
	/// </summary>
	private int completed;

	public LoaderTests ()
	{
		// xUnit builds a new instance for every test, so this runs as per-test setup before each
		// one.
		Fresh.Reset ();
	}

	private void Serve (string version, string answer)
	{
		// Deleting the file first lets a null version act as an unreachable version file;
		// File.Delete does not throw when the file is absent.
		File.Delete (Path.Combine (remote, "version"));
		if (version != null) {
			File.WriteAllText (Path.Combine (remote, "version"), version);
		}
		// Writes a bundle holding one level whose trueText is the given answer, e.g. "ONE".
		File.WriteAllText (Path.Combine (remote, "levels_en"), "{\"levels\": {\"levels\": [{\"trueText\": \"" + answer + "\"}]}}");
	}

	private string Load ()
	{
		LoadDbController loadDb = Game.BuildLoader (new Uri (remote).AbsoluteUri);
		completed = 0;
		string levels = null;
		// The assertion right after this call expects the callback to have run exactly once before
		// StartDownload returns.
		loadDb.StartDownload (() => {
			completed++;
			// Joins every level's trueText with commas, so an empty database yields "".
			levels = string.Join (",", loadDb.GetDatabase ().levels.Select (l => l.trueText));
		});
		Assert.Equal (1, completed);
		return levels;
	}

	[Fact]
	public void NewerVersionDownloadsElseTheCacheLoads ()
	{
		// On the first load, version 2 downloads ONE. With the version unchanged, the cached ONE
		// stays even though the server now has TWO. Version 3 then fetches TWO.
		Serve ("2", "ONE");
		Assert.Equal ("ONE", Load ());
		Assert.Equal (2, LoadDbController.LevelsVersion);
		Serve ("2", "TWO");
		Assert.Equal ("ONE", Load ());
		Serve ("3", "TWO");
		Assert.Equal ("TWO", Load ());
	}

	[Fact]
	public void UnreachableVersionDownloadsOnlyWhenNothingIsCached ()
	{
		// With no version file, the bundle is fetched only when nothing is cached yet.
		Serve (null, "ONE");
		Assert.Equal ("ONE", Load ());
		Serve (null, "TWO");
		Assert.Equal ("ONE", Load ());
	}

	[Fact]
	public void UnreachableBundleStillEndsTheLoad ()
	{
		// A version file with no levels_en still ends the load with one callback and an empty
		// database.
		File.WriteAllText (Path.Combine (remote, "version"), "1");
		Assert.Equal ("", Load ());
	}

	[Fact]
	public void DatabaseFollowsTheDeviceLanguage ()
	{
		LoadDbController loadDb = Game.BuildLoader ("file:///nowhere");
		// Ukrainian maps to the Russian database, and German falls back to English.
		Assert.Equal (SystemLanguage.Russian, loadDb.GetParameters (SystemLanguage.Ukrainian).db.appLang);
		Assert.Equal (SystemLanguage.Russian, loadDb.GetParameters (SystemLanguage.Russian).db.appLang);
		Assert.Equal (SystemLanguage.English, loadDb.GetParameters (SystemLanguage.German).db.appLang);
	}

	[Fact]
	public void FirstGetLevelResumesTheSavedLevel ()
	{
		LevelsDatabase db = ScriptableObject.CreateInstance<LevelsDatabase> ();
		db.AddLevels (new List<Level> { new Level { trueText = "A" }, new Level { trueText = "B" } });
		// With two levels, 2 is past the end and gives null, while 1 resumes "B", so the saved
		// level acts as a zero-based index.
		LevelsDatabase.CurrentLevel = 2;
		Assert.Null (db.GetLevel (Level.HighLevel.Easy));
		LevelsDatabase.CurrentLevel = 1;
		Assert.Equal ("B", db.GetLevel (Level.HighLevel.Easy).trueText);
	}

	[Fact]
	public void PhrasesPicturesAndLettersFollowTheLanguage ()
	{
		LanguageController phrase = ScriptableObject.CreateInstance<LanguageController> ();
		phrase.defaultStr = "Привет";
		phrase.lines = new[] { new StringValue { language = SystemLanguage.German, val = "Hallo" }, new StringValue { language = SystemLanguage.English, val = "Hello" } };
		LanguageImgController img = ScriptableObject.CreateInstance<LanguageImgController> ();
		img.defaultImg = new Sprite { name = "ru" };
		img.lines = new[] { new ImgValue { language = SystemLanguage.German, val = new Sprite { name = "de" } } };
		LanguageChars chars = ScriptableObject.CreateInstance<LanguageChars> ();
		chars.defaultValue = new LanguageString { lang = SystemLanguage.English, value = "ab" };
		chars.allLangs = new[] { new LanguageString { lang = SystemLanguage.Russian, value = "аб" } };
		Application.systemLanguage = SystemLanguage.Russian;
		// Under Russian, the default phrase and picture are used, and the letters come back
		// upper-cased.
		Assert.Equal (("Привет", "ru", "АБ"), (phrase.Value, img.Value.name, chars.GetChars (Application.systemLanguage)));
		Application.systemLanguage = SystemLanguage.English;
		Assert.Equal (("Hello", "de", "AB"), (phrase.Value, img.Value.name, chars.GetChars (Application.systemLanguage)));
		Application.systemLanguage = SystemLanguage.Ukrainian;
		Assert.Equal (("Hallo", "de", "AB"), (phrase.Value, img.Value.name, chars.GetChars (Application.systemLanguage)));
	}
}
