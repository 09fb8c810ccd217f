/*
 * Tests for sound and riding. They cover a clip player that hides itself once a clip has had time
 * to finish, a music trigger that checks the sound setting, and background music that moves
 * through its tracks. They also cover the platform scripts Conveyor, MoveAndDown, RotationFollow
 * and UpAndRightMove, which parent the runner while it rides and unparent it when it leaves. Each
 * test builds objects on the LevelTest level, steps the host, and checks positions, parents,
 * active flags and audio state. RidingPlatform holds the setup shared by the two UpAndRightMove
 * tests.
 */
using GameStart;
using UnityEngine;
using Xunit;

public class SoundAndRidingTests : LevelTest
{
    [Fact]
    public void J15_AClipPlaysAndItsObjectHidesAfterItsLengthUnlessANewClipCutsTheTimer()
    {
        var effects = scene.ChangeMusic;
        effects.ChangeMusicAudio(0);
        Assert.True(effects.gameObject.activeSelf && effects.myAudioSource.isPlaying);
        // Clip 0 has run 30 steps when clip 2 replaces it, so the hide timer must count from the
        // second call.
        Host.Step(30);
        effects.ChangeMusicAudio(2);
        Assert.Equal("effect2", effects.myAudioSource.clip.name);
        // 30 steps into clip 2 the object is still shown. At 55 steps it has hidden. Had the timer
        // kept counting from clip 0, 85 steps would have passed by then.
        Host.Step(30);
        Assert.True(effects.gameObject.activeSelf);
        Host.Step(25);
        Assert.False(effects.gameObject.activeSelf || effects.myAudioSource.isPlaying);
    }

    [Fact]
    public void J15_AMusicTriggerPlaysOnlyWithSoundOn()
    {
        // The trigger sits at x 120 with a 2 by 2 trigger box, and it plays effect number 2 on the
        // shared ChangeMusic player.
        var trigger = Obj("Music", 120, 0);
        Box(trigger, 2, 2, true);
        var once = trigger.AddComponent<MusicPlayOnece>();
        once.audioObj_ChangeTemp = scene.ChangeMusic;
        once.stageChangeMusicNum = 2;
        Go();
        var body = Runner(120, 5, 0);
        // With music off, the runner entering the trigger leaves the player hidden.
        UiControl.gameMusicIsTrue_UiGame = false;
        body.transform.position = new Vector3(120, 0, 0);
        Host.Step();
        Assert.False(scene.ChangeMusic.gameObject.activeSelf);

        // The runner is moved out and stepped once, so the next move back in counts as a fresh
        // entry, this time with music on.
        body.transform.position = new Vector3(120, 5, 0);
        Host.Step();
        UiControl.gameMusicIsTrue_UiGame = true;
        body.transform.position = new Vector3(120, 0, 0);
        Host.Step();
        Assert.True(scene.ChangeMusic.myAudioSource.isPlaying);
        Assert.Equal("effect2", scene.ChangeMusic.myAudioSource.clip.name);
    }

    [Fact]
    public void J15_WhenATrackEndsTheNextOnePlaysOnAnEnabledSource()
    {
        var source = scene.Music._AudioSource;
        // The first clip's index in backGroundMusic is the base for the modulo checks. They assume
        // the array holds 3 tracks.
        int first = System.Array.IndexOf(scene.Music.backGroundMusic, source.clip);
        Assert.True(source.isPlaying);
        // After 51 steps the track has ended and the next index, taken mod 3, is loaded and
        // playing.
        Host.Step(51);
        Assert.Equal(scene.Music.backGroundMusic[(first + 1) % 3], source.clip);
        Assert.True(source.isPlaying);

        // With UI4SetSound(false), the next track is still picked when the current one ends, but
        // it does not play. Turning sound back on starts it at once.
        Ui.UI4SetSound(false);
        Host.Step(50);
        Assert.Equal(scene.Music.backGroundMusic[(first + 2) % 3], source.clip);
        Assert.False(source.isPlaying);
        Ui.UI4SetSound(true);
        Assert.True(source.isPlaying);
    }

