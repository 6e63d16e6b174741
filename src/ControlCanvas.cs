using UnityEngine;

/// <summary>
/// The on-screen controls, with the pause button.
/// </summary>
public class ControlCanvas : MonoBehaviour
{
	public void DisableController ()
	{
		gameObject.SetActive (false);
	}
}
