/*
 * Save serializer that keeps the booster format of SaveSerializerV1 unchanged.
 */
using SimpleJSON;

public class SaveSerializerV2 : SaveSerializerV1
{

}
