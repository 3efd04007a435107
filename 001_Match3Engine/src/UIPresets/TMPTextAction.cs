/*
 * Text binding settings: an event that receives the TMP_Text, plus a sheet title and key for
 * localization.
 */
using UnityEngine.Events;
using TMPro;
using UnityEngine;
using System;

namespace UIPresets
{
	[Serializable]
	public class TMPTextAction : UnityEvent<TMP_Text>	{}

	[Serializable]
	public class TMPBinder
    {
		[SerializeField] public TMPTextAction action;

		[SerializeField] public string sheetTitle;

		[SerializeField] public string textKey;
	}
}
