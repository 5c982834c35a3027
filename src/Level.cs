/*
 * Data for one level: two pictures, their hidden captions, and the answer text. The length of
 * trueText sets how many answer slots and letter keys are needed.
 */
using UnityEngine;

[System.Serializable]
public class Level
{
	public enum HighLevel
	{
		Easy,
		Default,
		Hard
	}

	[SerializeField]
	public Sprite pic1;
	[SerializeField]
	public Sprite pic2;
	public string picText1 = string.Empty;
	public string picText2 = string.Empty;
	[SerializeField]
	public string trueText = string.Empty;
	[SerializeField]
	public string name = string.Empty;
	[SerializeField]
	public HighLevel high;

	public Level ()
	{
	}

	public Level (Sprite s1, Sprite s2, string img1Txt, string img2Txt, string txt)
	{
		pic1 = s1;
		pic2 = s2;
		trueText = txt;
		picText1 = img1Txt;
		picText2 = img2Txt;
	}
}
