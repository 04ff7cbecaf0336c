// Stands in for the native ad SDK bridge (AdBinding): each call logs one line and shows nothing;
// no offer ever pays, so nothing calls back adBridge.TapjoyCurrencyEarned.
using UnityEngine;

public static class AdBinding
{
    public static void SetCallBackHandler(string gameObjectName)
    {
        Engine.Log("[ad] callback handler " + gameObjectName);
    }

    public static void InitAd()
    {
        Engine.Log("[ad] init");
    }

    public static void setTestingAd(bool testing)
    {
        Engine.Log("[ad] testing " + testing);
    }

    public static void ADLogSettings(int adType)
    {
        Engine.Log("[ad] type " + adType);
    }

    public static void ShowAd()
    {
        Engine.Log("[ad] show");
    }

    public static void HideAd()
    {
        Engine.Log("[ad] hide");
    }
}
