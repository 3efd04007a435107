/*
 * Abstract asset that hands back a Unity object of type T on request.
 */
using UnityEngine;

namespace Dialog.ReferenceSO
{
    public abstract class BaseReference<T> : ScriptableObject where T : Object
    {
        public abstract T GetSource();
    }
}
