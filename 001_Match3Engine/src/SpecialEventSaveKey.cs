/// <summary>
/// Save keys numbered from 1, each member adding one, so TGD2019RewardRecieved is 10.
/// </summary>
public enum SpecialEventSaveKey
{
	PiggyBankOverflowCounter = 1 ,
	LastLevelRewardReceived,
	ChristamasRewardReceived,
	CutSceneStarted,
	PiggyBankSegment,
	PiggyBankHalfflowCounter,
	MultiOfferCurrentPackIndex,
	MultiOfferPurchasedPacks,
	CustomizationCurrentSkinId,
    TGD2019RewardRecieved,
    BattlePassStartLevel
}
