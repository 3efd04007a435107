/*
 * Packs each property and field declared on T that has a SerializeMaskAttribute into a single JSON
 * integer. The constructor fixes the bit layout from the attributes, Serialize adds up each
 * member's value shifted by its shift, and Deserialize gives the one int to every member, which
 * shifts it back and applies its mask.
 */
using GameDevWare.Serialization;
using System;
using System.Collections.Generic;
using System.Reflection;
    public class ClassToIntSerializer<T> : TypeSerializer where T : new()
    {
        /// <summary>
        /// All entries keep Index 0. Their bit ranges must not overlap and each value must fit its
        /// mask, because the sum in Serialize does not mask.
        /// </summary>
        private List<DataMemberMask<T>> _dataMembersMasks = new List<DataMemberMask<T>>();

        public ClassToIntSerializer()
        {
            var members = typeof(T).GetProperties(GetPropertySearchOptions());
            foreach (var memberInfo in members)
            {
                var attrs = memberInfo.GetCustomAttributes(typeof(SerializeMaskAttribute), true);
                if(attrs.Length == 1)
                {
                    PropertyInfo info = memberInfo;
                    var maskAttr = attrs[0] as SerializeMaskAttribute;
                    _dataMembersMasks.Add(new DataMemberMask<T>(
                        getter: x => info.GetValue(x, null),
                        setter: (x, y) => info.SetValue(x, y, null),
                        mask: maskAttr.mask,
                        shift: maskAttr.shift
                    ));
                }
            }
            var fieldMembers = typeof(T).GetFields(GetPropertySearchOptions());
            foreach (var fieldMember in fieldMembers)
            {
                var attrs = fieldMember.GetCustomAttributes(typeof(SerializeMaskAttribute), true);
                if (attrs.Length == 1)
                {
                    var maskAttr = attrs[0] as SerializeMaskAttribute;
                    FieldInfo info = fieldMember;
                    _dataMembersMasks.Add(new DataMemberMask<T>(
                       getter: x => info.GetValue(x),
                       setter: (x, y) => info.SetValue(x, y),
                       mask: maskAttr.mask,
                       shift: maskAttr.shift
                   ));
                }
            }
        }

        public override Type SerializedType
        {
            get { return typeof(T); }
        }
        public override object Deserialize(IJsonReader reader)
        {
            T t = Activator.CreateInstance<T>();
            // A JSON null gives a new T with default members, not null.
            if (reader.Token == JsonToken.Null)
                return t;
            int intValue = reader.ReadInt32(false);
            for (int i = 0; i < _dataMembersMasks.Count; i++)
            {
                _dataMembersMasks[i].SetIntValue(t, intValue);
            }
            return t;
        }

        public override void Serialize(IJsonWriter writer, object value)
        {
            if (writer == null)
                throw new ArgumentNullException("writer");
            else if (value == null)
                throw new ArgumentNullException("value");
            // Two MASK_8_BIT members holding 200 at shift 0 and 7 at shift 8 produce 200 + 1792 =
            // 1992. Reading 1992 back gives 1992 & 255 = 200 and (1992 >> 8) & 255 = 7.
            int intValue = 0;
            for (int i = 0; i < _dataMembersMasks.Count; i++)
            {
                intValue += _dataMembersMasks[i].GetIntValue((T)value);
            }
            writer.WriteNumber(intValue);
        }
        
        /// <summary>
        /// DeclaredOnly keeps members inherited from a base class of T out of the layout.
        /// </summary>
        private BindingFlags GetPropertySearchOptions()
        {
            return BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic;
        }
    }
