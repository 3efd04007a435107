/*
 * Wraps a struct value and raises a UnityEvent with the old and new values whenever Value is set
 * to something different.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public struct ChangingValue<T> where T : struct {
    private T m_value;

    [Serializable]
    public class ChangingValueEvent : UnityEvent<T, T> {
    }

    private ChangingValueEvent m_OnValueChanged;

    public ChangingValue( T value ) {
        m_value = value;
        m_OnValueChanged = new ChangingValueEvent();
    }

    public ChangingValue( T value, UnityAction<T, T> onValueChanged ) {
        m_value = value;
        m_OnValueChanged = new ChangingValueEvent();
        m_OnValueChanged.AddListener( onValueChanged );
    }

    public T Value {
        get { return m_value; }
        set {
            // Assigning an equal value fires nothing: 3 to 3 is silent, while 3 to 5 calls the
            // listeners with (3, 5).
            if ( m_value.Equals( value ) == false ) {
                var oldValue = m_value;
                m_value = value;
                EventHelper.SafeCall( m_OnValueChanged, oldValue, m_value );
            }
        }
    }

    /// <summary>
    /// A default-constructed struct has a null event, so this getter creates one the first time it
    /// is read.
    /// </summary>
    public ChangingValueEvent OnValueChanged {
        get {
            if ( m_OnValueChanged == null ) {
                m_OnValueChanged = new ChangingValueEvent();
            }
            return m_OnValueChanged;
        }
    }

}
