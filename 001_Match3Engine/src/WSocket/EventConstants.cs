/*
 * Event id strings shared by outgoing messages and listeners. Dispatch compares them with string
 * equality against the eid field, so each value must match the incoming eid exactly.
 */
namespace WSocket {
  public class EventConstants {
    
    public const string ERROR = "error";
    
    public const string PING = "ping";
    
    public const string PONG = "pong";
    
    public const string CONNECT_TO_BATTLE = "connectToBattle";
    
    public const string READY_TO_M3 = "readyToM3";
    
    public const string STOP_CONNECTING_TO_BATTLE = "stopConnectingToBattle";
    
    public const string FINISH_BATTLE = "finishBattle";
    
    public const string CONNECTED_TO_BATTLE = "connectedToBattle";

    public const string LOST_CONNECT_TO_OPPONENT = "lostConnectToOpponent";

    public const string RESTORE_CONNECT_TO_OPPONENT = "restoreConnectToOpponent";

    public const string ON_CONNECTED_BATTLE_DATA = "onConnectBattleData";

    /// <summary>
    /// Ids from here down are one or two letters, unlike the camelCase ids above; GAME_STEP is the
    /// eid every GameStep carries.
    /// </summary>
    public const string GAME_QUIT = "q";

    public const string GAME_STEP = "gs";

    public const string GAME_HANDLER_DOWN = "D";

    public const string GAME_HANDLER_UP = "U";

    public const string GAME_HANDLER_CLICK = "C";

    public const string GAME_HANDLER_SWAP = "S";

    public const string GAME_HANDLER_NOTHING = "N";

    public const string GAME_HANDLER_SPAWN_BOOSTER = "SB";
  }
}
