using Assets.Scripts.Services.Analytics;
using Assets.Scripts.UI.Managers;

namespace Assets.Scripts.Actions
{
    public class ShowIdleTextAction : ShowBubbleTextAction
    {
    }
}
