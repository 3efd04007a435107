/*
 * Unity asset holding key and value pairs for one language. Keys must be unique, because
 * LocalizationManager turns the list into a dictionary.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BackOfficeSDK
{
    public class LocalizationAsset : ScriptableObject
    {
        public List<LocalizationEntry> entries;
    }

    [Serializable]
    public class LocalizationEntry
    {
        public string key;
        public string value;
    }
}
