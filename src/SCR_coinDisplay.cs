/*
 * Coin counter component with icon and text fields and empty methods.
 */
using UnityEngine;

public class SCR_coinDisplay : MonoBehaviour 
{
	private SCR_icon			icon;
	private SCR_text			text;

	void Awake ()
	{
	}

	void Update () 
	{
	}
	
	public void UpdateCoin ( int coin, bool showCoin )
	{
	}
}
