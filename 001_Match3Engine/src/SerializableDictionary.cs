/*
 * Lets Unity's serializer save a Dictionary, which it cannot store as it is. Before a save,
 * OnBeforeSerialize copies the entries into two parallel arrays. After a load, OnAfterDeserialize
 * reads those arrays back into the dictionary and then releases them. The abstract base leaves it
 * to subclasses how a value is placed in its array slot. One specialization stores each value as
 * it is, and the other wraps each value in a Storage object that holds it in a data field.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class SerializableDictionaryBase<TKey, TValue, TValueStorage> : Dictionary<TKey, TValue>, ISerializationCallbackReceiver
{
    /// <summary>
    /// m_keys and m_values hold data only between a save and the next load, and the value at index
    /// i belongs to the key at index i.
    /// </summary>
    [SerializeField]
    TKey[] m_keys;
    [SerializeField]
    TValueStorage[] m_values;

    protected abstract void SetValue(TValueStorage[] storage, int i, TValue value);
    protected abstract TValue GetValue(TValueStorage[] storage, int i);

    public SerializableDictionaryBase() {}
    public SerializableDictionaryBase(IDictionary<TKey, TValue> dict) : base(dict.Count)
    {
        foreach (var kvp in dict)
        {
            this[kvp.Key] = kvp.Value;
        }
    }
    protected SerializableDictionaryBase(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {}

    /// <summary>
    /// Throws away every current entry before copying, so the result equals dict and nothing of the
    /// old contents remains.
    /// </summary>
    public void CopyFrom(IDictionary<TKey, TValue> dict)
    {
        this.Clear();
        foreach (var kvp in dict)
        {
            this[kvp.Key] = kvp.Value;
        }
    }

	public void OnAfterDeserialize()
	{
        // If either array is null or their lengths differ, for example 3 keys with 2 values,
        // nothing is loaded and the dictionary keeps its old contents.
        if (m_keys != null &&
            m_values != null &&
            m_keys.Length == m_values.Length)
        {
            this.Clear();
            int n = m_keys.Length;
            for (int i = 0; i < n; ++i)
            {
                // Uses indexer assignment, so a key that appears twice overwrites the earlier
                // entry instead of throwing, and the last value wins.
                this[m_keys[i]] = GetValue(m_values, i);
            }

            // Releasing the arrays leaves the dictionary as the only copy of the data until the
            // next save rebuilds them.
            m_keys = null;
            m_values = null;
        }
    }

	public void OnBeforeSerialize()
	{
        // Both arrays are rebuilt on every save at exactly Count length and follow the
        // dictionary's enumeration order.
        int n = this.Count;
        m_keys = new TKey[n];
        m_values = new TValueStorage[n];

        int i = 0;
        foreach (var kvp in this)
        {
            m_keys[i] = kvp.Key;
            SetValue(m_values, i, kvp.Value);
            ++i;
        }
    }
}

#region Specializations

public class SerializableDictionary<TKey, TValue> : SerializableDictionaryBase<TKey, TValue, TValue>
{
    public SerializableDictionary() {}
    public SerializableDictionary(IDictionary<TKey, TValue> dict) : base(dict) {}
    protected SerializableDictionary(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {}

    protected override TValue GetValue(TValue[] storage, int i)
    {
        return storage[i];
    }
    protected override void SetValue(TValue[] storage, int i, TValue value)
    {
        storage[i] = value;
    }
}

public static class SerializableDictionary
{
    public class Storage<T>
    {
        public T data;
    }
}

public class SerializableDictionary<TKey, TValue, TValueStorage> : SerializableDictionaryBase<TKey, TValue, TValueStorage> where TValueStorage : SerializableDictionary.Storage<TValue>, new()
{
    public SerializableDictionary() { }
    public SerializableDictionary(IDictionary<TKey, TValue> dict) : base(dict) { }
    protected SerializableDictionary(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

    protected override TValue GetValue(TValueStorage[] storage, int i)
    {
        return storage[i].data;
    }
    protected override void SetValue(TValueStorage[] storage, int i, TValue value)
    {
        // Each slot gets a new storage object because a newly created array holds only nulls.
        storage[i] = new TValueStorage();
        storage[i].data = value;
    }
}

#endregion
