/*
 * Stores the serializable data of one entry: a sprite sheet object, offset, waiting time, color,
 * two more object references, a play flag, and a fold-out flag that starts true.
 */
using System;
using UnityEngine;

[Serializable]
public class HTSequence
{
	[SerializeField]
	public GameObject spriteSheet;

	[SerializeField]
	public Vector3 offset;
	
	[SerializeField]
	public float waittingTime;

	[SerializeField]
	public Color color;
	
	[SerializeField]
	public GameObject spriteSheetRef;

	[SerializeField]
	public GameObject oldSpriteSheetRef;

	[SerializeField]
	public bool play;

	[SerializeField]
	public bool foldOut = true;
}
