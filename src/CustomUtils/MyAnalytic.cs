/*
 * Sends one Unity Analytics custom event carrying a single key and value.
 */
using System.Collections.Generic;
using UnityEngine.Analytics;

namespace CustomUtils
{
	public class MyAnalytic
	{
		public static void CustomEventStatic (string eventName, string key, object value)
		{
			Analytics.CustomEvent (eventName, new Dictionary<string, object> { { key, value } });
		}
	}
}
