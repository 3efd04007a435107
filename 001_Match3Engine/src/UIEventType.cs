/// <summary>
/// UI event identifiers with hand-set values 1 to 45, covering currency, offer, social, tournament,
/// connection and purchase updates.
/// </summary>
public enum UIEventType
{
    /// <summary>
    /// Numbering starts at 1, so default(UIEventType) is 0 and matches no member.
    /// </summary>
    AdsUpdated = 1,
    ChallengeUpdated = 2,
    MessagesCounterUpdated = 3,
    ProductPurchased = 4,
    OffersExpired = 5,
    GameEventStarted = 6,
    GameEventCompleted = 7,
    SelectFriend = 8,
    PlantIconUpdated = 9,
    MailAdded = 10,
    MailRemoved = 11,
    MagicBoxUpdated = 12,
    UINotificationsUpdated = 13,
    SocialPostShared = 14,
    FrendiesUpdated = 15,
    CoinsUpdated = 16,
    HeartsUpdated = 17,
    StarsUpdated = 18,
    ProgressLoaded = 19,
    RouletteUpdated = 20,
    PNRewardUpdated = 21,
    Match3LevelUpdated = 22,
    TournamentUpdated = 23,
    SilverKeysUpdated = 24,
    PetIconUpdated = 25,
    TournamentIconUpdated = 26,
    TournamentExpired = 27,
    UpdateFrendiesIcon = 28,
    ConnectionStatusChanged = 29,
    AvailableRoulettesUpdated = 30,
    BoostersUpdated = 31,
    SpecialEventsUpdated = 32,
    MessagesReceived = 33,
    QuestCompleted = 34,
    LevelEnd = 35,
    Currency = 36,
    SocialServicesUpdated = 37,
    SubscriptionPurchase = 38,
    IapInitialized = 39,
    PiggyBankCoinsUpdated = 40,
    UpdatePVPState = 41,
    EnergyUpdated = 42,
    LanguageChanged = 43,
    EnergyRefilled = 44,
    /// <summary>
    /// Give a new member the next number, 46, because each value is set by hand and a repeated
    /// number would make two names equal.
    /// </summary>
    DailyBonusUpdated = 45,
}
