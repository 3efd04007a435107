/*
 * Game Center sign-in: the player's identity signatures.
 */
namespace BackOfficeSDK
{
    internal interface IGameCenterLoginService
    {
        IPromise<GameCenterCredentialsResponse> Login();
    }
}
