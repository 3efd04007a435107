/*
 * Shapes of the server offers reply: a list of offers with their packs, the segment definitions,
 * and the products that OfferManagerImpl adds to product storage.
 */
using System;
using System.Collections.Generic;
using GameDevWare.Serialization;
using GameDevWare.Serialization.Serializers;

[Serializable]
public class ServerOfferDto
{
    public int priority;
    public string assetsName;
    public string[] placements;
    public ServerPackDto[] products;
    public long startTime;
    public long endTime;
    public int lvl;
    public bool isOneTime;
    public int version;
}

[Serializable]
public class ServerOffersDto
{
    public List<ServerOfferDto> offers;
    public List<SegmentDto> segments;
    public List<ProductDto> products;
}
