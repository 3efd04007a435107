/*
 * Serializable record that pairs a string key with a list of LanguageCode entries.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class LanguageGroup
{
	public LanguageGroup()
	{
	}

	public string key;

	public List<LanguageCode> languages = new List<LanguageCode>();
}
