/*
 * Typed POST request with an empty body that returns an array of gift records.
 */
using System;

[Serializable]
public class AllGiftsRequest : GameServerPostRequest<AllGiftsData, GiftsResponseData[]>
{
}
