/*
 * Serializable pairing of a bundle name with its integer version.
 */
using System;

[Serializable]
public class BundleVersion
{
    public string name;

    public int version;
}
