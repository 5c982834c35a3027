/*
 * Loads the level list for a LoadDbController. StartLoad builds the loader's settings from
 * DatabaseParameters and asks the server for the levels version. It compares that number with the
 * stored one, then either reads the bundle already on the device or downloads it first. Success
 * and failure both fire eventLoadEnd.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CustomUtils;

public delegate void emptyDelegate ();

public abstract class AbstractLoader : MonoBehaviour
{
	public AssetBundleLoad loader;
	public MyListener eventLoadEnd = new MyListener ();
	private LoadDbController loadDb;

	/// <summary>
	/// The settings must be applied before CheckVersion, because the version request uses the URL
	/// they carry. Each call adds another listener to eventLoadEnd.
	/// </summary>
	public void StartLoad (LoadDbController ld, DatabaseParameters dbparam, emptyDelegate loadFinish)
	{
		eventLoadEnd.AddListener (loadFinish);
		loadDb = ld;
		loader.SetSettgins (CreateConfig(dbparam));
		CheckVersion ();
	}

	private LoadConfugurations CreateConfig(DatabaseParameters param)
	{
		LoadConfugurations l = new LoadConfugurations (Application.persistentDataPath);
		l.SetLoadBundleUrl (param.m_bundleLevelsUrl).SetLoadBundleVersionUrl (param.m_bundleVersionUrl)
			.SetABFileName (param.m_assetName).SetABFieldName (param.m_fieldName).SetLoadFinalPath (param.m_path, param.m_fileName);
		Debug.Log ("Create configuration loadera");
		return l;
	}

	private void CheckVersion ()
	{
		loader.LoadVersionFromWWW (VersionLoaded, LoadVersionError);
	}

	/// <summary>
	/// Example: stored 3 and remote 3 reads from the device, while remote 4 downloads first. The
	/// new number is stored as soon as either load has started.
	/// </summary>
	private int VersionLoaded (int i)
	{
		Debug.Log ("StartLoad version");
		if (LoadDbController.LevelsVersion >= i) {
			LoadLevelsFromDevise ();
		} else {
			AsyncLoadLevels ();
		}
		LoadDbController.LevelsVersion = i;
		return i;
	}

	/// <summary>
	/// With no version available, the code falls back to whatever is cached on the device.
	/// </summary>
	private void LoadVersionError ()
	{
		Debug.Log ("Version download error");
		LoadLevelsFromDevise ();
	}

	/// <summary>
	/// LevelsLoadFromWWW calls back here after a download, so a bundle that is still not loaded
	/// starts another download.
	/// </summary>
	private void LoadLevelsFromDevise ()
	{
		if (loader.IsLoaded ()) {
			LoadLevels ();
		} else {
			AsyncLoadLevels ();
		}
	}

	private void LoadLevels ()
	{
		Debug.Log ("Start load levels from device");
		loader.LoadLevelsFromDevice<Level, LevelsDatabase> (LoadLevelsComplete, LoadError);
	}

	private List<Level> LoadLevelsComplete (List<Level> levels)
	{
		Debug.Log ("Levels from device loaded");
		loadDb.InitLevels (levels);
		eventLoadEnd.Execute ();
		return levels;
	}

	/// <summary>
	/// The end event fires here too, so the caller continues even without new levels.
	/// </summary>
	private LoadErorsCode LoadError (LoadErorsCode error)
	{
		Debug.Log ("Error " + error.ToString ());
		eventLoadEnd.Execute ();
		return error;
	}

	/// <summary>
	/// The finished download loads from the device, which fires the end event.
	/// </summary>
	private void AsyncLoadLevels ()
	{
		Debug.Log ("Start async load levels from www");
		loader.DownloadLevelsFromWWW<Level, LevelsDatabase> (LevelsLoadFromWWW, LoadError);
	}

	private void LevelsLoadFromWWW ()
	{

		Debug.Log ("Abstract loader download levels");
		LoadLevelsFromDevise ();
	}

}
