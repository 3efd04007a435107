/*
 * A gift of the Christmas challenge's popup (ChristmasUIController): its view (Current, greyed out once
 * taken), its shine, its level's text and the gift animator's bool that plays it (AnimationGift).
 */
using System;
using TMPro;
using UnityEngine;

[Serializable]
public class Prize
{
	public GameObject Current;

	public GameObject Shine;

	public TMP_Text level;

	public string AnimationGift;
}
