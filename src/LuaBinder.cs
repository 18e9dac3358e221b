/*
 * Bind hands the raw Lua state L to each wrap's Register, one after another in the listed order,
 * so their classes become reachable from scripts.
 */
using System;

/// <summary>
/// Registers every C# class that Lua scripts reach through a wrap.
/// </summary>
public static class LuaBinder {
    /// <summary>
    /// Adding a wrapped class means adding its Register call here.
    /// </summary>
    public static void Bind(IntPtr L) {
        ChatMessageObjWrap.Register(L);
        SimpleFramework_AppConstWrap.Register(L);
        SimpleFramework_LongPressEventWrap.Register(L);
        SimpleFramework_Manager_BlinkEffectWrap.Register(L);
        SimpleFramework_Manager_ChatViewWrap.Register(L);
        quicksdk_QuickSDKListenerWrap.Register(L);
        SimpleFramework_Manager_PlatformSDKManagerWrap.Register(L);
        SimpleFramework_UtilWrapContentWrap.Register(L);
        UIButtonColor_StateWrap.Register(L);
        UILabel_EffectWrap.Register(L);
        cn_sharesdk_unity3d_ShareSDKWrap.Register(L);
    }
}
