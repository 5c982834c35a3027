// Stand-in for the Unity engine: platform, storage, assets and the attributes the scripts use.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;

namespace UnityEngine
{
	public enum SystemLanguage
	{
		Belarusian,
		English,
		German,
		Russian,
		Ukrainian
	}

	public static class Application
	{
		/// <summary>
		/// Settable fields here, unlike Unity's read-only properties; the language comes from LANG
		/// and is English unless its first part is be, de, ru or uk.
		/// </summary>
		public static string persistentDataPath = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.UserProfile), ".word-game");
		public static SystemLanguage systemLanguage = FromLang (Environment.GetEnvironmentVariable ("LANG"));

		private static SystemLanguage FromLang (string lang)
		{
			switch ((lang ?? string.Empty).Split ('_', '.') [0]) {
			case "be":
				return SystemLanguage.Belarusian;
			case "de":
				return SystemLanguage.German;
			case "ru":
				return SystemLanguage.Russian;
			case "uk":
				return SystemLanguage.Ukrainian;
			default:
				return SystemLanguage.English;
			}
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.Error.WriteLine (message);
		}

		public static void LogWarning (object message)
		{
			Console.Error.WriteLine ("Warning: " + message);
		}
	}

	// Kept in a text file, key=value a line, under persistentDataPath.
	public static class PlayerPrefs
	{
		private static string FilePath {
			get { return Path.Combine (Application.persistentDataPath, "PlayerPrefs.txt"); }
		}

		private static Dictionary<string, string> Read ()
		{
			return File.Exists (FilePath) ? File.ReadAllLines (FilePath).Select (l => l.Split ('=', 2)).Where (p => p.Length == 2)
				.ToDictionary (p => p [0].Trim (), p => p [1].Trim ()) : new Dictionary<string, string> ();
		}

		public static int GetInt (string key, int defaultValue)
		{
			string v;
			int i;
			return Read ().TryGetValue (key, out v) && int.TryParse (v, out i) ? i : defaultValue;
		}

		public static void SetInt (string key, int value)
		{
			Dictionary<string, string> prefs = Read ();
			prefs [key] = value.ToString ();
			Directory.CreateDirectory (Application.persistentDataPath);
			File.WriteAllLines (FilePath, prefs.Select (p => p.Key + "=" + p.Value));
		}
	}

	public static class Random
	{
		private static readonly System.Random random = new System.Random ();

		public static int Range (int min, int max)
		{
			return random.Next (min, max);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a = 1)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public void PlayOneShot (AudioClip clip)
		{
			Debug.Log ("Sound: " + clip.name);
		}
	}

	// Reads http(s) URLs with HttpClient and file:// URLs from disk, at once.
	public class WWW
	{
		public byte[] bytes { get; private set; }
		public string error { get; private set; }

		public string text {
			get { return bytes == null ? string.Empty : Encoding.UTF8.GetString (bytes); }
		}

		/// <summary>
		/// Unlike Unity's WWW, which loads in the background until yielded on, this finishes the
		/// read, with a ten-second HTTP timeout, before the constructor returns.
		/// </summary>
		public WWW (string url)
		{
			try {
				Uri uri = new Uri (url);
				if (uri.IsFile) {
					bytes = File.ReadAllBytes (uri.LocalPath);
				} else {
					using (HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds (10) }) {
						bytes = client.GetByteArrayAsync (uri).GetAwaiter ().GetResult ();
					}
				}
			} catch (Exception e) {
				error = e.Message;
			}
		}
	}

	// A bundle file is JSON: asset name -> the asset's serialised fields; a Sprite is {"name": "..."}.
	public class AssetBundle : Object
	{
		private static readonly JsonSerializerOptions options = new JsonSerializerOptions {
			IncludeFields = true,
			Converters = { new JsonStringEnumConverter () }
		};
		private JsonObject assets;

		public static AssetBundle LoadFromFile (string path)
		{
			try {
				return new AssetBundle { assets = JsonNode.Parse (File.ReadAllText (path)).AsObject () };
			} catch (Exception) {
				return null;
			}
		}

		public T LoadAsset<T> (string name) where T : Object
		{
			JsonNode asset = assets [name];
			return asset == null ? null : asset.Deserialize<T> (options);
		}

		/// <summary>
		/// The argument is ignored and loaded assets survive either way, whereas Unity destroys
		/// them when it is true.
		/// </summary>
		public void Unload (bool unloadAllLoadedObjects)
		{
			assets = null;
		}
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}

	[AttributeUsage (AttributeTargets.Class)]
	public class RequireComponent : Attribute
	{
		public readonly Type type;

		public RequireComponent (Type type)
		{
			this.type = type;
		}
	}

	[AttributeUsage (AttributeTargets.Class)]
	public class CreateAssetMenu : Attribute
	{
		public string fileName;
		public string menuName;
		public int order;
	}
}
