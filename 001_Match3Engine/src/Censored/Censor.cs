/*
 * Masks banned words for the current language. The constructor loads the word list and reloads it
 * each time Language reports a successful switch. Each list entry is a wildcard pattern:
 * ToRegexPattern turns it into a case-insensitive whole-word regex. CensorText replaces every
 * match with asterisks of the same length. HasCensoredWord stops at the first entry that changes
 * the text. ContainsCensoredWord only does plain, case-sensitive substring checks, with no
 * wildcards or word boundaries.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

namespace Censored
{
	public class Censor
	{
		/// <summary>
		/// ASCII punctuation characters stripped by RemoveSpecialCharacters.
		/// </summary>
		static string specialSymbols = "!\"#$%&'()*+,-./:;<=>?@[\\]^_`{|}~";
		public Censor(IEnumerable<string> censoredWords = null)
		{
			Language.OnSuccessSwitch += SwitchLanguage;
			SwitchLanguage();
		}

		/// <summary>
		/// Reads the current language's word asset and splits it into one entry per line. If there
		/// is no asset, the list is empty and nothing is censored.
		/// </summary>
		private void SwitchLanguage()
		{
			TextAsset bannedWordsAsset = MonoSingleton<AssetBundlesLoader>.Instance.GetSettingsAsset<TextAsset>("localization", "Badwords", Language.CurrentLanguage().ToString(), "txt");
			if(bannedWordsAsset)
			{
				CensoredWords = bannedWordsAsset.text.Split('\n');
			}
			else
				CensoredWords = new List<string>();
		}

		public IList<string> CensoredWords
		{get;set;}

		/// <summary>
		/// Keeps one copy of each distinct character, dropping repeats wherever they occur, not
		/// just adjacent ones.
		/// </summary>
		public static string RemoveRepeatedCharacters(string str)
		{
			var charHash = new HashSet<char>(str);

			var sb = new StringBuilder();
			foreach(var item in charHash)
			{
				sb.Append(item);
			}
			return sb.ToString();
		}

		public static string RemoveSpecialCharacters(string str)
		{
			var sb = new StringBuilder();
			foreach(char c in str)
			{
				bool isSpecialCase = false;
				foreach(char specialCase in specialSymbols)
				{
					if(c.Equals(specialCase))
					{
						isSpecialCase = true;
						break;
					}
				}
				if(isSpecialCase == false)
				{
					sb.Append(c);
				}
			}
			return sb.ToString();
		}

		public string CensorText(string text)
		{
			if(string.IsNullOrEmpty(text))
				return text;

			var result =  text;
			foreach(var word in CensoredWords)
			{
				var regexSearch = ToRegexPattern(word);

				result = Regex.Replace(result, regexSearch,
					StarCensoredMatch,
					RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
			}
			
			return result;
		}
		
		/// <summary>
		/// Runs the same replacements as CensorText. Any match changes at least one character to an
		/// asterisk, so the text no longer equals the input.
		/// </summary>
		public bool HasCensoredWord(string text)
		{
			if(string.IsNullOrEmpty(text))
				return false;
			
			var result =  text;
			foreach(var word in CensoredWords)
			{
				var regexSearch = ToRegexPattern(word);

				result = Regex.Replace(result, regexSearch,
					StarCensoredMatch,
					RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

				if(result != text)
					return true;
			}
			
			return false;
		}
		
		public bool ContainsCensoredWord(string text)
		{
			if(string.IsNullOrEmpty(text))
				return false;
			
			foreach(var word in CensoredWords)
			{
				if(!string.IsNullOrEmpty(word) && text.Contains(word))
					return true;
			}
			
			return false;
		}
		
		/// <summary>
		/// Returns as many asterisks as the match has characters, so the censored text keeps its
		/// length.
		/// </summary>
		static string StarCensoredMatch(Group m)
		{
			return new string('*',m.Captures[0].Value.Length);
		}

		/// <summary>
		/// Example: "bad*" is escaped to "bad\*", becomes "bad.*?", and is wrapped as "\bbad.*?\b".
		/// A "?" becomes "." and matches exactly one character.
		/// </summary>
		static string ToRegexPattern(string wildcardSearch)
		{
			string result = Regex.Escape(wildcardSearch);
			result = result.Replace("\\*",".*?");
			result =  result.Replace("\\?", ".");
			if(result.StartsWith(".*?", StringComparison.Ordinal))
			{
				result = result.Substring(3);
				result= "(^\\b)*?"+result;
			}
			result = "\\b"+result+"\\b";
			return result;
		}

	}
}
