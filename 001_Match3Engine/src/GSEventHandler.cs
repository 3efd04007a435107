/*
 * Reacts to game-server callbacks by passing their data to singletons that may not exist yet. A
 * check-data result feeds its payment list to the Facebook payment system, asks the mobile store
 * payment system to validate its next purchase, and sets the message count. Tournament data, and a
 * change to connected, go to the game controller's tournament object only when the controller and
 * that object exist.
 */
using System.Collections.Generic;

public class GSEventHandler : IGameServerEventHandler, IEventHandler {
  public void OnCheckDataReceived(CheckData checkData) {
      OnNewFBPaymentsReceived(checkData.payments);
      ValidateNextIAP();

      // The count is requests plus gifts; for example, 2 requests and 3 gifts give 5.
      int newItems = checkData.requests + checkData.gifts;
      SimpleMonoSingleton<MessagesManager>.Instance.UpdateMessagesCount(newItems);
  }
  public void OnM3TournamentDataReceived(List<M3Tournaments.M3TournamentDTO> m3Tournaments) {
    if(MonoSingleton<GameController>.HasInstance && 
       MonoSingleton<GameController>.Instance.M3Tournaments != null && 
       m3Tournaments != null)
    {
      MonoSingleton<GameController>.Instance.M3Tournaments.UpdateTournaments(m3Tournaments);
    }
  }
  public void OnGameServerTimerUpdated() { }
  public void ConnectionStatusChanged(bool isConnected) {
    if(isConnected && 
       MonoSingleton<GameController>.HasInstance && 
       MonoSingleton<GameController>.Instance.M3Tournaments != null) {
      MonoSingleton<GameController>.Instance.M3Tournaments.OnConnected();
    }
  }

  void OnNewFBPaymentsReceived(List<FBPaymentDTO> paymentsData)
  {
      if (!MonoSingleton<IapController>.HasInstance)
          return;

      // The cast yields null when the active payment system is some other kind, so nothing is
      // checked then.
      var paymentSystem = MonoSingleton<IapController>.Instance.PaymentSystem as FBPaymentSystem;
      if (paymentSystem != null && paymentSystem.IsInitialized())
      {
          paymentSystem.CheckPaymentsOnServer(paymentsData);
      }
  }

  void ValidateNextIAP()
  {
      if (!MonoSingleton<IapController>.HasInstance)
          return;

      var paymentSystem = MonoSingleton<IapController>.Instance.PaymentSystem as MobileStorePaymentSystem;
      if (paymentSystem != null)
          paymentSystem.ValidateNext();
  }
}
