/*
 * Loads and shows four kinds of ads through the ad SDK and reports each step in the information
 * text. Each Load method builds an AdSlot and passes a listener object; the listener stores the
 * loaded ad back on this component, and the matching Show method refuses to run until that field
 * is set. Reward and full-screen videos are loaded at Start and reloaded when closed. Native
 * banner and interstitial ads are shown through a Java-side manager reached over JNI. Closing a
 * verified reward video grants the in-game reward chosen by UiControl.uiAdsStatusGetNum.
 */
using FenvaDex.Union;
using UnityEngine;
using UnityEngine.UI;

public sealed class Example : MonoBehaviour
{
	[SerializeField] private Text information;
	public Text ShowTEXT;
	public UiControl uiManage;
	/// <summary>
	/// Created on first use by the AdNative property and reused for every later load.
	/// </summary>
	private AdNative adNative;

	private RewardVideoAd rewardAd;
	private FullScreenVideoAd fullScreenVideoAd;
	private NativeAd bannerAd;
	private NativeAd intersititialAd;

	/// <summary>
	/// Java ad objects taken from native load results; activity and mNativeAdManager are fetched by
	/// GetNativeAdManager.
	/// </summary>
	private AndroidJavaObject mBannerAd;
	private AndroidJavaObject mIntersititialAd;
	private AndroidJavaObject activity;
	private AndroidJavaObject mNativeAdManager;

	private AdNative AdNative
	{
		get
		{
			if (adNative == null)
			{
				adNative = SDK.CreateAdNative();
			}

			return adNative;
		}
	}


	/// <summary>
	/// Preloading both videos lets the first Show call work without a separate load step.
	/// </summary>
	private void Start()
	{
		LoadRewardAd();
		LoadFullScreenVideoAd();
	}
	public void LoadNativeNannerAd()
	{
		if (mBannerAd != null)
		{
			Debug.LogError("广告已经加载");
			information.text = "广告已经加载";
			return;
		}

		AdSlot adSlot = new AdSlot.Builder()
			.SetCodeId("BANNER_CODE_ID")
			.SetSupportDeepLink(true)
			.SetImageAcceptedSize(600, 90)
			.SetNativeAdType(AdSlotType.Banner)
			.SetAdCount(1)
			.Build();

		// The true flag makes NativeAdListener put the result into mBannerAd.
		AdNative.LoadNativeAd(adSlot, new NativeAdListener(this, true));
	}
	public void LoadNativeIntersititialAd()
	{
		if (mIntersititialAd != null)
		{
			Debug.LogError("广告已经加载");
			information.text = "广告已经加载";
			return;
		}

		AdSlot adSlot = new AdSlot.Builder()
			.SetCodeId("INTERSTITIAL_CODE_ID")
			.SetSupportDeepLink(true)
			.SetImageAcceptedSize(1080, 100)
			.SetNativeAdType(AdSlotType.InteractionAd)
			.SetAdCount(1)
			.Build();
		AdNative.LoadNativeAd(adSlot, new NativeAdListener(this, false));
	}
	public void LoadRewardAd()
	{
		// rewardAd is set only in the load callback, so this check sees an ad that has loaded, not
		// one still being requested.
		if (rewardAd != null)
		{
			Debug.LogError("广告已经加载");
			information.text = "广告已经加载";
			return;
		}

		AdSlot adSlot = new AdSlot.Builder()
			.SetCodeId("REWARD_VIDEO_CODE_ID")
			.SetSupportDeepLink(true)
			.SetImageAcceptedSize(1080, 1920)
			.SetRewardName("金币").SetRewardAmount(1)
			.SetUserID("user123")
			.SetMediaExtra("media_extra")
			.SetOrientation(AdOrientation.Vertical)
			.Build();

		AdNative.LoadRewardVideoAd(adSlot, new RewardVideoAdListener(this));
	}

