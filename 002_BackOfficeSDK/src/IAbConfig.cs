/*
 * The player's A/B test config, as the game gets it from RemoteConfigs.
 */
namespace BackOfficeSDK
{
    public interface IAbConfig
    {
    }
}
