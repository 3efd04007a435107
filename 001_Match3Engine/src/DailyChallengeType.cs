/*
 * The kind of a daily challenge, read from the server's type string (DailyChallengeExtensions): a
 * normal one, renewed each period, or a holiday one, completed when all its levels are played.
 */
public enum DailyChallengeType
{
	Unknown,
	Normal,
	Holiday
}
