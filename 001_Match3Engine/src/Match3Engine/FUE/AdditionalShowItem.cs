/*
 * An empty AdditionalItem subtype that adds nothing to the base clone-and-destroy behaviour.
 */
using UnityEngine;

namespace Match3Engine.FUE
{
    public class AdditionalShowItem : AdditionalItem
    {
    }
}
