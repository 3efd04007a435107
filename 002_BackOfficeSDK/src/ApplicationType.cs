/*
 * How a game shows in the account's list: the running game, another installed one, or one not
 * installed. The value is the index of the view's skin.
 */
namespace BackOfficeSDK
{
    internal enum ApplicationType
    {
        Current,
        Installed,
        NotInstalled
    }
}
