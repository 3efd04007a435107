/*
 * One step of a tutorial mechanic.
 */
using UnityEngine;

namespace Match3Engine.FUE
{
    public abstract class FUEAction : ScriptableObject
    {
    }
}
