/*
 * Drives the whole game through the scene that SceneTest builds: each test presses title and panel
 * buttons through Press, taps or keys input, and runs frames with Host.Step or Scene.StepUntil
 * before asserting on UI objects, the hero, static counters and the save file read back through
 * Saved. The tests cover the first start and reload of the save, the title's Play, running and
 * jumping, falling and lives, the continue and game-over panels, and home and restart. Order
 * inside a test matters, because each step leaves the scene in the state the next assertion
 * expects.
 */
using System.IO;
using System.Linq;
using GameStart;
using UnityEngine;
using Xunit;

public class MainLoopTests : SceneTest
{
    [Fact]
    public void J1_FirstStartWritesDefaultsAndALaterStartReadsBack()
    {
        // Saved parses the file on every read, so holding it in a local reads once the defaults
        // that the constructor's Start wrote.
        var saved = Saved;
        Assert.True(saved.gameMusicIsTrue && saved.gameVibrateIsTrue);
        Assert.Equal((1, 0, 1), (saved.language_Nub_Status, saved.StarNum_Status, saved.level_Status));
        Assert.True(UiControl.gameMusicIsTrue_UiGame && Ui.gameVibrateIsTrue_UiGame);
        Assert.Equal(("设  置", "x0", "1"), (Ui.textUI4Title.text, UiControl.textUI0gameStar.text, Ui.UI0stageNowNum.text));

        // The stars and language 0 must reach the file, because Start resets the statics and
        // builds a new scene that only sees what was saved.
        Ui.AddStarNum(250);
        Ui.UI4SetLanguageUI(0);
        Start();
        Assert.Equal((250, "x250"), (UiControl.star_Num_UI, UiControl.textUI0gameStar.text));
        Assert.Equal((0, "SETTING"), (Ui.language_Nub_Status_UiGame, Ui.textUI4Title.text));

        // A file holding only a space is an unreadable save: the next start must rewrite it as
        // JSON and fall back to zero stars and language 1, the same values as a first start.
        File.WriteAllText(SaveFile, " ");
        Start();
        Assert.StartsWith("{", File.ReadAllText(SaveFile));
        Assert.Equal((0, 1), (UiControl.star_Num_UI, Ui.language_Nub_Status_UiGame));
    }

    [Fact]
    public void J1_SaveCollectStatusSavesAtOnceAndSendsTheUnlockEventOnce()
    {
        // The same picture and state are saved twice, so the unlock event must be logged once, not
        // once per call, while the state reaches both the file and the UI array.
        scene.Save.SaveCollectStatus(2, 3);
        scene.Save.SaveCollectStatus(2, 3);
        Assert.Equal(3, Saved.pictureNowState[2]);
        Assert.Equal(3, Ui.pictureNowState_InUI[2]);
        Assert.Equal(1, Count("Umeng event Collect3Unclock"));

        // A restart after saving picture 0 checks that the UI array is filled from the file on
        // load, not only by the call.
        scene.Save.SaveCollectStatus(0, 3);
        Start();
        Assert.Equal(3, Ui.pictureNowState_InUI[0]);
    }

    [Fact]
    public void J3_PlayHidesTheTitleAndStartsTheSavedStage()
    {
        // The stage number goes into the save object and is loaded, so Play below must show 7 in
        // all three stage labels while the control index is 1.
        scene.Save.game_Status.showStageNum_Status = 7;
        Ui.Load_LevelAndStage();
        // Moving the hero, hiding Stage1 and keeping the current clip give Play something to undo:
        // it must put the hero at (0, 0.4), show the stage and change the track.
        scene.Hero.transform.position = new Vector3(5, 3, 0);
        scene.Stage1.SetActive(false);
        var track = scene.Music._AudioSource.clip;

        Play();
        Assert.False(Ui.uI5_TitleObj.activeSelf);
        Assert.True(Ui.jump_ImputObj.activeSelf && scene.Stage1.activeSelf);
        Assert.Equal(1, StageControlManage.stageNumControl);
        Assert.Equal(new Vector3(0, 0.4f, 0), scene.Hero.transform.position);
        Assert.Equal(("7", "7", "7"), (Ui.UI0stageNowNum.text, Ui.UI5stageTitleNum.text, Ui.UI9Clear_StageText.text));
        Assert.NotEqual(track, scene.Music._AudioSource.clip);
        Assert.True(scene.Music._AudioSource.isPlaying);
        Assert.Single(scene.Background.childBackArray, back => back.activeSelf);
    }

