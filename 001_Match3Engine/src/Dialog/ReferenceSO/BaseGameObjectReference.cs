/*
 * A reference to a prefab kept as an asset: GetSource gives the prefab (GameObjectReference takes it
 * from an asset bundle).
 */
using UnityEngine;

namespace Dialog.ReferenceSO
{
    public abstract class BaseGameObjectReference : BaseReference<GameObject>
    {
    }
}