	public void ShowRewardAd()
	{
		if (rewardAd == null)
		{
			Debug.LogError("请先加载广告");
			information.text = "请先加载广告";
			return;
		}
		rewardAd.ShowRewardVideoAd();
	}
	/// <summary>
	/// This load has no already-loaded check; a later load callback replaces fullScreenVideoAd.
	/// </summary>
	public void LoadFullScreenVideoAd()
	{
		AdSlot adSlot = new AdSlot.Builder()
			.SetCodeId("FULLSCREEN_VIDEO_CODE_ID")
			.SetSupportDeepLink(true)
			.SetImageAcceptedSize(1080, 1920)
			.SetOrientation(AdOrientation.Vertical)
			.Build();

		AdNative.LoadFullScreenVideoAd(adSlot, new FullScreenVideoAdListener(this));
	}
	public void ShowFullScreenVideoAd()
	{
		if (fullScreenVideoAd == null)
		{
			Debug.LogError("请先加载广告");
			information.text = "请先加载广告";
			return;
		}

		fullScreenVideoAd.ShowFullScreenVideoAd();
		// Cleared right after showing so the same ad is not shown twice; a new one is requested
		// from OnAdClose.
		fullScreenVideoAd = null;
	}

	public void ShowNativeNannerAd()
	{
		if (mBannerAd == null)
		{
			Debug.LogError("请先加载广告");
			information.text = "请先加载广告";
			return;
		}

		// GetNativeAdManager assigns activity before the manager, so activity is set whenever the
		// manager is.
		if (mNativeAdManager == null)
		{
			mNativeAdManager = GetNativeAdManager();
		}

		mNativeAdManager.Call("showNativeBannerAd", activity, mBannerAd);
	}
	public void ShowNativeIntersititialAd()
	{
		if (mIntersititialAd == null)
		{
			Debug.LogError("请先加载广告");
			information.text = "请先加载广告";
			return;
		}

		if (mNativeAdManager == null)
		{
			mNativeAdManager = GetNativeAdManager();
		}

		mNativeAdManager.Call("showNativeIntersititialAd", activity, mIntersititialAd);
	}
	/// <summary>
	/// Returns the cached manager. On the first call it also caches the current Unity activity from
	/// UnityPlayer.currentActivity and gets the manager from the static getNativeAdManager method.
	/// </summary>
	public AndroidJavaObject GetNativeAdManager()
	{
		if (mNativeAdManager != null)
		{
			return mNativeAdManager;
		}

		if (activity == null)
		{
			var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		}

		var adManager = new AndroidJavaClass("com.fenvadex.android.NativeAdManager");
		mNativeAdManager = adManager.CallStatic<AndroidJavaObject>("getNativeAdManager");
		return mNativeAdManager;
	}

	/// <summary>
	/// Only drops the references, so the Load methods that check for a loaded ad will request a new
	/// one afterwards.
	/// </summary>
	public void DisposeAds()
	{
		if (rewardAd != null)
		{
			rewardAd = null;
		}
		if (fullScreenVideoAd != null)
		{
			fullScreenVideoAd = null;
		}
		if (mBannerAd != null)
		{
			mBannerAd = null;
		}
		if (mIntersititialAd != null)
		{
			mIntersititialAd = null;
		}
	}

	/// <summary>
	/// Each listener keeps the Example that created it so SDK callbacks can store ads and write
	/// status text.
	/// </summary>
	private sealed class RewardVideoAdListener : IRewardVideoAdListener
	{
		private Example example;

		public RewardVideoAdListener(Example example)
		{
			this.example = example;
		}

		public void OnError(int code, string message)
		{
			Debug.LogError($"OnRewardError: {message}");
			example.information.text = "OnRewardError: " + message;
		}

		public void OnRewardVideoAdLoad(RewardVideoAd ad)
		{
			Debug.Log("OnRewardVideoAdLoad");
			example.information.text = "OnRewardVideoAdLoad";

			// A fresh interaction listener for each loaded ad means its rewardVerified flag starts
			// false for every video.
			ad.SetRewardAdInteractionListener(new RewardAdInteractionListener(example));
			ad.SetDownloadListener(new AppDownloadListener(example));
			example.rewardAd = ad;
		}

		public void OnRewardVideoCached()
		{
			Debug.Log("OnRewardVideoCached");
			example.information.text = "OnRewardVideoCached";
		}
	}

