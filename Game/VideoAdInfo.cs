/// <summary>
/// Carries one video ad result to AdManager: the provider, the zone type, whether it grants a
/// reward and whether it completed.
/// </summary>
public class VideoAdInfo
{
    public AdProviders Provider;
    public bool Reward;
    public bool Completed;
    public AdZoneType ZoneType;

    public VideoAdInfo(AdProviders provider, AdZoneType zoneType, bool reward, bool completed)
    {
        Provider = provider;
        Reward = reward;
        Completed = completed;
        ZoneType = zoneType;
    }
}
