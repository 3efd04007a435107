/*
 * MessagePack body format for game server traffic: a POST body is the object written as
 * MessagePack under the application/x-msgpack header, and the answer is read back the same way.
 * GetResponseString gives the answer as JSON text for the logs. Each body is written into the
 * stream that GetMemoryStream supplies: a new one here, a reused one in a subclass.
 */
using System.IO;
using GameDevWare.Serialization;
using UnityEngine;

public class MsgPackContentType : IGameServerContentType
{
    public string GetContentTypeHeader()
    {
        return "application/x-msgpack";
    }

    public byte[] GetBytes<T>(T postData)
    {
        MemoryStream stream = GetMemoryStream();
        MsgPack.Serialize(postData, stream);
        return stream.ToArray();
    }

    public string GetResponseString(WWW www)
    {
        return Json.SerializeToString(GetResponse<object>(www));
    }

    public T GetResponse<T>(WWW www)
    {
        using (var stream = new MemoryStream(www.bytes))
        {
            return MsgPack.Deserialize<T>(stream);
        }
    }

    protected virtual MemoryStream GetMemoryStream()
    {
        return new MemoryStream();
    }
}
