using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

static class Fresh
{
	// Clears the last test's scene, and gives a new device: empty PlayerPrefs and cache.
	public static void Reset (SystemLanguage lang = SystemLanguage.English)
	{
		foreach (GameObject g in SceneManager.GetSceneByBuildIndex (0).GetRootGameObjects ()) {
			Object.Destroy (g);
		}
		Engine.RunFrame ();
		Application.persistentDataPath = Directory.CreateTempSubdirectory ().FullName;
		Application.systemLanguage = lang;
	}
}
