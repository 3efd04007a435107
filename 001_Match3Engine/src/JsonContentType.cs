/*
 * Encodes request bodies and decodes responses as UTF-8 JSON. It supplies no explicit content-type
 * header.
 */
using UnityEngine;

public class JsonContentType : IGameServerContentType
{
    public string GetContentTypeHeader()
    {
        return null;
    }

    public byte[] GetBytes<T>(T postData)
    {
        // A null body is sent as the empty JSON object "{}". Any other value goes through
        // SerializeIfNotString before encoding.
        return System.Text.Encoding.UTF8.GetBytes(postData == null ? "{}" : SerializationUtils.SerializeIfNotString(postData));
    }


    public string GetResponseString(WWW www)
    {
        return System.Text.Encoding.UTF8.GetString(www.bytes, 0, www.bytes.Length);
    }

    public T GetResponse<T>(WWW www)
    {
        // Decodes the whole response body as UTF-8 and then deserializes that string into T.
        return SerializationUtils.Deserialize<T>(System.Text.Encoding.UTF8.GetString(www.bytes, 0, www.bytes.Length));
    }
}