    [Fact]
    public void J4_TapsRunAndJumpTwiceButNotThrice()
    {
        Play();
        // The first tap after Play starts the run; 20 frames later the hero is grounded at
        // horizontal speed 7 with the run clip, the camera sits past x 1 at height 2, and the
        // background has scrolled left.
        Tap();
        Host.Step(20);
        Assert.Equal(7, scene.HeroBody.velocity.x);
        Assert.False(scene.Teacher.activeSelf);
        Assert.True(scene.Hero.IsGround);
        Assert.Equal("run", scene.HeroSounds._AudioSource.clip.name);
        Assert.True(scene.Background.transform.localPosition.x < 0);
        Assert.True(scene.Camera.transform.position.x > 1);
        Assert.Equal(2, scene.Camera.transform.position.y);

        // A second tap jumps at vertical speed 20; a mouse press in the air is the second jump and
        // sets velocity y back to exactly 20, while a third tap five frames later must not, so
        // velocity is already below 20.
        Tap();
        Assert.Equal(20, scene.Hero.VerticalSpeed);
        Assert.Equal("jump", scene.HeroSounds._AudioSource.clip.name);
        Host.Step(5);
        Assert.False(scene.Hero.IsGround);
        Host.MouseDown(Scene.ScreenCenter);
        Host.Step();
        Assert.Equal(20, scene.HeroBody.velocity.y);
        Host.Step(5);
        Tap();
        Assert.True(scene.HeroBody.velocity.y < 20);

        // Up to 200 frames are allowed to land; the space key then jumps as a tap does, and one
        // frame after the next landing the clip is land.
        Assert.True(Scene.StepUntil(() => scene.Hero.IsGround, 200));
        Host.KeyDown(KeyCode.Space);
        Host.Step(2);
        Assert.Equal(20, scene.Hero.VerticalSpeed);
        Host.Step(5);
        Assert.True(Scene.StepUntil(() => scene.Hero.IsGround, 200));
        Host.Step();
        Assert.Equal("land", scene.HeroSounds._AudioSource.clip.name);
    }

    [Fact]
    public void J4_TheHeroStandsAndJumpsOnALedgeOnlyItsMiddleRayHits()
    {
        // The ledge is 0.4 wide, centred on the hero's x of 5, with its top at y 3.5; the hero
        // starts 0.4 above that top and must settle on it and still jump.
        var ledge = new GameObject("Ledge");
        ledge.layer = Scene.GroundLayer;
        ledge.transform.position = new Vector3(5, 3, 0);
        ledge.AddComponent<BoxCollider2D>().size = new Vector2(0.4f, 1);
        scene.Hero.transform.position = new Vector3(5, 3.9f, 0);
        Host.Step(5);
        Assert.True(scene.Hero.IsGround);
        Host.KeyDown(KeyCode.Space);
        Host.Step(2);
        Assert.Equal(20, scene.Hero.VerticalSpeed);
    }

    [Fact]
    public void J4_TheBackgroundWrapsAtItsResetPoint()
    {
        Play();
        Tap();
        // A reset point of -1 brings the wrap within 60 frames: the background must first pass x
        // -0.5 and then be put back at exactly 0.
        scene.Background.resetPoint = -1;
        Assert.True(Scene.StepUntil(() => scene.Background.transform.localPosition.x < -0.5f, 60));
        Assert.True(Scene.StepUntil(() => scene.Background.transform.localPosition.x == 0, 60));
    }

