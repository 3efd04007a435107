/*
 * Shapes Arabic text by sending it to ArabicFixerTool.FixLine one line at a time, after storing
 * the tashkeel and Hindu-number choices in that tool's static fields. Because those fields are
 * static, each call sets them for every later FixLine call. The one-argument overload uses no
 * tashkeel and Hindu numbers. The rtl overload with rtl false shapes only runs of non-Latin words.
 */
using System;

namespace ArabicSupport
{
	public class ArabicFixer
	{
		public static string Fix (string str)
		{
			return Fix (str, false, true);
		}

		public static string Fix (string str, bool rtl)
		{
			if (rtl) {
				return Fix (str); // RTL. Do the usual...
			}

			string[] res = str.Split (new char[]{ ' ' });
			string finalRes = string.Empty;
			string stack2 = string.Empty;

			foreach (string word in res) {
				// Latin words are found by their middle letter. For "hello" (length 5), index 2 is
				// 'l', which is lower case. Arabic letters have no case, so Arabic words go to the
				// else branch.
				if (word.Length > 0 && char.IsLower (word.ToLower () [word.Length / 2])) {
					// If the middle chara of the word is english, then it's an
					// english word
					finalRes += Fix (stack2);
					finalRes += word + " ";
					stack2 = string.Empty;
				} else {
					stack2 += word + " ";
				}
			}
			if (stack2 != string.Empty) {
				finalRes += Fix (stack2);
			}
			return finalRes;
		}

		public static string Fix (string str, bool showTashkeel, bool useHinduNumbers)
		{
			// Set globals
			ArabicFixerTool.showTashkeel = showTashkeel;
			ArabicFixerTool.useHinduNumbers = useHinduNumbers;
			if (str.Contains ("\n")) {
				str = str.Replace ("\n", Environment.NewLine);
			}

			if (str.Contains (Environment.NewLine)) {
				string[] separator = { Environment.NewLine };
				string[] lines = str.Split (separator, StringSplitOptions.None);
				if (lines.Length == 0)
                    return ArabicFixerTool.FixLine(str);
                else if (lines.Length == 1)
                    return ArabicFixerTool.FixLine(str);
                else
                {
                    // Each line is shaped on its own and joined again with Environment.NewLine.
                    string fixedLines = ArabicFixerTool.FixLine(lines[0]);
                    for (int i = 1; i < lines.Length; i++)
                    {
                        fixedLines +=  Environment.NewLine + ArabicFixerTool.FixLine(lines[i]);
                    }
                    return fixedLines;
                }
            }
            else
                return ArabicFixerTool.FixLine(str);
		}
	}
}
