// Plain stand-in for the Chartboost SDK and its ad service, which can't be had here: nothing
// caches an interstitial, and asking to show one only prints the request.
using UnityEngine;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation("Default");

        private string name;

        private CBLocation(string name)
        {
            this.name = name;
        }

        public override string ToString()
        {
            return name;
        }
    }

    public static class Chartboost
    {
        public static bool hasInterstitial(CBLocation location)
        {
            return false;
        }

        public static void showInterstitial(CBLocation location)
        {
            Debug.Log("Chartboost interstitial asked for: " + location);
        }
    }
}