    [Fact]
    public void J5_AFallKillsRespawnsAndCostsALife()
    {
        Play();
        Tap();
        // With no tap after the first, the run carries the hero into the gap, and death is
        // expected between x 30 and 36, around the x 33 that Fall uses.
        Assert.True(Scene.StepUntil(() => HeroMove.Die, 600));
        Assert.InRange(scene.Hero.transform.position.x, 30, 36);
        Assert.True(Ui.uI1_dieEffect_Obj.activeSelf);
        Assert.False(Ui.jump_ImputObj.activeSelf);
        // One death leaves 2 lives and a count of 1 in slot 0 of the death totals.
        Assert.Equal((2, 1), (PlayerTrans.PlayerLifeInTrans, PlayerTrans.totalDieNum[0]));
        // Three frames in the hero is turning, and by the twelfth frame the die clip is set.
        Host.Step(3);
        Assert.NotEqual(Quaternion.identity, scene.Hero.transform.rotation);
        Host.Step(9);
        Assert.Equal("die", scene.HeroSounds._AudioSource.clip.name);

        // When the dying state ends the hero is back at TriggerPoint and upright again.
        Assert.True(Scene.StepUntil(() => !HeroMove.Die, 200));
        Assert.Equal(HeroMove.TriggerPoint, scene.Hero.transform.position);
        Assert.Equal(Quaternion.identity, scene.Hero.transform.rotation);
    }

    [Fact]
    public void J5_OutOfLivesRevivesOncePastStageTwoElseTheGameIsOver()
    {
        Play();
        // Lives set to 1 make the next fall use the last one: lives come back as 3 with the
        // resurgence count left at 0, while with stage_Count 5 the same fall also raises that
        // count to 1.
        PlayerTrans.PlayerLifeInTrans = 1;
        Fall();
        Host.Step();
        Assert.Equal(3, PlayerTrans.PlayerLifeInTrans);
        Assert.Equal(0, scene.Lives.resurgenceNum);

        Scene.StepUntil(() => !HeroMove.Die, 200);
        PlayerTrans.stage_Count = 5;
        PlayerTrans.PlayerLifeInTrans = 1;
        Fall();
        Host.Step();
        Assert.Equal((3, 1), (PlayerTrans.PlayerLifeInTrans, scene.Lives.resurgenceNum));
    }

    [Fact]
    public void J6_TheDiePanelOffersTheStarBuyOnlyWithAHundredStars()
    {
        Play();
        // Exactly 100 stars shows the star buy button on the game-over panel and keeps the no-star
        // view and continue panel hidden; 99 below shows the no-star view instead.
        UiControl.star_Num_UI = 100;
        Fall();
        Assert.True(Scene.StepUntil(() => Ui.ui7_GameOverUIObj.activeSelf, 100));
        Assert.True(Ui.gameObjUI8StarBuyLifeButton.activeSelf);
        Assert.False(Ui.gameObjUI8NoStarView.activeSelf);
        Assert.False(Ui.ui8_ContinueUIObj.activeSelf);

        Press(Ui.UI7GameOverUI_Restart);
        // The stars are lowered after Restart, so the second death sees one star fewer than the
        // price.
        UiControl.star_Num_UI = 99;
        Assert.True(Scene.StepUntil(() => !Ui.uI1_dieEffect_Obj.activeSelf, 100));
        Fall();
        Assert.True(Scene.StepUntil(() => Ui.ui7_GameOverUIObj.activeSelf, 100));
        Assert.False(Ui.gameObjUI8StarBuyLifeButton.activeSelf);
        Assert.True(Ui.gameObjUI8NoStarView.activeSelf);
    }

    /// <summary>
    /// Shared setup for the continue tests: with stageRepeatingData 5 and stage control 3, a death
    /// must open the continue panel rather than game over.
    /// </summary>
    void DieWithAContinue()
    {
        Play();
        scene.Stages.stageRepeatingData = 5;
        StageControlManage.stageNumControl = 3;
        Fall();
        Assert.True(Scene.StepUntil(() => Ui.ui8_ContinueUIObj.activeSelf, 100));
    }

