// Stand-in for the AdColony ads SDK: nothing is fetched or shown. A configured zone always has a
// video; showing it prints that the ad played and reports it finished.
using System;
using System.Collections.Generic;

public static class AdColony
{
    public delegate void VideoFinishedDelegate(bool ad_was_shown);

    static readonly HashSet<string> zones = new HashSet<string>();

    public static VideoFinishedDelegate OnVideoFinished;

    public static void Configure(string app_version, string app_id, params string[] zone_ids)
    {
        zones.UnionWith(zone_ids);
    }

    public static bool IsVideoAvailable(string zone_id)
    {
        return zones.Contains(zone_id);
    }

    public static void ShowVideoAd(string zone_id)
    {
        Console.WriteLine("ad: played a video of zone " + zone_id);
        OnVideoFinished(true);
    }
}

// The type of an ad zone, which ADCVideoZone names.
public enum ADCVideoZoneType
{
}
