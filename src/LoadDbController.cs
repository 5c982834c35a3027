/*
 * Chooses the level database for the system language and starts the AbstractLoader for it. The
 * loaded levels are appended to that database. The completion callback fires only once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using CustomUtils;

public class LoadDbController : MonoBehaviour
{
	public AbstractLoader loader;
	public SystemLanguage[] langsLikeRus;
	public DatabaseParameters[] databaaseParams;
	public LevelsDatabase db;
	/// <summary>
	/// The default of -1 means that on first run any fetched version of 0 or more triggers a
	/// download.
	/// </summary>
	public static int LevelsVersion {
		get{ return PlayerPrefs.GetInt ("levelsVersion", -1); }
		set{ PlayerPrefs.SetInt ("levelsVersion", value); }
	}

	public MyListener loadCompleteEvent = new MyListener ();

	public void StartDownload (emptyDelegate complete)
	{
		DatabaseParameters parms = GetParameters (Application.systemLanguage);
		db = parms.db;
		loadCompleteEvent.AddListener (complete);
		loader.StartLoad (this, parms, LoadComplete);
	}

	/// <summary>
	/// The event is dropped after it fires, so any later completion does nothing.
	/// </summary>
	private void LoadComplete ()
	{
		Debug.Log ("DB loaded");
		if (loadCompleteEvent != null) {
			loadCompleteEvent.Execute ();
			loadCompleteEvent = null;
		}
	}

	private void LoadError ()
	{
		Debug.Log ("DB loaded error");
		SystemLanguage lang = Application.systemLanguage;
		db = GetParameters (lang).db;
	}

	/// <summary>
	/// Russian-like languages count as Russian. An exact match wins; otherwise the last English
	/// database is used, or null if there is none. Example: German without its own database gets
	/// English.
	/// </summary>
	public DatabaseParameters GetParameters (SystemLanguage lang)
	{
		DatabaseParameters param = null;
		foreach (SystemLanguage l in langsLikeRus) {
			if (lang == l) {
				lang = SystemLanguage.Russian;
				break;
			}
		}
		foreach (DatabaseParameters d in databaaseParams) {
			if (d.db.appLang == SystemLanguage.English) {
				param = d;
			}
			if (d.db.appLang == lang) {
				param = d;
				break;
			}
		}
		return param;
	}

	public void InitLevels (List<Level> ld)
	{
		db.AddLevels (ld);
	}

	public LevelsDatabase GetDatabase ()
	{
		return db;
	}
}

[System.Serializable]
public class DatabaseParameters
{
	public LevelsDatabase db;
	public string m_bundleLevelsUrl;
	public string m_bundleVersionUrl;
	public string m_assetName;
	public string m_fieldName;
	public string m_path;
	public string m_fileName;
}
