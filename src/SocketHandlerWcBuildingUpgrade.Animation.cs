using SocktProtocol.WcBuildingUpgrade;

/// <summary>The check of an upgrade's animation: over when the server's time has passed its end, else its progress.</summary>
public partial class SocketHandlerWcBuildingUpgrade
{
    bool CompletedUpgreadeAnimation(MsgObject netData)
    {
        UpgradeInfo json = netData.ReadObject<UpgradeInfo>();
        if (json != null)
        {
            if (json.server_time >= json.time_end)
            {
                ModelManager.upgrade.DeleteUpgrade(json.animation_id);
            }
            else
            {
                ModelManager.upgrade.SetUpgradeProgress(json);
            }
        }
        return true;
    }
}
