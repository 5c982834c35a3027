/*
 * Sells hints for coins. Each button deducts its cost through HaveCoins, then changes the keyboard
 * or the session and closes the panel. Start only copies the costs into their labels.
 */
using UnityEngine;
using UnityEngine.UI;

public class HelpPanelController : ShowAndHideController
{
	public CoinsPanelController coins;
	public GameSessionController session;
	public Text textHideLetter;
	public int costHideLetter = 0;
	public Text textOpenLetter;
	public int costOpenLetter = 0;
	public Text textShow1Word;
	public int costShow1Word = 0;
	public Text textShow2Word;
	public int costShow2Word = 0;
	public Text textSkipLevel;
	public int costSkipLevel = 0;

	// Use this for initialization
	void Start ()
	{
		textHideLetter.text = costHideLetter.ToString ();
		textOpenLetter.text = costOpenLetter.ToString ();
		textShow1Word.text = costShow1Word.ToString ();
		textShow2Word.text = costShow2Word.ToString ();
		textSkipLevel.text = costSkipLevel.ToString ();
	}

	/// <summary>
	/// Clearing the typed letters first leaves the first free slot right after the earlier help
	/// letters. That slot is the position of the letter being revealed.
	/// </summary>
	public void OpenLetter ()
	{
		if (HaveCoins (costOpenLetter)) {
			SoundManager.instance.SlotMachine ();
			session.keyboard.ClearAll (false);
			session.keyboard.AddHelpKey ();
			Hide ();
		}
	}

	public void HideLetter ()
	{
		if (HaveCoins (costHideLetter)) {
			SoundManager.instance.SlotMachine ();
			session.keyboard.ClearAll (false);
			session.keyboard.RemoveHelpKey ();
			Hide ();
		}
	}

	public void Show1Word ()
	{
		if (HaveCoins (costShow1Word)) {
			SoundManager.instance.SlotMachine ();
			session.Open1Word ();
			Hide ();
		}
	}

	public void Show2Word ()
	{
		if (HaveCoins (costShow2Word)) {
			SoundManager.instance.SlotMachine ();
			session.Open2Word ();
			Hide ();
		}
	}

	/// <summary>
	/// ClearAll(true) clears the typed letters and unlocks removed keys before the keyboard fills
	/// the answer with help letters.
	/// </summary>
	public void SkipLevel ()
	{
		if (HaveCoins (costSkipLevel)) {
			SoundManager.instance.SlotMachine ();
			session.Open1Word ();
			session.Open2Word ();
			session.keyboard.ClearAll (true);
			session.keyboard.SkipLevel ();
			Hide ();
		}
	}

	/// <summary>
	/// Example: with 10 coins and a cost of 3, the balance becomes 7 and this returns true. With 2
	/// coins nothing is deducted, this panel closes and the coins panel opens.
	/// </summary>
	private bool HaveCoins (int c)
	{
		if (Settings.Coins >= c) {
			Settings.Coins = Settings.Coins - c;
			return true;
		}
		Hide ();
		coins.Show ();
		return false;
	}
}
