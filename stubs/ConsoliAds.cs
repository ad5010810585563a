// Stand-in for the ConsoliAds ad SDK: each call prints one line and shows nothing. Never sets RemoveAds.

public class ConsoliAds
{
    public enum InterstialPos
    {
        ONLEVELWIN,
        ONLEVELLOSE,
        ONPAUSE
    }

    public static readonly ConsoliAds Instance = new();

    public void LogScreen(string screen) => Console.WriteLine("Ad screen logged: " + screen);

    public void ShowInterstitial(InterstialPos position) => Console.WriteLine("Ad interstitial shown: " + position);
}
