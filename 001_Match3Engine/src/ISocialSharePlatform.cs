/*
 * Shares content by type and id, and reports whether a share type is available.
 */
using UnityEngine;

public interface ISocialSharePlatform
{
	void Share(SocialShareType type, string id);
	bool IsShareAvailable(SocialShareType type);
}
