// Stand-in for the Unity engine: UI, events, scenes and analytics.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
	public delegate void UnityAction ();

	public class UnityEvent
	{
		private readonly List<UnityAction> listeners = new List<UnityAction> ();

		public void AddListener (UnityAction call)
		{
			listeners.Add (call);
		}

		public void Invoke ()
		{
			foreach (UnityAction call in listeners) {
				call ();
			}
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color;
	}

	public class Text : Behaviour
	{
		public string text = string.Empty;
	}

	public class Button : Behaviour
	{
		public Events.UnityEvent onClick = new Events.UnityEvent ();

		// A tap as the EventSystem delivers it: none while disabled or inactive in the hierarchy.
		public void Click ()
		{
			if (enabled && gameObject.activeInHierarchy) {
				onClick.Invoke ();
			}
		}
	}
}

namespace UnityEngine.SceneManagement
{
	// Every object lives in the one loaded scene, build scene 0.
	public struct Scene
	{
		public GameObject[] GetRootGameObjects ()
		{
			return GameObject.all.Where (g => g.transform.parent == null).ToArray ();
		}
	}

	public static class SceneManager
	{
		public static Scene GetSceneByBuildIndex (int buildIndex)
		{
			return new Scene ();
		}
	}
}

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		public static void CustomEvent (string customEventName, IDictionary<string, object> eventData)
		{
			Debug.Log ("Analytics: " + customEventName + " " + string.Join (", ", eventData.Select (p => p.Key + "=" + p.Value)));
		}
	}
}
