/*
 * Declares an abstract, member-less ScriptableObject base taking a ScriptableObject type
 * parameter.
 */
using UnityEngine;

namespace CustomUtils
{
	public abstract class SingletonScriptableObject<T> : ScriptableObject where T : ScriptableObject
	{
	}
}
