/*
 * Turns an event's stored JSON into typed data using a pretty-print context. When the event has an
 * AssetDataBasePart, that context resolves asset references through the part's GetAsset.
 */
using System;
using UnityEngine;
using GameDevWare.Serialization;

public class EventCustomDataActivator : ICustomDataActivator
{
    private readonly SerializationContext _serializationContext;

    public EventCustomDataActivator(EventItem item)
    {
        // The asset part is looked up once here, so a part added to the item later is not used.
        var veryCustomBundles = item.GetPart<AssetDataBasePart>();
        if (veryCustomBundles == null)
        {
            _serializationContext = new SerializationContext
            {
                Encoding = Json.DefaultEncoding,
                Options = SerializationOptions.PrettyPrint
            };
        }
        else
        {
            _serializationContext = new SerializationContext
            {
                Encoding = Json.DefaultEncoding,
                Options = SerializationOptions.PrettyPrint,
                AssetGetter = veryCustomBundles.GetAsset
            };
        }
    }

    public T Deserialize<T>(string data)
    {
        var specialTypes = default(T);
        
        try
        {
            // Any parse failure is logged twice, first the message and then the full exception.
            // The caller gets default(T), which is null for reference types, instead of an
            // exception.
            specialTypes = Json.Deserialize<T>(data, _serializationContext);
        }
        catch (Exception e)
        {
            Debug.LogErrorFormat("Data deserialization exception {0}", e.Message);
            Debug.LogErrorFormat("{0}", e.ToString());
        }

        return specialTypes;
    }
}
