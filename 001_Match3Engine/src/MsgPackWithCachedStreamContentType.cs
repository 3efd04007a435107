/*
 * Reuses one memory stream across requests instead of creating a new stream for each request.
 */
using System.IO;

public class MsgPackWithCachedStreamContentType : MsgPackContentType
{
    private MemoryStream _cachedMemoryStream = new MemoryStream();

    protected override MemoryStream GetMemoryStream()
    {
        // Truncating empties the shared stream. Bytes left from the previous call are lost once
        // this method runs again.
        _cachedMemoryStream.SetLength(0);
        return _cachedMemoryStream;
    }
}
