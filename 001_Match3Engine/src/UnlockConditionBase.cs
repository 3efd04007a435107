/*
 * Contract for each unlock condition: parse from XML, then test.
 */
using System.Xml;
using UnityEngine;

public abstract class UnlockConditionBase
{
    public abstract bool IsFullfilled();
    public abstract bool ReadXml(XmlReader subtree);
}