	private sealed class FullScreenVideoAdListener : IFullScreenVideoAdListener
	{
		private Example example;

		public FullScreenVideoAdListener(Example example)
		{
			this.example = example;
		}

		public void OnError(int code, string message)
		{
			Debug.LogError($"OnFullScreenError: {message}");
			example.information.text = "OnFullScreenError: " + message;
		}

		public void OnFullScreenVideoAdLoad(FullScreenVideoAd ad)
		{
			Debug.Log("OnFullScreenAdLoad");
			example.information.text = "OnFullScreenAdLoad";

			ad.SetFullScreenVideoAdInteractionListener(new FullScreenAdInteractionListener(example));
			ad.SetDownloadListener(new AppDownloadListener(example));
			example.fullScreenVideoAd = ad;
		}

		public void OnFullScreenVideoCached()
		{
			Debug.Log("OnFullScreenVideoCached");
			example.information.text = "OnFullScreenVideoCached";
		}
	}

	/// <summary>
	/// Reports native ad show, click and dismiss to the log and the status text only.
	/// </summary>
	private sealed class NativeAdInteractionListener : IInteractionAdInteractionListener
	{
		private Example example;

		public NativeAdInteractionListener(Example example)
		{
			this.example = example;
		}

		public void OnAdShow()
		{
			Debug.Log("NativeAd show");
			example.information.text = "NativeAd show";
		}

		public void OnAdClicked()
		{
			Debug.Log("NativeAd click");
			example.information.text = "NativeAd click";
		}

		public void OnAdDismiss()
		{
			Debug.Log("NativeAd close");
			example.information.text = "NativeAd close";
		}
	}

	private sealed class NativeAdListener : INativeAdListener
	{
		private Example example;
		private bool isBanner;

		public NativeAdListener(Example example, bool isBanner)
		{
			this.example = example;
			this.isBanner = isBanner;
		}

		public void OnError(int code, string message)
		{
			Debug.LogError($"OnNativeAdError: {message}");
			example.information.text = "OnNativeAdError: " + message;
		}

		/// <summary>
		/// Reads size and element 0 through JNI calls on the Java list object.
		/// </summary>
		public void OnNativeAdLoad(AndroidJavaObject list, NativeAd ad)
		{
			// An empty list leaves the field unchanged.
			if (list.Call<int>("size") > 0)
			{
				// Each load fills the field of the ad it asked for with the first ad.
				if (isBanner)
					example.mBannerAd = list.Call<AndroidJavaObject>("get", 0);
				else
					example.mIntersititialAd = list.Call<AndroidJavaObject>("get", 0);
			}
			Debug.Log("OnNativeAdLoad");
			example.information.text = "OnNativeAdLoad";
		}
	}

	private sealed class FullScreenAdInteractionListener : IFullScreenVideoAdInteractionListener
	{
		private Example example;

		public FullScreenAdInteractionListener(Example example)
		{
			this.example = example;
		}

		public void OnAdShow()
		{
			Debug.Log("fullScreenVideoAd show");
			example.information.text = "fullScreenVideoAd show";
		}

		public void OnAdVideoBarClick()
		{
			Debug.Log("fullScreenVideoAd bar click");
			example.information.text = "fullScreenVideoAd bar click";
		}

		/// <summary>
		/// Clearing before reloading keeps ShowFullScreenVideoAd from reusing the closed ad while
		/// the next one loads.
		/// </summary>
		public void OnAdClose()
		{
			Debug.Log("fullScreenVideoAd close");
			example.information.text = "fullScreenVideoAd close";
			example.fullScreenVideoAd = null;
			example.LoadFullScreenVideoAd();

		}

		public void OnVideoComplete()
		{
			Debug.Log("fullScreenVideoAd complete");
			example.information.text = "fullScreenVideoAd complete";
		}

		public void OnVideoError()
		{
			Debug.Log("fullScreenVideoAd OnVideoError");
			example.information.text = "fullScreenVideoAd OnVideoError";
		}

		public void OnSkippedVideo()
		{
			Debug.Log("fullScreenVideoAd OnSkippedVideo");
			example.information.text = "fullScreenVideoAd skipped";
		}
	}

