/*
 * Carries the launch strength given to each jump pad.
 */
using UnityEngine;

public class SCR_jumpPad : MonoBehaviour
{
	[HideInInspector]
	public float jumpPower;
}