    [Fact]
    public void J16_AConveyorCarriesAndPushesTheRunnerUntilItsBoxGoesOff()
    {
        var belt = Obj("Conveyor", 120, 0);
        // A 10 wide belt moving at 0.05 per step.
        var box = Box(belt, 10, 1);
        belt.AddComponent<Conveyor>().conveyorSpeed = 0.05f;
        Go();
        var body = Runner(118, 1.2f);
        // The runner dropped at x 118 must land and become a child of the belt within 30 steps.
        Assert.True(Scene.StepUntil(() => body.transform.parent == belt.transform, 30));
        float x = body.transform.position.x;
        Host.Step(10);
        // 10 steps at 0.05 carry it 0.5 to the right, and its height holds at 1.
        Assert.Equal(x + 0.5f, body.transform.position.x, 2);
        Assert.Equal(1, body.transform.position.y, 2);

        // Once the belt's box is disabled, the runner is unparented within 2 steps and stops
        // drifting. Its x is unchanged over the next 10 steps.
        box.enabled = false;
        Host.Step(2);
        Assert.Null(body.transform.parent);
        x = body.transform.position.x;
        Host.Step(10);
        Assert.Equal(x, body.transform.position.x, 3);
    }

    [Fact]
    public void J16_TheRunnerLeavingAConveyorIsLetGo()
    {
        var belt = Obj("Conveyor", 120, 0);
        Box(belt, 2, 1);
        // A narrow 2 wide belt at 0.1 per step carries the runner off its right side. The runner
        // is let go only after it has passed x 121.
        belt.AddComponent<Conveyor>().conveyorSpeed = 0.1f;
        Go();
        var body = Runner(120, 1.2f);
        Assert.True(Scene.StepUntil(() => body.transform.parent == belt.transform, 30));
        Assert.True(Scene.StepUntil(() => body.transform.parent == null, 60));
        Assert.True(body.transform.position.x > 121);
    }

    [Fact]
    public void J16_AMoveAndDownPlatformWaitsForTheRunnerThenCarriesItBetweenItsEnds()
    {
        var platform = Obj("Platform", 120, 3);
        // The solid 4 by 1 box carries the runner. The 4 by 3 trigger box is added beside it.
        Box(platform, 4, 1);
        Box(platform, 4, 3, true);
        var mover = platform.AddComponent<MoveAndDown>();
        // With isNeedAwakeTrue false, the platform stays at height 3 until it is ridden, as the
        // next check shows after 10 steps.
        mover.isNeedAwakeTrue = false;
        mover.needChildBackFly = false;
        mover.Local_PointTop = 4;
        mover.Local_pointDown = 2;
        mover.speed_ForwadToBack = mover.speed_BackToForwad = 2;
        Go();
        Host.Step(10);
        Assert.Equal(3, platform.transform.localPosition.y, 3);

        var body = Runner(120, 4.2f);
        Assert.True(Scene.StepUntil(() => body.transform.parent == platform.transform, 30));
        // Once ridden, it goes below its low end of 2 while keeping the runner about one unit
        // above it. It then rises past its top of 4 and turns back below 3.9 within 20 steps.
        Assert.True(Scene.StepUntil(() => platform.transform.localPosition.y < 2, 60));
        Assert.Equal(platform.transform.position.y + 1, body.transform.position.y, 1);
        Assert.True(Scene.StepUntil(() => platform.transform.localPosition.y > 4, 120));
        Assert.True(Scene.StepUntil(() => platform.transform.localPosition.y < 3.9f, 20));

        // Moving the runner far away unparents it within 2 steps.
        body.transform.position = new Vector3(130, 10, 0);
        Host.Step(2);
        Assert.Null(body.transform.parent);
    }

    [Fact]
    public void J16_AFlyingMoverHidesAfterItsTurns()
    {
        var bird = Obj("Bird", 120, 5);
        var mover = bird.AddComponent<MoveAndDown>();
        // Travel is between x 119 and x 121 at speed 10, with one fly count. A turn flips
        // localScale.x to -1, and after its turns the bird deactivates itself.
        mover.IsChangeTORight = true;
        mover.needChildBackFly = true;
        mover.flyCountTemp = 1;
        mover.Local_PointTop = 121;
        mover.Local_pointDown = 119;
        mover.speed_ForwadToBack = mover.speed_BackToForwad = 10;
        Go();
        Assert.True(Scene.StepUntil(() => bird.transform.localScale.x == -1, 60));
        Assert.True(Scene.StepUntil(() => !bird.activeSelf, 200));
    }