    [Fact]
    public void J6_TheContinueCountsDownToNoThanksAndThenDeclines()
    {
        DieWithAContinue();
        // The countdown starts at 5, shows the No Thanks link once it reaches 3, and after 1 the
        // panel gives way to game over without any press.
        Assert.Equal("5", scene.CountdownText.text);
        Assert.False(scene.NoThanks.activeSelf);
        Assert.True(Scene.StepUntil(() => scene.CountdownText.text == "3", 200));
        Assert.True(scene.NoThanks.activeSelf);
        Assert.True(Scene.StepUntil(() => scene.CountdownText.text == "1", 200));
        Assert.True(Scene.StepUntil(() => Ui.ui7_GameOverUIObj.activeSelf, 100));
        Assert.False(Ui.ui8_ContinueUIObj.activeSelf);
    }

    [Fact]
    public void J6_AContinueByVideoPausesShowsTheAdAndResumes()
    {
        DieWithAContinue();
        // The rewarded video pauses with time scale 0; its close brings back 1, hides the continue
        // panel, shows the jump input and saves one video watched.
        Press(Ui.UI8Continue_Vidoe);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Scene.StepUntil(() => Time.timeScale == 1, 100));
        Assert.Contains("rewardVideoAd close", Host.Log);
        Assert.False(Ui.ui8_ContinueUIObj.activeSelf);
        Assert.True(Ui.jump_ImputObj.activeSelf);
        Assert.Equal(1, Saved.video_Time_Status);
        Assert.Contains("Umeng event ResurgenceComplete", Host.Log);
    }

    [Fact]
    public void J6_AContinueByStarsTakesAHundred()
    {
        DieWithAContinue();
        // 130 stars less the price of 100 leaves 30, shown as x30 and saved.
        UiControl.star_Num_UI = 130;
        Press(Ui.UI8Continue_StarBuyLife);
        Assert.Equal((30, "x30"), (UiControl.star_Num_UI, UiControl.textUI0gameStar.text));
        Assert.Equal(30, Saved.StarNum_Status);
        Assert.False(Ui.ui8_ContinueUIObj.activeSelf);
    }

    [Fact]
    public void J6_EveryEighthDeclineShowsAFullScreenAd()
    {
        // Each pass declines twice, the first opening game over, then closes the panel and runs 40
        // frames. Host.Log keeps every line, so the check is false for passes 1 to 7 and true on
        // the eighth, the first pass after which a full-screen ad was shown.
        for (int i = 1; i <= 8; i++)
        {
            Ui.UI8Continue_NothanksReal();
            Assert.True(Ui.ui7_GameOverUIObj.activeSelf);
            Ui.UI8Continue_NothanksReal();
            Ui.ui7_GameOverUIObj.SetActive(false);
            Host.Step(40);
            Assert.Equal(i == 8, Host.Log.Contains("fullScreenVideoAd show"));
        }
    }

    [Fact]
    public void J7_HomeReturnsToTheTitleAndRestartStartsANewRun()
    {
        // Restart from game over must leave game over and title both hidden with the jump input
        // back; a second death followed by Home then returns to the title.
        Play();
        Fall();
        Assert.True(Scene.StepUntil(() => Ui.ui7_GameOverUIObj.activeSelf, 200));
        Press(Ui.UI7GameOverUI_Restart);
        Assert.False(Ui.ui7_GameOverUIObj.activeSelf || Ui.uI5_TitleObj.activeSelf);
        Assert.True(Ui.jump_ImputObj.activeSelf);

        Fall();
        Assert.True(Scene.StepUntil(() => Ui.ui7_GameOverUIObj.activeSelf, 200));
        Press(Ui.UI7GameOverUI_HomeButton);
        Assert.False(Ui.ui7_GameOverUIObj.activeSelf);
        Assert.True(Ui.uI5_TitleObj.activeSelf);
    }
}
