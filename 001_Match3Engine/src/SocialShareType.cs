/// <summary>
/// Social share subjects, where LevelCompleted is zero and so the default.
/// </summary>
public enum SocialShareType {
    LevelCompleted,
    LocationCompleted,
    PetUnlocked,
    AliceSkinUnlocked,
    PlantUnlocked,
    InviteFriends
}
