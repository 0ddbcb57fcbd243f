/*
 * Flips ServerObject between shown and hidden on each ToggleShow call.
 */
using UnityEngine;

public class LoginDebug : MonoBehaviour
{
	public GameObject ServerObject;

	public void ToggleShow()
	{
		ServerObject.SetActive(!ServerObject.activeSelf);
	}
}