    [Fact]
    public void J16_AFlierThatHidesItselfLetsItsRiderGoFirst()
    {
        var bird = Obj("Bird", 120, 3);
        Box(bird, 4, 1);
        var mover = bird.AddComponent<MoveAndDown>();
        mover.needChildBackFly = true;
        // With zero fly counts and a short range around its start of 3, the bird hides soon after
        // the runner lands.
        mover.flyCountTemp = 0;
        mover.Local_PointTop = 3.6f;
        mover.Local_pointDown = 2.95f;
        mover.speed_ForwadToBack = mover.speed_BackToForwad = 1;
        Go();
        var body = Runner(120, 4.2f);
        Assert.True(Scene.StepUntil(() => body.transform.parent == bird.transform, 30));
        Assert.True(Scene.StepUntil(() => !bird.activeSelf, 100));
        // The runner is still active in the hierarchy, so it was unparented before the bird
        // deactivated. A child of an inactive object would be inactive in the hierarchy.
        Assert.True(body.gameObject.activeInHierarchy);
        Assert.Null(body.transform.parent);
    }

    [Fact]
    public void J16_ARotationFollowPlatformCarriesWhatTouchesItAfterPlayResetsTheStage()
    {
        // The level is parented under Stage1 for this test.
        level.transform.SetParent(scene.Stage1.transform);
        var target = Obj("Target", 120, 0);
        var platform = Obj("Platform", 0, 0);
        Box(platform, 4, 1);
        platform.AddComponent<RotationFollow>().followTrans = target.transform;
        Go();
        Host.Step();
        // The platform starts at x 0 and is at the target's x 120 after a single step.
        Assert.Equal(120, platform.transform.position.x);
        Play();
        var body = Runner(120, 1.2f);
        Assert.True(Scene.StepUntil(() => body.transform.parent == platform.transform, 30));
        // Moving the target by 1 moves the rider with the platform, to x 121.
        target.transform.position = new Vector3(121, 0, 0);
        Host.Step(2);
        Assert.Equal(121, body.transform.position.x, 2);
        body.transform.position = new Vector3(130, 10, 0);
        Host.Step(2);
        Assert.Null(body.transform.parent);
    }

    /// <summary>A platform at x 120 that starts moving right when the runner lands on it and carries it to end.</summary>
    UpAndRightMove RidingPlatform(float end)
    {
        var platform = Obj("Platform", 120, 0);
        Box(platform, 4, 1);
        var mover = platform.AddComponent<UpAndRightMove>();
        // The collider is enabled and riders are parented. Movement is to the right, at 0.1 per
        // step, with a 0.2 wait at the end.
        mover.needCollider = mover.needSetParent = true;
        mover.isUpToDownMove = false;
        mover.speed_Temp = 0.1f;
        mover.localPoint_Temp = end;
        mover.over_WaitTime = 0.2f;
        Go();
        return mover;
    }

    [Fact]
    public void J16_AnUpAndRightMoverCarriesTheRunnerToItsEndThenResetsAndLetsGo()
    {
        var mover = RidingPlatform(123);
        var platform = mover.gameObject;
        // Before anything lands on it, the platform stays at x 120.
        Host.Step(10);
        Assert.Equal(120, platform.transform.position.x);

        var body = Runner(120, 1.2f);
        Assert.True(Scene.StepUntil(() => body.transform.parent == platform.transform, 30));
        // Once ridden, it moves past its end of 123, and the rider's x tracks the platform's.
        Assert.True(Scene.StepUntil(() => platform.transform.position.x > 123, 60));
        Assert.Equal(platform.transform.position.x, body.transform.position.x, 1);
        float end = platform.transform.position.x;
        // It holds still for 5 steps at its end. Then the mover disables itself, puts the platform
        // back at x 120 and releases the rider.
        Host.Step(5);
        Assert.Equal(end, platform.transform.position.x, 3);
        Assert.True(Scene.StepUntil(() => !mover.enabled, 30));
        Assert.Equal(120, platform.transform.position.x);
        Assert.Null(body.transform.parent);
    }

    [Fact]
    public void J16_AnUpAndRightMoverKeepsItsSpeedWhenTheRunnerLandsOnItAgain()
    {
        var platform = RidingPlatform(130).gameObject;
        var body = Runner(120, 1.2f);
        Assert.True(Scene.StepUntil(() => body.transform.parent == platform.transform, 30));
        // Lifting the runner 0.3 lets it land a second time on the moving platform.
        body.transform.position += new Vector3(0, 0.3f, 0);
        Host.Step();
        Assert.True(Scene.StepUntil(() => body.transform.parent == platform.transform, 30));
        Host.Step();
        float x = platform.transform.position.x;
        Host.Step(5);
        // After the second landing the speed is still 0.1 per step, so 5 steps add 0.5.
        Assert.Equal(x + 0.5f, platform.transform.position.x, 2);
    }
}
