/*
 * Subtype of ShowBubbleTextAction that adds no members, inheriting all its behaviour.
 */
namespace Assets.Scripts.Actions
{
    public class ShowIdleTextAction : ShowBubbleTextAction
    {
    }
}
