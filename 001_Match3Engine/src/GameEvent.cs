/// <summary>
/// Defines the handler signature for the game event bus, the event type ids and the priority
/// levels. The delegate is contravariant in its argument, so a handler that takes GameEventArgs can
/// be used where one for a derived argument type is expected. Event types start at 1 and leave 0
/// unassigned, so a default GameEventType matches no named event. Priorities run from -2 to 2, with
/// Normal at 0 as the default.
/// </summary>
public delegate void GameEventDelegate<in TArgs>(TArgs args) where TArgs : GameEventArgs;
#pragma warning disable 0649

/// <summary>
/// List of event types for game event bus.
/// </summary>
public enum GameEventType
{
    /// <summary>
    /// Quest is completed.
    /// </summary>
    QuestCompleted = 1,

    /// <summary>
    /// Player progress is loaded. 
    /// </summary>
    ProgressLoaded = 2,

    /// <summary>
    /// Level is completed in Match3Game.
    /// <see cref="LevelCompletedGameEventArgs"/>
    /// </summary>
    LevelCompleted = 3,

    /// <summary>
    /// Player progress is saved.
    /// </summary>
    SaveProgress = 4,

    /// <summary>
    /// Connection state is changed.
    /// </summary>
    ConnectionStatusChanged = 5,

    /// <summary>
    /// Special events list are updated from server
    /// </summary>
    SpecialEventsUpdated = 6,
    /// <summary>
    /// Startup assets are loaded
    /// </summary>
    LocationAssetsLoaded = 7,
    /// <summary>
    /// An event's bundle is loaded
    /// </summary>
    EventBundleLoaded = 8,
    /// <summary>
    /// A multi-shop reward is received
    /// <see cref="MultiShopRewardReceivedGameEventArgs"/>
    /// </summary>
    MultiShopRewardReceived = 9
}

/// <summary>
/// Priority of game event.
/// </summary>
public enum GameEventsPriority
{
    /// <summary>
    /// The lowest priority.
    /// </summary>
    Lowest = -2,

    /// <summary>
    /// Low priority.
    /// </summary>
    Lower = -1,

    /// <summary>
    /// Normal priority.
    /// </summary>
    Normal = 0,

    /// <summary>
    /// High priority.
    /// </summary>
    High = 1,

    /// <summary>
    /// The highest priority.
    /// </summary>
    Highest = 2
}
