/*
 * Serialisable pairs of a language with a string or a sprite.
 */
using UnityEngine;

[System.Serializable]
public class StringValue
{
	public SystemLanguage language;
	public string val;
}

[System.Serializable]
public class ImgValue
{
	public SystemLanguage language;
	public Sprite val;
}
