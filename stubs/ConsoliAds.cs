// Stand-in for the ConsoliAds ad SDK: it shows no ad; it prints each interstitial placement asked and keeps it.
using System.Collections.Generic;

public class ConsoliAds
{
    public static ConsoliAds Instance = new ConsoliAds();
    public readonly List<int> Asked = new List<int>();

    public void ShowInterstitial(int index)
    {
        System.Console.WriteLine("ConsoliAds stand-in: interstitial " + index + " asked, no ad shown");
        Asked.Add(index);
    }
}
