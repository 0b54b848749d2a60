/*
 * Holds the flag textures, indexed by saved flag number; TotalFlags counts them.
 */
using UnityEngine;

public class FlagsContainer : MonoBehaviour 
{
	public Texture[] Flags;
	public int TotalFlags;

	public void Start()
	{
		TotalFlags = Flags.Length;
	}
}
