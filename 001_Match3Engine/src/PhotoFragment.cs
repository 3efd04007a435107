/*
 * One fragment of a historical photo of the journal: its number within the photo, whether the
 * player has it, where it lies on the photo and its picture.
 */
using System;
using UnityEngine;

[Serializable]
public class PhotoFragment
{
	public int Id;

	public bool Unlocked;

	public float PointX;

	public float PointY;

	public Sprite Sprite;
}
