/// <summary>
/// Extended AudioClip sound types
/// Add additional sound types here
/// </summary>
public enum AudioClipType
{
    Custom = 0,
    DefaultButton = 1,
    DefaultClick = 2,
    DefaultCloseButton = 3,
    DefaultWindowOpen = 4,
    DefaultWindowClose = 5,
    /// <summary>
    /// Every member has an explicit number, so adding one elsewhere shifts no others; None is 6,
    /// not 0.
    /// </summary>
    None = 6,

    AppearObject = 7,
    AppearRoads = 8,
    ApprearPlants = 9,

    // UIEventDialogStateBase
    LoadingWindowOpen = 10,
    LoadingWindowClose = 11,

    // GirlMoodControllerBase
    GirlLose = 12,
    GirlWin = 13,
    GirlMinusLife = 14,
    GirlHey = 15
}

public enum AudioWrapMode
{
    /// <summary>
    /// Once is 0, so a default AudioWrapMode plays once rather than looping.
    /// </summary>
    Once = 0,
    Loop = 1
}
