/*
 * Shows or hides the component's whole GameObject by setting it active or inactive.
 */
using UnityEngine;

public class ShowAndHideController : MonoBehaviour
{
	public void Show ()
	{
		gameObject.SetActive (true);
	}

	public void Hide ()
	{
		gameObject.SetActive (false);
	}
}
