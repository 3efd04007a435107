/*
 * String constants used as node group names; ACTION labels the action classes below.
 */
namespace Match3Engine.FUE
{
    public class FUEAttribute
    {
        public const string CONDITION = "Condition";
        public const string ACTION = "Action";
    }
}
