/*
 * Checks small components one at a time on objects built under LevelTest's inactive level root:
 * each test adds the component, sets its fields, switches the level on with Go and then runs
 * frames or sends messages. They cover the alpha pulse, the bobbing arrow, the scale flip on an
 * animation event, the drifting background piece, per-renderer materials, the entry buttons that
 * load levels, and the ad dislike wrapper reaching its Java object.
 */
using System;
using System.Reflection;
using FenvaDex.Union;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SmallPiecesTests : LevelTest
{
    [Fact]
    public void J20_TwinklingPulsesTheTextsAlphaBetweenZeroAndOne()
    {
        var text = Obj("Best", 0, 0).AddComponent<Text>();
        text.gameObject.AddComponent<twinkling>();
        Go();
        // min starts at 1 and max at 0 so the first frame sets both; over 120 frames the alpha
        // must come within 0.03 of 0 and of 1.
        float min = 1, max = 0;
        for (int i = 0; i < 120; i++)
        {
            Host.Step();
            min = Math.Min(min, text.color.a);
            max = Math.Max(max, text.color.a);
        }
        Assert.InRange(min, -0.03f, 0.03f);
        Assert.InRange(max, 0.97f, 1.03f);
    }

    [Fact]
    public void J20_UIMoveDownBobsBetweenItsPoints()
    {
        var arrow = Obj("Arrow", 0, 140).AddComponent<UIMoveDown>();
        arrow.speed_MoveUI = 10;
        Go();
        // From y 140 at speed 10, 100 frames must reach about 20 below and above, within 1.1 of
        // 120 and 160.
        float min = 140, max = 140;
        for (int i = 0; i < 100; i++)
        {
            Host.Step();
            min = Math.Min(min, arrow.transform.localPosition.y);
            max = Math.Max(max, arrow.transform.localPosition.y);
        }
        Assert.InRange(min, 118.9f, 120);
        Assert.InRange(max, 160, 161.1f);
    }

    [Fact]
    public void J20_ChangeAniSocalFlipsOnItsAnimationEventAndResetsWhenEnabled()
    {
        var target = new GameObject("Victory", typeof(RectTransform));
        var flip = Obj("Animator", 0, 0);
        flip.AddComponent<ChangeAniSocal>().anivectorySocal = (RectTransform)target.transform;
        Go();
        // Each message flips the target's x scale; the third leaves it at -1, and re-enabling the
        // object resets it, so the next flip gives -1 again rather than 1.
        flip.SendMessage("Changesocal");
        Assert.Equal(-1, target.transform.localScale.x);
        flip.SendMessage("Changesocal");
        Assert.Equal(1, target.transform.localScale.x);
        flip.SendMessage("Changesocal");
        flip.SetActive(false);
        flip.SetActive(true);
        flip.SendMessage("Changesocal");
        Assert.Equal(-1, target.transform.localScale.x);
    }

    [Fact]
    public void J20_BackMoveRotateDriftsAndTurnsARightAngleAfterItsTime()
    {
        var star = Obj("Star", 0, 0);
        var drift = Obj("Back", 0, 0).AddComponent<BackMoveRotate>();
        // One star with zero row, vector and timer and a turn time of 1: Go already ran a frame,
        // so after 25 more it has risen 26 steps of 0.014 and not moved sideways.
        drift.Arry_BackSpaceObj = new[] { star };
        drift.RowNumTemp = new[] { 0 };
        drift.Arry_SpaceVector2 = new Vector2[1];
        drift.setTimeBool = new bool[1];
        drift.ArryNewTime = new float[1];
        drift.ArryTempTime = new[] { 1 };
        Go();
        Host.Step(25);
        Assert.Equal(26 * 0.014f, star.transform.position.y, 3);
        Assert.Equal(0, star.transform.position.x);
        // By frame 56 the second has passed: the row is 1, a new turn time between 8 and 15 is
        // drawn, and the star moves left 0.014 a frame, 0.14 over 10 frames.
        Host.Step(30);
        Assert.Equal(1, drift.RowNumTemp[0]);
        Assert.InRange(drift.ArryTempTime[0], 8, 15);
        float x = star.transform.position.x;
        Host.Step(10);
        Assert.Equal(x - 0.14f, star.transform.position.x, 2);
    }

    [Fact]
    public void J20_DefaultMGivesEachRendererItsOwnSpritesDefaultMaterial()
    {
        var a = Obj("A", 0, 0).AddComponent<SpriteRenderer>();
        var b = Obj("B", 0, 0).AddComponent<SpriteRenderer>();
        a.gameObject.AddComponent<Default_M>();
        b.gameObject.AddComponent<Default_M>();
        Go();
        // Both renderers get the Sprites/Default shader, but as two separate material instances.
        Assert.Equal("Sprites/Default", a.material.shader.name);
        Assert.Equal("Sprites/Default", b.material.shader.name);
        Assert.NotSame(a.material, b.material);
    }

    [Theory]
    [InlineData(150, "AnalyticsEntry")]
    [InlineData(350, "PushDemo")]
    [InlineData(550, "SocialDemo")]
    public void J22_EachEntryButtonLoadsItsLevel(float guiY, string levelName)
    {
        Obj("Entry", 0, 0).AddComponent<Entry>();
        Go();
        Host.MouseDown(new Vector2(400, Screen.height - guiY));
        Host.Step();
        Assert.Equal("LoadLevel " + levelName, Host.Log[^1]);
        Host.Step();
        Assert.Single(Host.Log, line => line.StartsWith("LoadLevel"));
    }

    /// <summary>
    /// Records what the dislike callback hands on, so the test can see each Java call reach the
    /// listener.
    /// </summary>
    sealed class Listener : IDislikeInteractionListener
    {
        public string answer;
        public void OnSelected(int position, string value) { answer = position + " " + value; }
        public void OnCancel() { answer = "cancel"; }
    }

    [Fact]
    public void J23_AdDislikeReachesTheJavaAdWithACallbackWrappingItsListener()
    {
        var javaAd = new AndroidJavaObject("com.fenvadex.android.FeedAd");
        // The constructor taking the Java object is not public, so it is reached by reflection.
        var constructor = typeof(AdDislike).GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, new[] { typeof(AndroidJavaObject) });
        var dislike = (AdDislike)constructor.Invoke(new object[] { javaAd });
        dislike.ShowDislikeDialog();
        Assert.Equal("com.fenvadex.android.FeedAd.showDislikeDialog()", Host.Log[^1]);

        var listener = new Listener();
        dislike.SetDislikeInteractionCallback(listener);
        Assert.Equal("com.fenvadex.android.FeedAd.setDislikeInteractionCallback(com.fenvadex.android.DislikeInteractionCallback)", Host.Log[^1]);
        // The first proxy on the Java object is the wrapped callback; its onSelected must reach
        // the listener as position 2 and the value, and onCancel as cancel.
        javaAd.proxies[0].Invoke("onSelected", new object[] { 2, "boring" });
        Assert.Equal("2 boring", listener.answer);
        javaAd.proxies[0].Invoke("onCancel", new object[0]);
        Assert.Equal("cancel", listener.answer);
    }
}
