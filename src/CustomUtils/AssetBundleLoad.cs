/*
 * Fetches the level bundle's version number and the bundle itself over WWW, saves the bundle to
 * the cached path, and later reads a list of levels out of it by reflection. SetSettgins has to
 * come first, because each method reads the configuration it stores. Every outcome goes out
 * through a callback: a value or success, or else an error.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

namespace CustomUtils
{
	public class AssetBundleLoad : MonoBehaviour
	{
		private LoadConfugurations config;

		public void SetSettgins (LoadConfugurations c)
		{
			config = c;
		}

		/// <summary>
		/// The cached bundle is on the device.
		/// </summary>
		public bool IsLoaded ()
		{
			return File.Exists (config.finalPath);
		}

		public void LoadVersionFromWWW (valueDelegate<int> loaded, emptyDelegate error)
		{
			StartCoroutine (LoadVersion (loaded, error));
		}

		private IEnumerator LoadVersion (valueDelegate<int> loaded, emptyDelegate error)
		{
			WWW www = new WWW (config.versionUrl);
			yield return www;
			int version;
			// Only a trimmed integer counts: " 3\n" gives 3, while "v3" or a failed request calls
			// error.
			if (string.IsNullOrEmpty (www.error) && int.TryParse (www.text.Trim (), out version)) {
				loaded (version);
			} else {
				error ();
			}
		}

		public void DownloadLevelsFromWWW<T, TDb> (emptyDelegate loaded, valueDelegate<LoadErorsCode> error)
		{
			StartCoroutine (Download (loaded, error));
		}

		private IEnumerator Download (emptyDelegate loaded, valueDelegate<LoadErorsCode> error)
		{
			WWW www = new WWW (config.bundleUrl);
			yield return www;
			if (!string.IsNullOrEmpty (www.error)) {
				error (LoadErorsCode.DownloadFailed);
				yield break;
			}
			try {
				// The directory is made first for a new device; any write failure is reported as
				// SaveFailed, and loaded is then not called.
				Directory.CreateDirectory (Path.GetDirectoryName (config.finalPath));
				File.WriteAllBytes (config.finalPath, www.bytes);
			} catch (System.Exception) {
				error (LoadErorsCode.SaveFailed);
				yield break;
			}
			loaded ();
		}

		/// <summary>
		/// Opens the cached bundle, loads the asset named abFileName and hands on the list in its
		/// field abFieldName.
		/// </summary>
		public void LoadLevelsFromDevice<T, TDb> (valueDelegate<List<T>> loaded, valueDelegate<LoadErorsCode> error) where TDb : Object
		{
			AssetBundle bundle = AssetBundle.LoadFromFile (config.finalPath);
			if (!bundle) {
				error (LoadErorsCode.BundleNotLoaded);
				return;
			}
			TDb db = bundle.LoadAsset<TDb> (config.abFileName);
			bundle.Unload (false);
			FieldInfo field = typeof(TDb).GetField (config.abFieldName);
			// A missing asset, a missing public field or a field of another type all end as
			// AssetNotFound.
			List<T> levels = db && field != null ? field.GetValue (db) as List<T> : null;
			if (levels == null) {
				error (LoadErorsCode.AssetNotFound);
			} else {
				loaded (levels);
			}
		}
	}
}
