/*
 * A serialized localization reference: a text key and the sheet that holds it.
 */
using System;

[Serializable]
public class LocalizationData
{
    public string key;
    public string sheetTitle;
}
