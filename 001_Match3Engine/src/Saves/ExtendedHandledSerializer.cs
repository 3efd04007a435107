/*
 * ExtendedSaveItemSerializer<T> that lets the object run its own code once it has been read: a T that
 * is an IDeserializeHandler gets OnDeserialize after its members are filled.
 */
using GameDevWare.Serialization;

public class ExtendedHandledSerializer<T> : ExtendedSaveItemSerializer<T> where T : new()
{
    public override object Deserialize(IJsonReader reader)
    {
        var value = base.Deserialize(reader);
        var handler = value as IDeserializeHandler;
        if (handler != null)
            handler.OnDeserialize();
        return value;
    }
}
