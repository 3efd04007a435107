/*
 * One input inside a GameStep: an input id and cell x, y; side and booster stay 0 unless set
 * afterwards.
 */
using System;

namespace WSocket {
  [Serializable]
  public class GameInputEvent {
    public string iid;
    public int x;
    public int y;
    public int side;
    public int booster;

    public GameInputEvent (string iid, int x, int y) {
      this.iid = iid;
      this.x = x;
      this.y = y;
    }
  }
}
