// Stand-in for the Unity Ads service (UnityEngine.Advertisements): no ad network; showing an ad writes "ad: PLACEMENT".
using System;

namespace UnityEngine.Advertisements;
public static class Advertisement
{
    static bool initialized;
    public static void Initialize(string gameId, bool testMode) => initialized = true;
    public static bool IsReady(string placementId) => initialized;
    public static void Show(string placementId) => Console.WriteLine("ad: " + placementId);
}
