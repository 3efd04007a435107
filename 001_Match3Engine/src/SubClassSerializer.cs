/*
 * Serializes a class hierarchy so that the concrete subclass survives a round trip, with
 * BaseClass, Class1 and Class2 as a sample. Each SubClassSerializer reads its own
 * ClassIdentificator id and builds an id-to-type map from SubClass attributes in its constructor.
 * Serialize writes an array of the id and the object body. Deserialize reads the id, looks up the
 * type and passes the body to that type's serializer, while a bare object is read directly as T.
 */
using GameDevWare.Serialization;
using System;
using System.Collections.Generic;
using System.Reflection;
    /// <summary>
    /// These entries form the id map of BaseClass's serializer, and a listed type without a
    /// ClassIdentificator is left out of it.
    /// </summary>
    [SubClassAttribute(typeof(Class1))]
    [SubClassAttribute(typeof(Class2))]
    [TypeSerializer(typeof(SubClassSerializer<BaseClass>))]
    public class BaseClass
    {
        [ExtendedDataMember("p1", serializationOptions: DataMemberSerializationOptions.AggregateMember)]
        public int param1;

    }

    [ClassIdentificator(1)]
    [TypeSerializer(typeof(SubClassSerializer<Class1>))]
    public class Class1 : BaseClass
    {
        [ExtendedDataMember("s1", serializationOptions: DataMemberSerializationOptions.AggregateMember)]
        public string string1;
    }

    [ClassIdentificator(2)]
    [TypeSerializer(typeof(SubClassSerializer<Class2>))]
    public class Class2 : BaseClass
    {
        [ExtendedDataMember("s2", serializationOptions:DataMemberSerializationOptions.AggregateMember)]
        public string string2;
    }

    public class SubClassSerializer<T> : ExtendedSaveItemSerializer<T> where T : new()
    {
        /// <summary>
        /// Stays 0 when T has no ClassIdentificator, as for BaseClass.
        /// </summary>
        private int _classIdentificator;
        /// <summary>
        /// Filled once. Dictionary.Add throws if two listed subclasses share an id.
        /// </summary>
        private Dictionary<int, Type> _subClasses = new Dictionary<int, Type>();

        public SubClassSerializer():base()
        {
            var attrme = typeof(T).GetCustomAttributes(typeof(ClassIdentificatorAttribute), false);
            if (attrme.Length > 0)
            {
                _classIdentificator = (attrme[0] as ClassIdentificatorAttribute).id;
            }
            FillSubClassesList();
        }

        public override Type SerializedType
        {
            get { return typeof(T); }
        }
        public override object Deserialize(IJsonReader reader)
        {
            if (reader.Token == JsonToken.Null)
                return null;
            // The subtype's serializer called below reaches this branch, because the reader is
            // then on BeginObject.
            if (reader.Token == JsonToken.BeginObject)
                return base.Deserialize(reader);
            if (reader.Token != JsonToken.BeginArray)
                throw JsonSerializationException.UnexpectedToken(reader, JsonToken.BeginArray);
            if (reader.NextToken() && reader.Token != JsonToken.Number)
                throw JsonSerializationException.UnexpectedToken(reader, JsonToken.Number);
            int classType = reader.ReadInt32(false);
            if (reader.NextToken() && reader.Token != JsonToken.BeginObject)
                throw JsonSerializationException.UnexpectedToken(reader, JsonToken.BeginObject);
            object result = null;
            Type subType = null;
            if (_subClasses.TryGetValue(classType, out subType))
            {
                // Taken from the reader's context for the subtype, so a Class1 body is read with
                // Class1's members.
                var serializer = reader.Context.GetSerializerForType(subType);
                result = serializer.Deserialize(reader);
            }
            else
            {
                UnityEngine.Debug.LogError("Cann't find subclass by id");
                // For an unknown id the body is still read as T, but that result is dropped and
                // the call returns null.
                base.Deserialize(reader);
            }
            reader.ReadObjectEnd(true);
            if (reader.Token != JsonToken.EndOfArray)
                throw JsonSerializationException.UnexpectedToken(reader, JsonToken.EndOfArray);
            return result;
        }

        public override void Serialize(IJsonWriter writer, object value)
        {
            if (writer == null)
                throw new ArgumentNullException("writer");
            else if (value == null)
                throw new ArgumentNullException("value");
            if (_classIdentificator == 0)
            {
                UnityEngine.Debug.LogError("Cann't find id by subclass");
                // Written as a plain object, which Deserialize reads back as this class.
                base.Serialize(writer, value);
                return;
            }
            writer.WriteArrayBegin(2);
            writer.WriteNumber(_classIdentificator);
            base.Serialize(writer, value);
            writer.WriteArrayEnd();
        }

        private void FillSubClassesList()
        {
            // With inherit true, Class1 and Class2 also pick up BaseClass's SubClass attributes,
            // so their serializers hold the same map.
            var subclasses = typeof(T).GetCustomAttributes(typeof(SubClassAttribute), true);
            foreach (var subs in subclasses)
            {
                Type subType = (subs as SubClassAttribute).subClassType;
                var attrme = subType.GetCustomAttributes(typeof(ClassIdentificatorAttribute), false);
                if (attrme.Length > 0)
                {
                    _subClasses.Add((attrme[0] as ClassIdentificatorAttribute).id, subType);
                }
            }
        }

        /// <summary>
        /// Leaving out DeclaredOnly lets reflection return public members inherited from a base
        /// class, such as param1 on Class1.
        /// </summary>
        protected override BindingFlags GetPropertySearchOptions()
        {
            return BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic;
        }
    }
