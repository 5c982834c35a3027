/*
 * Asset holding the level list. Progress is a single index kept in PlayerPrefs and shared by every
 * database asset. Loaded levels are appended to the list.
 */
using System.Collections.Generic;
using UnityEngine;
using CustomUtils;
using System.Linq;
using UnityEngine.SceneManagement;

[System.Serializable]
[CreateAssetMenu(fileName = "Levels Database", menuName = "Levels/Levels Database", order = 1)]
public class LevelsDatabase : SingletonScriptableObject<LevelsDatabase>
{
	public SystemLanguage appLang = SystemLanguage.English;
	public List<Level> levels = new List<Level> ();
	public MyListener levelsEnd = new MyListener ();
	private Level last;
	private static bool firstLaunch = true;

	public void AddLevels (List<Level> newLevels)
	{
		levels.AddRange (newLevels);
	}

	/// <summary>
	/// The static flag is shared by every instance. The first successful call in a run takes the
	/// saved level, or returns null if that index is past the end.
	/// </summary>
	public Level GetLevel (Level.HighLevel type)
	{
		Level lvl = null;
		if (firstLaunch) {
			lvl = Lastlevel ();
		} else {
			lvl = GetNextLevel ();
		}
		return lvl;
	}

	public static int CurrentLevel {
		get{ return PlayerPrefs.GetInt ("currentLevelDb", 0); }
		set{ PlayerPrefs.SetInt ("currentLevelDb", value); }
	}

	private Level Lastlevel ()
	{
		if (CurrentLevel >= levels.Count) {
			return null;
		}
		firstLaunch = false;
		return levels [CurrentLevel];
	}

	/// <summary>
	/// This does not advance. Example: with 10 levels and CurrentLevel 10, the index wraps to 0 and
	/// levelsEnd fires. An empty list throws.
	/// </summary>
	public Level GetNextLevel ()
	{
		int index = CurrentLevel;
		if (index >= levels.Count) {
			index = CurrentLevel = 0;
			levelsEnd.Execute ();
		} 
		return levels [index];
	}

	public void NextLevel ()
	{
		CurrentLevel++;
	}
}
