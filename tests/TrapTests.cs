/*
 * Tests for traps: UpAndRightTrigger, RotateFire, UpAndRightMove flags, RotateAndMove,
 * fireParticly, WaterAni, WatermelonRotateMove and WatermelonRock. Most tests build a trap, step
 * the host, and check positions, rotations, enabled flags and collider state. Several set
 * HeroMove.Die to check that the trap hides and returns to its starting place. The Mover and Melon
 * helpers share setup, and Tilt reads a z rotation for the rock test.
 */
using System;
using GameStart;
using UnityEngine;
using Xunit;

public class TrapTests : LevelTest
{
    /// <summary>
    /// Adds an UpAndRightMove with a speed and end point and a 0.2 wait at the end. Tests pass an
    /// end of -100, far beyond what their steps reach, when they only care that the object moves.
    /// </summary>
    static UpAndRightMove Mover(GameObject go, float speed, float end)
    {
        var mover = go.AddComponent<UpAndRightMove>();
        mover.speed_Temp = speed;
        mover.localPoint_Temp = end;
        mover.over_WaitTime = 0.2f;
        return mover;
    }

    [Fact]
    public void J19_ATrapTriggerShowsAndStartsItsMoverAndPutsItBackWhenTheHeroDies()
    {
        var spike = Obj("Spike", 125, 5);
        // The spike starts at height 5. The trigger replaces its mover's end with 2 from
        // newPointArray.
        var mover = Mover(spike, 0.1f, -100);
        var trigger = Obj("Trap", 120, 0);
        Box(trigger, 2, 2, true);
        var trap = trigger.AddComponent<UpAndRightTrigger>();
        trap.upAndRightMove = new[] { mover };
        trap.newPointArray = new[] { 2f };
        trap.activeTrueMoveObj = trap.boolSetOrigenPoint = true;
        Go();
        // Until the runner arrives, the spike is hidden and its mover disabled.
        Assert.False(spike.activeSelf || mover.enabled);

        Runner(120, 0, 0);
        Host.Step(5);
        Assert.True(spike.activeSelf && mover.enabled);
        Assert.Equal(2, mover.localPoint_Temp);
        Assert.True(spike.transform.localPosition.y < 5);
        // Moving down at 0.1 per step, it reaches below 2 and then stays above 1.8. It stops near
        // its new end instead of running on toward -100.
        Assert.True(Scene.StepUntil(() => spike.transform.localPosition.y < 2, 60));
        Host.Step(3);
        Assert.True(spike.transform.localPosition.y > 1.8f);

        // Because boolSetOrigenPoint is set, the hero's death hides the spike and puts it back at
        // (125, 5, 0).
        HeroMove.Die = true;
        Host.Step();
        Assert.False(spike.activeSelf);
        Assert.Equal(new Vector3(125, 5, 0), spike.transform.localPosition);
    }

    [Fact]
    public void J19_ARotatingFireSweepsToEachEndAndStartsThatEndsMover()
    {
        var left = Mover(Obj("Left", 130, 0), 0.1f, -100);
        var right = Mover(Obj("Right", 140, 0), 0.1f, -100);
        var fire = Obj("Fire", 135, 5).AddComponent<RotateFire>();
        fire.moveLeft = left;
        fire.moveRight = right;
        Go();
        Assert.False(left.enabled || right.enabled);
        // The fire sweeps to 180 degrees and starts the right mover there. It holds for 45 steps,
        // then sweeps back to identity and starts the left mover.
        Assert.True(Scene.StepUntil(() => right.enabled, 40));
        Assert.True(Quaternion.Angle(fire.transform.localRotation, Quaternion.Euler(0, 0, 180)) < 1);
        Assert.False(left.enabled);
        Host.Step(45);
        Assert.True(Quaternion.Angle(fire.transform.localRotation, Quaternion.Euler(0, 0, 180)) < 1);
        Assert.True(Scene.StepUntil(() => left.enabled, 40));
        Assert.Equal(Quaternion.identity, fire.transform.localRotation);

        // 55 steps into the next sweep, the angle is between 20 and 160. Disabling and re-enabling
        // the fire continues the sweep, so the angle keeps growing.
        Host.Step(55);
        float before = Quaternion.Angle(Quaternion.identity, fire.transform.localRotation);
        Assert.InRange(before, 20, 160);
        fire.enabled = false;
        fire.enabled = true;
        Host.Step();
        Assert.True(Quaternion.Angle(Quaternion.identity, fire.transform.localRotation) > before);
    }

