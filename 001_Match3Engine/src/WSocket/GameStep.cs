/*
 * BattleData carries a list of past GameSteps. Each new GameStep takes its index i from the static
 * order counter, which every instance shares and nothing here resets, so successive constructions
 * get 0, 1, 2 and so on.
 */
using System;
namespace WSocket {
  public class BattleData : BaseEventDTO {
    public int id;

    public long lastMsgTime;

    public GameStep [] messages;

    public BattleData () : base (EventConstants.ON_CONNECTED_BATTLE_DATA) {}
  }

  [Serializable]
  public class GameStep : BaseEventDTO {

    public static int order = 0;

    public int i;

    public GameInputEvent [] ie;
    
    public GameStep (GameInputEvent [] inputEvents) : base (EventConstants.GAME_STEP) {
      ie = inputEvents;
      i = order;
      order++;
    }
  }
}
