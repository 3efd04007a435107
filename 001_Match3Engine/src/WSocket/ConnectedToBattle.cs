/*
 * Match-found payload parsed from JSON; UserData is marked Serializable so JsonUtility fills the
 * nested opponent field.
 */
using System;

namespace WSocket {
  [Serializable]
  public class UserData {
    public string id;

    public int score;

    public string name;
    
    public string level;

    public string fb;

    public int aid;
  }

  [Serializable]
  public class ConnectedToBattle : BaseEventDTO {
    public int id;

    public bool isMyTurn;

    public UserData opponent;

    public ConnectedToBattle() : base (EventConstants.CONNECTED_TO_BATTLE) {}
  }
}
