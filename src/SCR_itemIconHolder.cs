/*
 * Holds item icon textures assigned in the editor.
 */
using UnityEngine;

public class SCR_itemIconHolder : MonoBehaviour 
{
	public Texture[] itemIconTex;
}
