/*
 * Checks the options panel, the language table, the no-ads purchase, sharing, the stage-clear star
 * rewards and the ad and analytics calls, on the same scene as the main loop tests. Calls to ads,
 * the store and analytics show up as lines in Host.Log, so most assertions look for a line or
 * count how often it appears. Several tests run five frames first so the ads have loaded before
 * anything is shown, and tests that change a shared flag put it back in finally.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using GameStart;
using UnityEngine;
using Xunit;

public class OptionsAndAdsTests : SceneTest
{

    [Fact]
    public void J2_OptionsOpenSwitchSoundAndVibrateAndClose()
    {
        // Opening options hides the title and shows the language picker in its closed state.
        Press(Ui.UI5Title_IntoOptionButton);
        Assert.True(Ui.uI4_OptionObj.activeSelf && Ui.uI4_OpenSelectLanguage.activeSelf);
        Assert.False(Ui.uI5_TitleObj.activeSelf || Ui.uI4_CloseSelectLanguage.activeSelf);

        // Sound off must hide the on icon, disable and stop the background audio and save false;
        // sound on reverses each of these.
        Ui.UI4SetSound(false);
        Assert.False(Ui.ui4_SoundObjOn.activeSelf || Ui.BackMusicAudioObj.enabled || Ui.BackMusicAudioObj.isPlaying);
        Assert.True(Ui.ui4_SoundObjOff.activeSelf);
        Assert.False(Saved.gameMusicIsTrue);
        Ui.UI4SetSound(true);
        Assert.True(Ui.ui4_SoundObjOn.activeSelf && Ui.BackMusicAudioObj.isPlaying && Saved.gameMusicIsTrue);

        // Vibrate follows the same pattern with its own pair of icons and its own saved flag.
        Ui.UI4SetVibrate(false);
        Assert.True(Ui.ui4_VibrateObjOff.activeSelf && !Ui.ui4_VibrateObjOn.activeSelf && !Saved.gameVibrateIsTrue);
        Ui.UI4SetVibrate(true);
        Assert.True(Ui.ui4_VibrateObjOn.activeSelf && Saved.gameVibrateIsTrue);

        // Opening and closing the language picker swaps which of its two objects is active.
        Ui.UI4Option_OpenSelectLanguage();
        Assert.True(Ui.uI4_CloseSelectLanguage.activeSelf && !Ui.uI4_OpenSelectLanguage.activeSelf);
        Ui.UI4Option_CloseSelectLanguage();
        Assert.True(!Ui.uI4_CloseSelectLanguage.activeSelf && Ui.uI4_OpenSelectLanguage.activeSelf);

        Press(Ui.UI4Option_PrivacyPolicy);
        Assert.Contains("OpenURL http://games.example/PrivacyPolicy.html", Host.Log);
        Press(Ui.UI4Option_Close);
        Assert.True(Ui.uI5_TitleObj.activeSelf && !Ui.uI4_OptionObj.activeSelf);
    }

    /// <summary>
    /// One row per language index 0, 1 and 2: four texts, five title sprites by name, the clear
    /// title's x scale to three places, and the index kept for pictures and in the save. Rows 0 and
    /// 2 share some English texts and the game-over sprite.
    /// </summary>
    [Theory]
    [InlineData(0, "SETTING", "Play", "Stage", "No'Thanks", "LogoEng", "cleartitle", "GameOverEnglish", "ContinueEnglish", "collecttitle_en", 1f)]
    [InlineData(1, "设  置", "开  始", "关卡", "不，谢谢 ！", "LogoChina", "Clearcn", "GameOverCn", "ContinueCn", "collecttitle_cn", 0.7f)]
    [InlineData(2, "SETTING", "始める", "Stage", "No'Thanks", "LogoJapan", "clearjp", "GameOverEnglish", "Continuejp", "collecttitle_jp", 0.6f)]
    public void J2_ALanguageSetsEveryTextAndTitle(int language, string setting, string play, string stage, string noThanks,
        string logo, string clear, string gameOver, string cont, string collect, float clearScale)
    {
        Ui.UI4SetLanguageUI(language);
        Assert.Equal((setting, play, stage, noThanks), (Ui.textUI4Title.text, Ui.textUI5Play.text, Ui.UI0InGameUI_StageName.text, Ui.textUI8NoThanks.text));
        Assert.Equal((logo, clear, gameOver, cont, collect), (Ui.imageUI5Title.sprite.name, Ui.UI9Clear_StageClearTitleImage.sprite.name,
            Ui.imageUI7Title.sprite.name, Ui.imageUI8Title.sprite.name, Ui.imageUI6Actor.sprite.name));
        Assert.Equal(clearScale, Ui.UI9Clear_StageClearTitleImage.transform.localScale.x, 3);
        Assert.Equal(language, PictureControl.Collect_Language_Num);
        Assert.Equal(language, Saved.language_Nub_Status);
    }

    [Fact]
    public void J2_NoAdsAndRestoreAskTheStoreAndStopFullScreenAdsOnlyWhenPaid()
    {
        // Five frames let the ads load, so the later full-screen request would show an ad if
        // nothing stopped it.
        Host.Step(5);
        Press(Ui.UI4Option_Noads);
        Press(Ui.UI4Option_Restore);
        Assert.Contains("Store buy noads", Host.Log);
        Assert.Contains("Store restore noads", Host.Log);
        // Asking to buy or restore leaves noAds false while the store reports the item unpaid.
        Assert.False(Saved.noAds);

        // The paid flag is set back in finally so it cannot carry into later tests even when an
        // assertion fails.
        Store.Billing.SetPaid("noads", true);
        try
        {
            Press(Ui.UI4Option_Restore);
            // A restore with the item paid sets noAds, and a full-screen request given 40 frames
            // must then log no show.
            Assert.True(Saved.noAds);
            Ui.ShowInintAds();
            Host.Step(40);
            Assert.DoesNotContain("fullScreenVideoAd show", Host.Log);
        }
        finally
        {
            Store.Billing.SetPaid("noads", false);
        }
    }

    [Fact]
    public void J7_ShareHandsTheStageLabelAndNumberToTheShareCall()
    {
        // Language 0 gives the label Stage, so the share line carries that label and stage number
        // 1.
        Ui.UI4SetLanguageUI(0);
        Press(Ui.UI7GameOverUI_Share);
        Assert.Contains("Umeng share Stage 1", Host.Log);
    }

    [Fact]
    public void J8_GetGivesFiftyStarsWhenTheParticlesArrive()
    {
        Ui.UI9clear_Obj.SetActive(true);
        // Get shows the particle mask at once but pays later: stars are still 0 after 60 frames,
        // 50 with the event by frame 80, and panel and mask are closed by frame 100.
        Press(Ui.UI9VideoNo_GetStar);
        Assert.True(Ui.UI9BackParticleMask.activeSelf);
        Host.Step(60);
        Assert.Equal(0, UiControl.star_Num_UI);
        Host.Step(20);
        Assert.Equal((50, "x50", 50), (UiControl.star_Num_UI, UiControl.textUI0gameStar.text, Saved.StarNum_Status));
        Assert.Contains("Umeng event CommonStarSucceed", Host.Log);
        Host.Step(20);
        Assert.False(Ui.UI9clear_Obj.activeSelf || Ui.UI9BackParticleMask.activeSelf);
    }

    [Fact]
    public void J8_TrebleShowsARewardedVideoThenGivesAHundredAndFifty()
    {
        Host.Step(5);
        Ui.UI9clear_Obj.SetActive(true);
        // Treble goes through a rewarded video, and 200 frames allow it to play and close before
        // 150 stars are added and saved with one video counted.
        Press(Ui.UI9Video_GetStart);
        Assert.True(Scene.StepUntil(() => UiControl.star_Num_UI == 150, 200));
        Assert.Equal(150, Saved.StarNum_Status);
        Assert.Equal(1, scene.Save.game_Status.video_Time_Status);
        Assert.Contains("Umeng event TrebleStarClick", Host.Log);
        Assert.Contains("Umeng event TrebleStarSucceed", Host.Log);
    }

    [Fact]
    public void J8_TheClearCoinStaysHiddenThenSoundsAndBounces()
    {
        Ui.UI9clear_Obj.SetActive(true);
        var coin = scene.ClearCoin.GetComponent<UnityEngine.UI.Image>();
        // The coin stays at alpha 0 and silent for 20 frames; within 10 more it shows at scale
        // 0.94 with effect1 playing, and 30 frames later it is back to scale 1.
        Host.Step(20);
        Assert.Equal(0, coin.color.a);
        Assert.False(scene.ChangeMusic.myAudioSource.isPlaying);
        Assert.True(Scene.StepUntil(() => coin.color.a == 1, 10));
        Assert.Equal(0.94f, scene.ClearCoin.transform.localScale.x, 3);
        Assert.Equal("effect1", scene.ChangeMusic.myAudioSource.clip.name);
        Assert.True(scene.ChangeMusic.myAudioSource.isPlaying);
        Assert.True(scene.ClearCoin.transform.localScale.x < 1);
        Host.Step(30);
        Assert.Equal(1, scene.ClearCoin.transform.localScale.x, 2);
    }

    /// <summary>
    /// Sets the reward status, asks for a rewarded video and waits for one more close line, so each
    /// call waits for its own ad rather than an earlier one.
    /// </summary>
    void ShowRewarded(int status)
    {
        int closed = Count("rewardVideoAd close");
        UiControl.uiAdsStatusGetNum = status;
        Ui.videoAds();
        Assert.True(Scene.StepUntil(() => Count("rewardVideoAd close") > closed, 100));
    }

    [Fact]
    public void J9_RewardedAdsGrantTheRewardTheirStatusNamesAndReload()
    {
        // With no frame run yet nothing is loaded, so the request only sets the not-loaded
        // message; five frames later both ad kinds have logged a load.
        Ui.videoAds();
        Assert.Equal("请先加载广告", scene.AdsInformation.text);
        Host.Step(5);
        Assert.Contains("OnRewardVideoAdLoad", Host.Log);
        Assert.Contains("OnFullScreenAdLoad", Host.Log);

        // Time is stopped and the jump input hidden, so a status 0 reward must restore both.
        Time.timeScale = 0;
        Ui.jump_ImputObj.SetActive(false);
        ShowRewarded(0);
        Assert.Equal(1, Time.timeScale);
        Assert.True(Ui.jump_ImputObj.activeSelf);
        Assert.Equal("奖励", Ads.ShowTEXT.text);
        Assert.Contains("verify:True amount:1 name:金币", Host.Log);
        Host.Step(5);
        // Closing the ad starts a new load, which is the second load line.
        Assert.Equal(2, Count("OnRewardVideoAdLoad"));

        // Status 3 records one video in slot 0 of the once array and marks the first watched
        // entry.
        ShowRewarded(3);
        Assert.Equal(1, scene.Save.game_Status.video_Time_Onece_StatusArray[0]);
        Assert.True(scene.Save.game_Status.watchVideoArray[0]);

        // A viewer who closes early skips the resume, so time scale stays 0; the flag is cleared
        // in finally for the tests that follow.
        FenvaDex.Union.RewardVideoAd.ViewerClosesEarly = true;
        try
        {
            Host.Step(5);
            Time.timeScale = 0;
            ShowRewarded(0);
            Assert.Equal(0, Time.timeScale);
        }
        finally
        {
            FenvaDex.Union.RewardVideoAd.ViewerClosesEarly = false;
        }
    }

    Example Ads => scene.Ads;

    [Fact]
    public void J9_AFullScreenAdShowsOnceThenTheNextLoads()
    {
        Host.Step(5);
        // Two requests in a row: the first shows the loaded ad and the second finds none, so one
        // show is logged, and five frames after the close a second load follows.
        Ui.ShowInintAds();
        Ui.ShowInintAds();
        Assert.Equal("请先加载广告", scene.AdsInformation.text);
        Assert.True(Scene.StepUntil(() => Host.Log.Contains("fullScreenVideoAd close"), 100));
        Assert.Equal(1, Count("fullScreenVideoAd show"));
        Host.Step(5);
        Assert.Equal(2, Count("OnFullScreenAdLoad"));
    }

    [Fact]
    public void J10_EachNativeLoadFillsItsOwnAdAndShowsThroughTheJavaManager()
    {
        // Each native load gets five frames before the next, and each show must log a call on the
        // manager with the current activity and its own code id.
        Ads.LoadNativeNannerAd();
        Host.Step(5);
        Ads.LoadNativeIntersititialAd();
        Host.Step(5);
        Ads.ShowNativeNannerAd();
        Ads.ShowNativeIntersititialAd();
        const string manager = "com.fenvadex.android.NativeAdManager.getNativeAdManager.";
        const string activity = "com.unity3d.player.UnityPlayer.currentActivity";
        Assert.Contains(manager + "showNativeBannerAd(" + activity + ", com.fenvadex.android.FeedAd:BANNER_CODE_ID)", Host.Log);
        Assert.Contains(manager + "showNativeIntersititialAd(" + activity + ", com.fenvadex.android.FeedAd:INTERSTITIAL_CODE_ID)", Host.Log);

        // A second banner load only sets the already-loaded message; after DisposeAds the
        // interstitial is gone, so showing it gives the not-loaded message.
        Ads.LoadNativeNannerAd();
        Assert.Equal("广告已经加载", scene.AdsInformation.text);
        Ads.DisposeAds();
        Ads.ShowNativeIntersititialAd();
        Assert.Equal("请先加载广告", scene.AdsInformation.text);
    }

    [Fact]
    public void J11_EveryAnalyticsEventReachesTheStandInByName()
    {
        // Every public instance method declared on the analytics manager is invoked with no
        // arguments and must log an event line ending in its own name; the log must then hold 15
        // event lines in all.
        foreach (var method in typeof(UmengManager).GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
        {
            method.Invoke(UmengManager.Instance, null);
            Assert.Equal("Umeng event " + method.Name, Host.Log.Last());
        }
        Assert.Equal(15, Host.Log.Count(l => l.StartsWith("Umeng event")));
    }
}
