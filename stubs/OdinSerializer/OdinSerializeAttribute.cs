// Stand-in for OdinSerializer's OdinSerialize attribute, which marks a member for its serializer. The
// game's files name the namespace and use nothing of it, so this marker is all there is of it.
using System;

namespace OdinSerializer
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class OdinSerializeAttribute : Attribute
    {
    }
}
