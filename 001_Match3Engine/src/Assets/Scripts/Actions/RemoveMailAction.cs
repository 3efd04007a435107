/*
 * Removes the mail with id mailId from the game controller's mail system, either in Start followed
 * by an immediate Finish, or in ForceFinish.
 */
namespace Assets.Scripts.Actions {
public class RemoveMailAction : ScActionBase
{
    public string mailId;

    public RemoveMailAction() {
    }

    public override void Start() {
      base.Start();
      RemoveMail();
      Finish();
    }

    public override void ForceFinish() {
      base.ForceFinish();
      RemoveMail();
    }

    private void RemoveMail() {
      MonoSingleton<GameController>.Instance.MailSystem.RemoveMail(mailId);
    }
  }
}
