using GameDevWare.Serialization;
using GameDevWare.Serialization.Serializers;

[SubClass(typeof(TournamentEventSaveItem))]
[SubClass(typeof(SubscriptionEventSaveItem))]
[SubClass(typeof(OneReelShowSaveItem))]
[SubClass(typeof(GoldenORSSaveItem))]
[SubClass(typeof(Christmas2019.ChristmasSaveItem))]
[TypeSerializer(typeof(SubClassSerializer<BaseUniversalSaveItem>))]
public partial class BaseUniversalSaveItem
{
    
}
