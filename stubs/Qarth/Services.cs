// Stand-ins for the services the game reaches through Qarth and that are not rebuilt here: ads (the reward video
// is always ready and reports shown and rewarded on the next frame), billing (answers every purchase unpaid),
// analytics, audio and store rating (they log), and the start-up checks. Also the framework's small extensions.
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Qarth
{
    public enum SDKEventID { OnPurchaseSuccess = 100000, OnPurchaseFail }

    public class AdInterface
    {
        public bool isAdReady { get { return true; } }
    }

    public class AdsMgr : TSingleton<AdsMgr>
    {
        public void InitAllAdData() { Log.i("AdsMgr: stand-in, no ad network"); }
        public AdInterface GetAdInterface(string name) { return new AdInterface(); }
    }

    /// <summary>Shows a reward or interstitial video: the stand-in reports shown and rewarded on the next frame.</summary>
    public class AdDisplayer
    {
        Action<bool, bool, string> m_Callback;
        string m_RewardID;
        public static AdDisplayer Builder() { return new AdDisplayer(); }
        public AdDisplayer SetRewardID(string id) { m_RewardID = id; return this; }
        public AdDisplayer SetPlacementID(string id) { return this; }
        public AdDisplayer SetOnAdShowResultCallback(Action<bool, bool, string> callback) { m_Callback = callback; return this; }
        public void Show(string tag)
        {
            Log.i("Ad shown: " + tag);
            TMonoSingleton<Timer>.S.Post2Scale(i => m_Callback?.Invoke(true, true, m_RewardID), 0);
        }
    }

    /// <summary>Billing stand-in: every purchase answers unpaid and nothing is granted.</summary>
    public class PurchaseMgr : TMonoSingleton<PurchaseMgr>
    {
        public void Init() { Log.i("PurchaseMgr: stand-in, no store"); }
        public void InitPurchaseInfo() { }
        public void DoPurchase(TDPurchase data)
        {
            Log.i("Purchase " + (data == null ? "?" : data.id) + ": not paid");
            TSingleton<EventSystem>.S.Send(SDKEventID.OnPurchaseFail, data);
        }
    }

    public class DataAnalysisMgr : TMonoSingleton<DataAnalysisMgr>
    {
        public void CustomEvent(string name, string value = "") { Log.i("Event " + name + " " + value); }
    }

    public class AudioMgr : TMonoSingleton<AudioMgr>
    {
        public bool isMusicEnable { get; set; } = true;
        public bool isSoundEnable { get; set; } = true;
        public void PlaySound(string name, bool loop = false, Action<int> callback = null) { if (isSoundEnable) Log.i("Sound " + name); }
    }

    public class SocialMgr : TSingleton<SocialMgr>
    {
        public void OpenMarketRatePage() { Log.i("Store rating page opened"); }
    }

    public class SecurityMgr : TSingleton<SecurityMgr>
    {
        public void DoSecurityChecker() { Log.i("SecurityMgr: no package signature to check here"); }
    }

    public class ColorModule : TSingleton<ColorModule> { public void Init() { } }
    public class SignSystem : TSingleton<SignSystem> { public void InitSignSystem() { } }

    public static class QarthExtensions
    {
        public static void CallWithDelay(this MonoBehaviour mb, Action action, float delay)
        {
            mb.StartCoroutine(Delay(action, delay));
        }
        static IEnumerator Delay(Action action, float delay)
        {
            yield return new WaitForSeconds(delay);
            action();
        }
        public static RectTransform rectTransform(this Component c) { return (RectTransform)c.transform; }
        public static Tweener DoScrollVertical(this ScrollRect scroll, float value, float duration)
        {
            return TweenAccess.Make(scroll, duration, () => scroll.verticalNormalizedPosition, v => scroll.verticalNormalizedPosition = v, value);
        }
    }
}
