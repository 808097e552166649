/*
 * Opens the rating or store page of the configured market for this app, building each market's
 * link from the app identifier. Each market has its own URL scheme, and a market not listed here
 * does nothing.
 */
using UnityEngine;

public class MarketManager : MonoBehaviour
{
    static MarketManager mInstance;
    public static MarketManager Instance { get { return mInstance; } }

    public Markets CurrentMarket;
    private void Awake()
    {
        mInstance = this;
    }

    public void OpenRateUs()
    {
        switch (CurrentMarket)
        {
            case Markets.CafeBazaar:
                Application.OpenURL("bazaar://details?id=" + Application.identifier);
                break;
            case Markets.Myket:
                Application.OpenURL("myket://comment?id=" + Application.identifier);
                break;
            case Markets.IranApps:
                // This link carries extra query parameters after the identifier.
                Application.OpenURL("iranapps://app/" + Application.identifier + "?a=comment&r=5");
                break;
            case Markets.GooglePlay:
                Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
                break;
            case Markets.Charkhooneh:
                Application.OpenURL("jhoobin://comment?q="  + Application.identifier);
                break;
            default:
                break;
        }
    }
}
