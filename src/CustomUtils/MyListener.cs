/*
 * Keeps parameterless callbacks and calls them in the order added; a callback added twice runs
 * twice.
 */
using System.Collections.Generic;

namespace CustomUtils
{
	public class MyListener
	{
		private List<emptyDelegate> listeners = new List<emptyDelegate> ();

		public void AddListener (emptyDelegate listener)
		{
			listeners.Add (listener);
		}

		public void Execute ()
		{
			foreach (emptyDelegate listener in listeners) {
				listener ();
			}
		}
	}
}
