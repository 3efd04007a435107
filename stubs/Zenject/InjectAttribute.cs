// Stand-in for Zenject's Inject attribute. The game's files name the Zenject namespace but inject
// nothing, so this marker is all there is of it.
using System;

namespace Zenject
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Parameter)]
    public class InjectAttribute : Attribute
    {
    }
}
