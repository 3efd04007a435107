/*
 * Turns an object of T into one JSON number, or an array of numbers, by packing its tagged
 * properties and fields into bit ranges of ints. The constructor scans T once by reflection and
 * builds one DataMemberMask for each member that has a SerializeArrayIndexAttribute. Serialize
 * sums the shifted values of the members that share each array slot. Deserialize hands each slot's
 * int to the members with that index, and each member shifts and masks out its own bits.
 */
using GameDevWare.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
public class ClassToArraySerializer<T> : TypeSerializer where T : new()
    {
        /// <summary>
        /// Built once in the constructor and only read afterwards. Several entries may share one
        /// Index, and each such entry then owns a separate bit range of that slot.
        /// </summary>
        private List<DataMemberMask<T>> _dataMembersMasks = new List<DataMemberMask<T>>();
        /// <summary>
        /// Highest Index among the tagged members, or 0 when there are none. It decides whether
        /// Serialize writes an array or a single number.
        /// </summary>
        private int _maxIndex;

        public ClassToArraySerializer()
        {
            var members = typeof(T).GetProperties(GetPropertySearchOptions());
            foreach (var memberInfo in members)
            {
                var attrs = memberInfo.GetCustomAttributes(typeof(SerializeArrayIndexAttribute), true);
                if(attrs.Length == 1)
                {
                    PropertyInfo info = memberInfo;
                    var indexAttr = attrs[0] as SerializeArrayIndexAttribute;
                    // Without a SerializeMaskAttribute the member takes the whole int except the
                    // sign bit, so a stored -1 is read back as 2147483647.
                    int mask = int.MaxValue;
                    byte shift = 0;
                    var attrsMask = memberInfo.GetCustomAttributes(typeof(SerializeMaskAttribute), true);
                    if (attrsMask.Length == 1)
                    {
                        var maskAttr = attrsMask[0] as SerializeMaskAttribute;
                        mask = maskAttr.mask;
                        shift = maskAttr.shift;
                    }

                    _dataMembersMasks.Add(new DataMemberMask<T>(
                        getter: x => info.GetValue(x, null),
                        setter: (x, y) => info.SetValue(x, y, null),
                        mask: mask,
                        shift: shift,
                        index: indexAttr.index
                    ));
                }
            }
            var fieldMembers = typeof(T).GetFields(GetPropertySearchOptions());
            foreach (var fieldMember in fieldMembers)
            {
                var attrs = fieldMember.GetCustomAttributes(typeof(SerializeArrayIndexAttribute), true);
                if (attrs.Length == 1)
                {
                    FieldInfo info = fieldMember;
                    var indexAttr = attrs[0] as SerializeArrayIndexAttribute;

                    int mask = int.MaxValue;
                    byte shift = 0;
                    var attrsMask = fieldMember.GetCustomAttributes(typeof(SerializeMaskAttribute), true);
                    if (attrsMask.Length == 1)
                    {
                        var maskAttr = attrsMask[0] as SerializeMaskAttribute;
                        mask = maskAttr.mask;
                        shift = maskAttr.shift;
                    }
                    _dataMembersMasks.Add(new DataMemberMask<T>(
                       getter: x => info.GetValue(x),
                       setter: (x, y) => info.SetValue(x, y),
                       mask: mask,
                       shift: shift,
                       index: indexAttr.index
                   ));
                }
            }
            // Max throws on an empty sequence, which is why the count is checked first.
            if(_dataMembersMasks.Count > 0)
                _maxIndex = _dataMembersMasks.Max(x => x.Index);
        }

        public override Type SerializedType
        {
            get { return typeof(T); }
        }
        public override object Deserialize(IJsonReader reader)
        {
            // The instance exists before the token is checked, so a JSON null gives a fresh T with
            // default members rather than null.
            T t = Activator.CreateInstance<T>();
            if (reader.Token == JsonToken.Null)
                return t;
            if (reader.Token == JsonToken.BeginArray)
            {
                int index = 0;
                // Each element's position is its slot index. Elements past _maxIndex match no
                // member and are ignored, and members whose slot is missing keep their defaults.
                while (reader.NextToken() && reader.Token != JsonToken.EndOfArray)
                {
                    int intValue = reader.ReadInt32(false);
                    UpdateMembers(t, intValue, index);
                    index++;
                }
            }
            else
            {
                // A bare number is taken as slot 0, which is the form Serialize writes when
                // _maxIndex is 0.
                int intValue = reader.ReadInt32(false);
                UpdateMembers(t, intValue, 0);
            }
            return t;
        }

        public override void Serialize(IJsonWriter writer, object value)
        {
            if (writer == null)
                throw new ArgumentNullException("writer");
            else if (value == null)
                throw new ArgumentNullException("value");
            // With _maxIndex 2 this writes three numbers, for slots 0 to 2, including 0 for any
            // slot that no member uses.
            if (_maxIndex > 0)
            {
                writer.WriteArrayBegin(_maxIndex + 1); 
                for (int i = 0; i <= _maxIndex; i++)
                {
                    int intValue = GetValueFromMembers((T)value, i);
                    writer.WriteNumber(intValue);
                }
                writer.WriteArrayEnd();
            }
            else
            {
                int intValue = GetValueFromMembers((T)value, 0);
                writer.WriteNumber(intValue);
            }
        }
        
        private BindingFlags GetPropertySearchOptions()
        {
            return BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic;
        }

        private void UpdateMembers(T obj, int intValue, int index)
        {
            for (int i = 0; i < _dataMembersMasks.Count; i++)
            {
                // Every member mapped to this slot receives the same int and extracts only its own
                // bits.
                if(index == _dataMembersMasks[i].Index)
                    _dataMembersMasks[i].SetIntValue(obj, intValue);
            }
        }

        private int GetValueFromMembers(T obj, int index)
        {
            // A 4-bit member holding 5 at shift 0 and one holding 3 at shift 4 sum to 5 + 48 = 53.
            // Reading 53 back gives 53 & 15 = 5 and (53 >> 4) & 15 = 3, so the bit ranges must not
            // overlap.
            int sum = 0;
            for (int i = 0; i < _dataMembersMasks.Count; i++)
            {
                if(index == _dataMembersMasks[i].Index)
                    sum += _dataMembersMasks[i].GetIntValue(obj);
            }
            return sum;
        }
    }
