/*
 * Holds the bundle and version URLs, the asset and field names to read, and the cache path, all
 * set through chained setters that each return the same object.
 */
using System.IO;

namespace CustomUtils
{
	public delegate T valueDelegate<T> (T value);

	public enum LoadErorsCode
	{
		DownloadFailed,
		SaveFailed,
		BundleNotLoaded,
		AssetNotFound
	}

	public class LoadConfugurations
	{
		private readonly string persistentPath;
		public string bundleUrl;
		public string versionUrl;
		public string abFileName;
		public string abFieldName;
		public string finalPath;

		public LoadConfugurations (string persistentPath)
		{
			this.persistentPath = persistentPath;
		}

		public LoadConfugurations SetLoadBundleUrl (string url)
		{
			bundleUrl = url;
			return this;
		}

		public LoadConfugurations SetLoadBundleVersionUrl (string url)
		{
			versionUrl = url;
			return this;
		}

		public LoadConfugurations SetABFileName (string name)
		{
			abFileName = name;
			return this;
		}

		public LoadConfugurations SetABFieldName (string name)
		{
			abFieldName = name;
			return this;
		}

		public LoadConfugurations SetLoadFinalPath (string path, string fileName)
		{
			// Joins the three parts, so /data, levels and levels_en give /data/levels/levels_en; a
			// rooted path or fileName drops whatever comes before it.
			finalPath = Path.Combine (persistentPath, path, fileName);
			return this;
		}
	}
}
