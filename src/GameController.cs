using UnityEngine;

public class GameController : MonoBehaviour
{
	public GameSessionController session;

	void Start ()
	{
		session.InitGameDB ();
		session.InitLevel ();
	}

	/// <summary>
	/// Advances the saved level after a right answer.
	/// </summary>
	public void Next ()
	{
		session.db.NextLevel ();
	}
}
