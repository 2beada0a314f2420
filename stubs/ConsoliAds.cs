// Stand-in for the ConsoliAds ad service: no network and no ads, one printed line for each ad
// shown. A rewarded video is available once its slot is loaded, until it is shown.
using System;
using System.Collections.Generic;

public class ConsoliAds
{
    public static readonly ConsoliAds Instance = new ConsoliAds();
    private readonly HashSet<int> rewarded = new HashSet<int>();

    public void LoadRewarded(int slot) => rewarded.Add(slot);
    public bool IsRewardedVideoAvailable(int slot) => rewarded.Contains(slot);

    public void ShowRewardedVideo(int slot)
    {
        rewarded.Remove(slot);
        Console.WriteLine("ad: rewarded video " + slot);
    }

    public void ShowInterstitial(int slot) => Console.WriteLine("ad: interstitial " + slot);
    public void ShowBanner(int slot) => Console.WriteLine("ad: banner " + slot);
}
