/*
 * Strips suffixes from asset bundle names using two regular expressions.
 */
using System.Text.RegularExpressions;

public static class BundlesUtils {

    /// <summary>
    /// Removing variant name from given name if any
    /// </summary>
    /// <param name="bundleName">Bundle name</param>
    /// <returns></returns>
    public static string RemoveBundleVariant(string bundleName) {
        // Cuts everything from the first '~' to the end, then from the first '^', so "ui~hd^x"
        // becomes "ui". A lone trailing marker stays because .+ needs at least one character.
        var result = _regex.Replace(bundleName, string.Empty);
        result = _regexAndroidCompression.Replace(result, string.Empty);
        return result;
    }

    static Regex _regex = new Regex("~.+");
    static Regex _regexAndroidCompression = new Regex(@"\^.+");

}
