/*
 * Matchmaking request carrying the player's rating, sent under the connectToBattle id.
 */
namespace WSocket {
  public class ConnectToBattle : BaseEventDTO {
    public int rating;

    public ConnectToBattle (int rating) : base (EventConstants.CONNECT_TO_BATTLE) {
      this.rating = rating;
    }
  }
}
