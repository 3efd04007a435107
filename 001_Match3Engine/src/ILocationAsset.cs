/*
 * Generic contract for placing a Unity object, restricted to UnityEngine.Object, into a location
 * asset.
 */
using UnityEngine;

public interface ILocationAsset<T>
    where T : Object
{
    void PutObject(T obj);
}