    [Fact]
    public void J19_AMoverThatStopsItsChildMoversStillMovesItself()
    {
        var spikes = Obj("Spikes", 120, 5);
        var mover = Mover(spikes, 0.1f, -100);
        // needChildFalse disables the child mover even though the child asks to start enabled. The
        // parent still moves 0.1 per step, from 5 to 4.5 after 5 steps.
        mover.needStartEnableTrue = mover.needChildFalse = true;
        var child = Mover(Obj("Spike", spikes.transform, 0, 0), 0.1f, -100);
        child.needStartEnableTrue = true;
        Go();
        Host.Step(5);
        Assert.False(child.enabled);
        Assert.True(mover.enabled);
        Assert.True(spikes.transform.localPosition.y < 4.7f);
    }

    [Fact]
    public void J19_ARepeatingMoverWaitsAtItsEndOnceThenMovesAgainWithItsCollider()
    {
        var spike = Obj("Spike", 120, 5);
        var box = Box(spike, 1, 1);
        var mover = Mover(spike, 0.1f, 4);
        // The mover goes from 5 down to 4 with its box disabled at the end. It comes back to 5
        // with the box enabled, then moves down again, below 4.7 after 5 steps.
        mover.needStartEnableTrue = mover.needRepetitionFire = mover.needObjEnableFalse = true;
        Go();
        Assert.True(Scene.StepUntil(() => !box.enabled, 30));
        Assert.True(Scene.StepUntil(() => spike.transform.localPosition.y == 5, 30));
        Assert.True(box.enabled);
        Host.Step(5);
        Assert.True(spike.transform.localPosition.y < 4.7f);
    }

    [Fact]
    public void J19_ARollingLogSettlesOnItsSideThenStopsCollidingAndResetsWhenShownAgain()
    {
        var log = Obj("Log", 120, 0);
        var box = Box(log, 1, 1);
        // The log rolls toward x 125 and settles there at (125, -0.18, -0.1), turned 90 degrees,
        // with its box disabled.
        log.AddComponent<RotateAndMove>().position_X = 125;
        Go();
        Host.Step(5);
        Assert.True(log.transform.localPosition.x > 120);
        Assert.True(Scene.StepUntil(() => !box.enabled, 400));
        Assert.Equal(new Vector3(125, -0.18f, -0.1f), log.transform.localPosition);
        Assert.Equal(Quaternion.Euler(0, 0, 90), log.transform.localRotation);

        // It is shown again before the death so the reset runs: the log hides and gets back its
        // start position and its box.
        log.SetActive(false);
        log.SetActive(true);
        Host.Step(5);
        HeroMove.Die = true;
        Host.Step();
        Assert.False(log.activeSelf);
        Assert.Equal(new Vector3(120, 0, 0), log.transform.localPosition);
        Assert.True(box.enabled);
    }

    [Fact]
    public void J19_AWaterGunStreamKillsTheRunnerItHitsAndItsSplashFollowsTheToggling()
    {
        var body = Runner(125, 0, 0);
        var gun = Obj("Gun", 120, 0);
        // The gun is turned -90 degrees at x 120, with the runner at x 125 in the stream's path.
        // By the end of setup, the runner's collider is a trigger and HeroMove.Die is set.
        gun.transform.localRotation = Quaternion.Euler(0, 0, -90);
        var stream = gun.AddComponent<ParticleSystem>();
        var emission = stream.emission;
        emission.rateOverTime = 40;
        var splash = Obj("Splash", 0, 0);
        gun.AddComponent<fireParticly>().waterAni_Pao = splash;
        Go();
        Assert.True(stream.isPlaying);
        Assert.True(body.GetComponent<BoxCollider2D>().isTrigger);
        Assert.True(HeroMove.Die);

        Assert.True(Scene.StepUntil(() => splash.activeSelf, 30));
        // The splash appears at x 124.5, half a unit short of the runner.
        Assert.Equal(124.5f, splash.transform.position.x, 2);
        // Emission toggles between 40 and 0. The splash stays shown while the rate is 0, then
        // hides before the rate returns to 40.
        Assert.True(Scene.StepUntil(() => stream.emission.rateOverTime == 0, 120));
        Assert.True(splash.activeSelf);
        Assert.True(Scene.StepUntil(() => !splash.activeSelf, 30));
        Assert.True(Scene.StepUntil(() => stream.emission.rateOverTime == 40, 120));
    }

