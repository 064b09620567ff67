// Stand-ins for the AdMob, LeadBolt and Chartboost ad plugins and the Flurry analytics plugin: there is
// no ad or analytics service here, so each call prints one line of what it would do.
using System;

public static class AdMob
{
    public static void StartAdMob() => Console.WriteLine("AdMob: show banner");
    public static void StopAdMob() => Console.WriteLine("AdMob: hide banner");
    public static void showInterstitial() => Console.WriteLine("AdMob: show interstitial");
}

public static class LeadBoltWrapper
{
    public static void LoadInterstitial() => Console.WriteLine("LeadBolt: load interstitial");
    public static void LoadAlert() => Console.WriteLine("LeadBolt: load alert");
}

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation("Default");
        readonly string name;
        CBLocation(string name) { this.name = name; }
        public override string ToString() => name;
    }

    public static class CBExternal
    {
        public static void showInterstitial(CBLocation location) =>
            Console.WriteLine("Chartboost: show interstitial at " + location);
    }
}

public class FlurryAgent
{
    public static readonly FlurryAgent Instance = new FlurryAgent();
    public void onStartSession(string apiKey) => Console.WriteLine("Flurry: start session " + apiKey);
    public void logEvent(string eventId) => Console.WriteLine("Flurry: log event " + eventId);
    public void onEndSession() => Console.WriteLine("Flurry: end session");
}
