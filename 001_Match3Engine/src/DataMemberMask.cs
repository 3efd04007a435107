/*
 * Reads and writes one member of T as a bit range of an int. GetIntValue shifts the member's int
 * left by the shift without masking it, while SetIntValue shifts right and then masks, so shift 4
 * with mask 15 turns 9 into 144 and 144 back into 9.
 */
using System;
public class DataMemberMask<T>
    {
        public int Index { get; private set; }

        private Func<T, object> _getter;
        private Action<T, object> _setter;
        private int _mask;
        private int _shift;

        public DataMemberMask(Func<T, object> getter, Action<T, object> setter, int mask, int shift, int index=0)
        {
            _getter = getter;
            _setter = setter;
            _mask = mask;
            _shift = shift;
            Index = index;
        }

        public int GetIntValue(T obj)
        {
            int value = (int)_getter(obj);
            value <<= _shift;
            return value;
        }

        public void SetIntValue(T obj, int value)
        {
            value >>= _shift;
            value &= _mask;
            _setter(obj, value);
        }
    }
