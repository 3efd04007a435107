/*
 * Builds an invite link id from the positions of a localization key and a language in two lists,
 * computed as key index times 100 plus language index.
 */
using UnityEngine;
using System;
using GameDevWare.Serialization;
using System.Collections.Generic;

namespace Assets.Scripts.Settings
{
    [CreateAssetMenu(fileName = "InviteLinkLocalizationController", menuName = "Scriptable Objects/Invite Link Localization Controller")]
    public class InviteLinkLocalizationController : ScriptableObject {
        
        public SocialSettings _socialSettings;

    	[SerializeField]
    	public List<string> localizationKeysMapping = new List<string>();

    	[SerializeField]
    	public List<string> langsMapping = new List<string>();

    	/// <summary>
    	/// Example: a key at index 2 with a language at index 5 gives "205". A missing item counts
    	/// as -1, so a missing key with language 3 gives "-97", and more than 100 languages would
    	/// make ids overlap.
    	/// </summary>
    	public string CalcId(string localizatinKey, string lang) {
            int k = localizationKeysMapping.IndexOf(localizatinKey);
            int l = langsMapping.IndexOf(lang);     
    		return (k * 100 + l).ToString();
    	}

    }
}
