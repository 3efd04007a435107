/*
 * Requests push notification rewards from the game server. It posts the client's platform, major
 * bundle version and "uibundle" version as a typed request, and passes the decoded reward array to
 * the caller through OnResponse.
 */
using System;

public class PNGameServerInterface : BaseGameServerInterface
{
    public PNGameServerInterface(GameServerAPI api) : base(api) {}

    // rewards --------------------------------------------------------------------------
    public void GetPNRewards(Action<PNRewardDTO[]> callback)
    {
        GameServerPostRequest<ClientVersionsDTO,PNRewardDTO[]> r = new GameServerPostRequest<ClientVersionsDTO,PNRewardDTO[]>();
        r.path = "pnrewards";
        r.postData = GetClientVersionsData();
        r.callback = _ => OnResponse<PNRewardDTO[]>(_,callback);

        DebugRequest("PN_REWARDS", r);

        // No credentials are passed, so this post carries no Authorization header.
        API.Post(r);
    }

    private ClientVersionsDTO GetClientVersionsData()
    {
        ClientVersionsDTO versionsDTO = new ClientVersionsDTO();
        versionsDTO.platform = ConstantsNetwork.GetPlatformType();
        versionsDTO.gameversion = ResourceManager.GetGeneralSettings().MajorBundleVersionInt;
        versionsDTO.version = MonoSingleton<AssetBundlesLoader>.Instance.GetServerBundleParams("uibundle").version;
        return versionsDTO;
    }
}
