// Stand-in for the FenvaDex ad SDK (namespace FenvaDex.Union): no network and no real ads. A load answers
// on a later frame, and a shown video answers over later frames, counted in frames so that a game paused
// with Time.timeScale 0 still gets them: show, video complete, reward verify (rewarded), close. A rewarded
// video that the viewer closes early (RewardVideoAd.ViewerClosesEarly) answers only show and close.
using System;
using System.Collections;
using UnityEngine;

namespace FenvaDex.Union
{
    /// <summary>
    /// The ad calls all go through Later, which on its first call creates one GameObject named
    /// FenvaDexCallbacks and runs each answer as a coroutine that waits a set number of frames;
    /// with LoadFrames 3 and VideoFrames 30, a reward load answers on frame 3 and is cached on
    /// frame 4, and a shown video answers show on frame 1, complete and verify on frame 30 and
    /// close on frame 31, or close on frame 2 when the viewer closes early.
    /// </summary>
    public enum AdSlotType { Banner, InteractionAd }

    public enum AdOrientation { Vertical, Horizontal }

    public sealed class AdSlot
    {
        internal string codeId, rewardName;
        internal int rewardAmount, adCount = 1;

        public sealed class Builder
        {
            readonly AdSlot slot = new AdSlot();
            public Builder SetCodeId(string codeId) { slot.codeId = codeId; return this; }
            public Builder SetSupportDeepLink(bool support) => this;
            public Builder SetImageAcceptedSize(int width, int height) => this;
            public Builder SetNativeAdType(AdSlotType type) => this;
            public Builder SetAdCount(int count) { slot.adCount = count; return this; }
            public Builder SetRewardName(string name) { slot.rewardName = name; return this; }
            public Builder SetRewardAmount(int amount) { slot.rewardAmount = amount; return this; }
            public Builder SetUserID(string id) => this;
            public Builder SetMediaExtra(string extra) => this;
            public Builder SetOrientation(AdOrientation orientation) => this;
            public AdSlot Build() => slot;
        }
    }

    public interface IRewardVideoAdListener
    {
        void OnRewardVideoAdLoad(RewardVideoAd ad);
        void OnRewardVideoCached();
    }

    public interface IFullScreenVideoAdListener
    {
        void OnFullScreenVideoAdLoad(FullScreenVideoAd ad);
        void OnFullScreenVideoCached();
    }

    public interface INativeAdListener
    {
        void OnNativeAdLoad(AndroidJavaObject list, NativeAd ad);
    }

    public interface IRewardAdInteractionListener
    {
        void OnAdShow();
        void OnVideoComplete();
        void OnRewardVerify(bool rewardVerify, int rewardAmount, string rewardName);
        void OnAdClose();
    }

    public interface IFullScreenVideoAdInteractionListener
    {
        void OnAdShow();
        void OnVideoComplete();
        void OnAdClose();
    }

    public interface IInteractionAdInteractionListener { }

    public interface IAppDownloadListener { }

    public interface IDislikeInteractionListener
    {
        void OnSelected(int position, string value);
        void OnCancel();
    }

    public static class SDK
    {
        public static AdNative CreateAdNative() => new AdNative();
    }

    public sealed class AdNative
    {
        internal const int LoadFrames = 3, VideoFrames = 30;

        public void LoadRewardVideoAd(AdSlot slot, IRewardVideoAdListener listener)
        {
            Later.Call(LoadFrames, () => listener.OnRewardVideoAdLoad(new RewardVideoAd(slot)));
            Later.Call(LoadFrames + 1, listener.OnRewardVideoCached);
        }

        public void LoadFullScreenVideoAd(AdSlot slot, IFullScreenVideoAdListener listener)
        {
            Later.Call(LoadFrames, () => listener.OnFullScreenVideoAdLoad(new FullScreenVideoAd()));
            Later.Call(LoadFrames + 1, listener.OnFullScreenVideoCached);
        }

        /// <summary>Hands the listener a Java list of the slot's ad count.</summary>
        public void LoadNativeAd(AdSlot slot, INativeAdListener listener)
        {
            Later.Call(LoadFrames, () =>
            {
                var list = new AndroidJavaObject("java.util.ArrayList");
                for (int i = 0; i < slot.adCount; i++) list.Call("add", new AndroidJavaObject("com.fenvadex.android.FeedAd:" + slot.codeId));
                listener.OnNativeAdLoad(list, new NativeAd());
            });
        }
    }

    public sealed class NativeAd { }

    public sealed class RewardVideoAd
    {
        readonly AdSlot slot;
        IRewardAdInteractionListener listener;
        internal RewardVideoAd(AdSlot slot) { this.slot = slot; }

        /// <summary>The host's side, not the SDK's: while set, the viewer closes each shown video before it ends.</summary>
        public static bool ViewerClosesEarly;

        public void SetRewardAdInteractionListener(IRewardAdInteractionListener listener) => this.listener = listener;
        public void SetDownloadListener(IAppDownloadListener listener) { }

        public void ShowRewardVideoAd()
        {
            var shown = listener;
            Later.Call(1, shown.OnAdShow);
            if (ViewerClosesEarly)
            {
                Later.Call(2, shown.OnAdClose);
                return;
            }
            Later.Call(AdNative.VideoFrames, () =>
            {
                shown.OnVideoComplete();
                shown.OnRewardVerify(true, slot.rewardAmount, slot.rewardName);
            });
            Later.Call(AdNative.VideoFrames + 1, shown.OnAdClose);
        }
    }

    public sealed class FullScreenVideoAd
    {
        IFullScreenVideoAdInteractionListener listener;

        public void SetFullScreenVideoAdInteractionListener(IFullScreenVideoAdInteractionListener listener) => this.listener = listener;
        public void SetDownloadListener(IAppDownloadListener listener) { }

        public void ShowFullScreenVideoAd()
        {
            var shown = listener;
            Later.Call(1, shown.OnAdShow);
            Later.Call(AdNative.VideoFrames, shown.OnVideoComplete);
            Later.Call(AdNative.VideoFrames + 1, shown.OnAdClose);
        }
    }

    /// <summary>The Java side calls this proxy by name; it hands each call to the listener it wraps.</summary>
    internal sealed class DislikeInteractionCallback : AndroidJavaProxy
    {
        readonly IDislikeInteractionListener listener;

        public DislikeInteractionCallback(IDislikeInteractionListener listener) : base("com.fenvadex.android.DislikeInteractionCallback")
        {
            this.listener = listener;
        }

        void onSelected(int position, string value) => listener.OnSelected(position, value);
        void onCancel() => listener.OnCancel();
    }

    /// <summary>Runs the SDK's answers on the game's frames, as the SDK posts them to Unity's main thread.</summary>
    internal sealed class Later : MonoBehaviour
    {
        static Later runner;

        internal static void Call(int frames, Action call)
        {
            if (!runner) runner = new GameObject("FenvaDexCallbacks").AddComponent<Later>();
            runner.StartCoroutine(Wait(frames, call));
        }

        static IEnumerator Wait(int frames, Action call)
        {
            for (int i = 0; i < frames; i++) yield return null;
            call();
        }
    }
}
