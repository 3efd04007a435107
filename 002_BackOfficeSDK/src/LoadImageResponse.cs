/*
 * An immutable pair of a requested URL and its downloaded texture. The URL lets a receiver match
 * the response to the request it currently wants.
 */
using UnityEngine;

namespace BackOfficeSDK
{
    internal class LoadImageResponse
    {
        public readonly string url;
        public readonly Texture texture;

        public LoadImageResponse(string url, Texture texture)
        {
            this.url = url;
            this.texture = texture;
        }
    }
}