	private sealed class RewardAdInteractionListener : IRewardAdInteractionListener
	{
		private Example example;
		private bool rewardVerified;

		public RewardAdInteractionListener(Example example)
		{
			this.example = example;
		}

		public void OnAdShow()
		{
			Debug.Log("rewardVideoAd show");
			example.information.text = "rewardVideoAd show";

		}

		public void OnAdVideoBarClick()
		{
			Debug.Log("rewardVideoAd bar click");
			example.information.text = "rewardVideoAd bar click";
		}

		public void OnAdClose()
		{
			// Grants only when OnRewardVerify confirmed the reward, so a video closed early pays
			// nothing. Value 0 continues the run, and 3 to 5 map to gift indices 0 to 2. Any other
			// value grants nothing. The ad is reloaded either way.
			if (rewardVerified)
			switch(UiControl.uiAdsStatusGetNum)
			{
				case 0:
				example.uiManage.UI8ContinueVideoReward();
				UmengManager.Instance.ResurgenceComplete();
					break;
				case 1:
				example.uiManage.UI6AdsCharatorKidGetVideo();
				break;
				case 2:
				example.uiManage.UI9AdsGetStarVideo();
				UmengManager.Instance.TrebleStarSucceed();
				break;
				case 3:
				example.uiManage.UI6CollectGift(0);
				break;
				case 4:
				example.uiManage.UI6CollectGift(1);
				break;
				case 5:
				example.uiManage.UI6CollectGift(2);
				break;
			}


			Debug.Log("rewardVideoAd close");
			example.information.text = "rewardVideoAd close";
			// Must be cleared before LoadRewardAd; otherwise its already-loaded check would return
			// early and no new ad would load.
			example.rewardAd = null;
			example.LoadRewardAd();
		}

		public void OnVideoComplete()
		{
			// ShowTEXT changes on completion whether or not the reward is later verified.
			example.ShowTEXT.text = "奖励";
			Debug.Log("rewardVideoAd complete");
			example.information.text = "rewardVideoAd complete";
		}

		public void OnVideoError()
		{
			Debug.LogError("rewardVideoAd error");
			example.information.text = "rewardVideoAd error";
		}

		public void OnRewardVerify(bool rewardVerify, int rewardAmount, string rewardName)
		{
			// OnAdClose reads this flag, so the grant happens only if the SDK delivers a true
			// verify before the close.
			rewardVerified = rewardVerify;
			Debug.Log("verify:" + rewardVerify + " amount:" + rewardAmount + " name:" + rewardName);
			example.information.text = "verify:" + rewardVerify + " amount:" + rewardAmount + " name:" + rewardName;
		}


	}
	/// <summary>
	/// Turns the download progress of an advertised app into status messages; OnIdle does nothing.
	/// </summary>
	private sealed class AppDownloadListener : IAppDownloadListener
	{
		private Example example;

		public AppDownloadListener(Example example)
		{
			this.example = example;
		}

		public void OnIdle()
		{
		}

		public void OnDownloadActive(long totalBytes, long currBytes, string fileName, string appName)
		{
			Debug.Log("下载中，点击下载区域暂停");
			example.information.text = "下载中，点击下载区域暂停";
		}

		public void OnDownloadPaused(long totalBytes, long currBytes, string fileName, string appName)
		{
			Debug.Log("下载暂停，点击下载区域继续");
			example.information.text = "下载暂停，点击下载区域继续";
		}

		public void OnDownloadFailed(long totalBytes, long currBytes, string fileName, string appName)
		{
			Debug.LogError("下载失败，点击下载区域重新下载");
			example.information.text = "下载失败，点击下载区域重新下载";
		}

		public void OnDownloadFinished(long totalBytes, string fileName, string appName)
		{
			Debug.Log("下载完成，点击下载区域重新下载");
			example.information.text = "下载完成，点击下载区域重新下载";
		}

		public void OnInstalled(string fileName, string appName)
		{
			Debug.Log("安装完成，点击下载区域打开");
			example.information.text = "安装完成，点击下载区域打开";
		}
	}
}
