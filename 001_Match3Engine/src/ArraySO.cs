/*
 * A ScriptableObject asset that holds a serialized array of Unity objects of one type.
 */
using System;
using UnityEngine;

public class ArraySO<T> : ScriptableObject where T : UnityEngine.Object {
    public T[] array;
}