    [Fact]
    public void J19_WaterPlaysItsSecondAnimationOnEntryMovesTheDeathLineAndFlipsOnLeaving()
    {
        var water = Obj("Water", 120, 10);
        // A 4 by 2 trigger box with two sprite sets. The first set plays until the hero enters.
        Box(water, 4, 2, true);
        var sprite = water.AddComponent<SpriteRenderer>();
        var ani = water.AddComponent<WaterAni>();
        ani.spriteAniArray = new[] { new Sprite(), new Sprite() };
        ani.SecondSpriteAniArray = new[] { new Sprite(), new Sprite() };
        ani.IsNeedSetDestroy = ani.IsNeedPlayerDir = true;
        Go();
        Host.Step(5);
        Assert.Contains(sprite.sprite, ani.spriteAniArray);

        scene.Hero.transform.position = new Vector3(121, 10, 0);
        Host.Step();
        // When the hero enters, HeroMove.ReWrod_PointY becomes 4 and the second sprite set plays.
        // flipX starts false and turns true within 30 steps.
        Assert.Equal(4, HeroMove.ReWrod_PointY);
        Host.Step(5);
        Assert.Contains(sprite.sprite, ani.SecondSpriteAniArray);
        Assert.False(sprite.flipX);
        Assert.True(Scene.StepUntil(() => sprite.flipX, 30));
    }

    /// <summary>A melon at x 120 with its seat and ride trigger, moving to end; the hero is put in the trigger.</summary>
    GameObject Melon(bool right, float end)
    {
        var melon = Obj("Melon", 120, 0);
        // A solid 3 by 1 seat sits one unit below the melon. The 2 by 2 ride trigger holds
        // WatermelonRotateMove, at 0.1 per step.
        Box(Obj("Seat", melon.transform, 0, -1), 3, 1);
        var ride = Obj("Ride", melon.transform, 0, 0);
        Box(ride, 2, 2, true);
        var move = ride.AddComponent<WatermelonRotateMove>();
        move.dir_IsRight = right;
        move.moveOverPoint = end;
        move.speedWatermelon = 0.1f;
        Go();
        // Putting the hero in the ride trigger stops its run within 5 steps.
        scene.Hero.transform.position = new Vector3(120, 0, 0);
        Host.Step(5);
        Assert.True(HeroMove.isStopRun);
        return melon;
    }

    [Fact]
    public void J19_AMelonCarriesTheHeroToItsEndThenTheHeroJumpsAndRuns()
    {
        var melon = Melon(true, 125);
        // The hero rides as a child of Ride until the melon passes 125. Then the run resumes, the
        // hero jumps with y velocity above 15 and x velocity 7, is unparented, and the melon
        // returns to x 120.
        Assert.Equal(melon.transform.Find("Ride"), scene.Hero.transform.parent);
        Assert.True(melon.transform.localPosition.x > 120);

        Assert.True(Scene.StepUntil(() => !HeroMove.isStopRun, 100));
        Assert.True(melon.transform.localPosition.x > 125);
        Host.Step(2);
        Assert.True(scene.HeroBody.velocity.y > 15);
        Assert.Equal(7, scene.HeroBody.velocity.x);
        Assert.True(Scene.StepUntil(() => scene.Hero.transform.parent == null, 30));
        Assert.True(Scene.StepUntil(() => melon.transform.localPosition.x == 120, 60));
    }

    [Fact]
    public void J19_AMelonMovingLeftStopsAtItsEndAndTheHeroRunsOn()
    {
        // Moving left, the melon passes its end of 117 before the hero runs on.
        var melon = Melon(false, 117);
        Assert.True(melon.transform.localPosition.x < 120);
        Assert.True(Scene.StepUntil(() => !HeroMove.isStopRun, 100));
        Assert.True(melon.transform.localPosition.x < 117);
    }

    /// <summary>
    /// Gives the z angle in degrees for a rotation about z only, as 2·atan2(z, w). For example,
    /// Euler(0, 0, 90) has z = w ≈ 0.7071, so atan2 gives 45 and the result is 90.
    /// </summary>
    static float Tilt(Transform t) => 2 * MathF.Atan2(t.rotation.z, t.rotation.w) * 180 / MathF.PI;

    [Fact]
    public void J19_ARockSwingsToBothSidesAndItsScaleBreathes()
    {
        var rock = Obj("Rock", 120, 0).AddComponent<WatermelonRock>();
        rock.isNeedRock = true;
        Go();
        // min and max start at 0, so each side must pass 5 degrees. low starts at 2 and high at 0
        // so the first sample replaces both.
        float min = 0, max = 0, low = 2, high = 0;
        for (int i = 0; i < 300; i++)
        {
            Host.Step();
            min = Math.Min(min, Tilt(rock.transform));
            max = Math.Max(max, Tilt(rock.transform));
            // Scale is sampled only after step 50, so the starting scale does not count.
            if (i > 50)
            {
                low = Math.Min(low, rock.transform.localScale.x);
                high = Math.Max(high, rock.transform.localScale.x);
            }
        }
        Assert.True(min < -5 && max > 5);
        // The breathing scale must dip into 0.85–0.95 and rise into 0.97–1.05.
        Assert.True(low > 0.85f && low < 0.95f && high > 0.97f && high < 1.05f);
    }
}
