/*
 * Inspector settings for one preset button: a click event override and a hide flag.
 */
using UnityEngine;
using System;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UIPresets
{
	[Serializable]
	public class ButtonBinder
	{
		[SerializeField] public Button.ButtonClickedEvent action;

		[SerializeField] public bool hide;
	}
}
