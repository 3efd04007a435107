/*
 * Asset holding a list of bundle versions and a bundle-list text.
 */
using System.Collections.Generic;
using UnityEngine;

public class StreamingAssetsBundlesVersions : ScriptableObject
{
	public List<BundleVersion> versions;
	public string bundleListText;
}
