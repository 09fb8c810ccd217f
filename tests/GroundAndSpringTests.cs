/*
 * Checks the level pieces the runner meets: springs, a portal, a key, books, fading and breaking
 * roads, a colour trigger and a rocket block. Each test builds its objects with LevelTest's Obj
 * and Box helpers and attaches one game script, filling its fields right after AddComponent. It
 * then calls Go, places the hero or a runner body, and steps frames until a position, velocity,
 * colour, collider or particle count changes.
 */
using UnityEngine;
using GameStart;
using Xunit;

public class GroundAndSpringTests : LevelTest
{
    /// <summary>
    /// Counts live particles, reading at most 100.
    /// </summary>
    static int Particles(ParticleSystem system) => system.GetParticles(new ParticleSystem.Particle[100]);

    static ParticleSystem Emitter(GameObject parent)
    {
        var system = Obj("Particles", parent.transform, 0, 0).AddComponent<ParticleSystem>();
        // playOnAwake is off so only particles the script emits get counted.
        system.playOnAwake = false;
        return system;
    }

    JumpRode Spring(float x, bool rocket)
    {
        var spring = Obj("Spring", x, 0);
        // A trigger box two wide and one high, with the rocket flag choosing the stronger throw.
        Box(spring, 2, 1, true);
        var jump = spring.AddComponent<JumpRode>();
        jump.isNeedRocketJump = rocket;
        jump.audioObj_Jump = scene.ChangeMusic;
        return jump;
    }

    [Fact]
    public void J17_SpringsThrowTheHeroUpWithTheirSoundOnlyWithSoundOnAndSquash()
    {
        var spring = Spring(120, false);
        var rocket = Spring(140, true);
        Go();
        scene.Hero.transform.position = new Vector3(120, 2, 0);
        // A plain spring sets the hero's vertical speed to exactly 20 and plays effect3.
        Assert.True(Scene.StepUntil(() => scene.HeroBody.velocity.y == 20, 30));
        Assert.Equal("effect3", scene.ChangeMusic.myAudioSource.clip.name);
        Assert.True(scene.ChangeMusic.myAudioSource.isPlaying);
        // The spring squashes wide and flat, then returns to scale one.
        Assert.True(Scene.StepUntil(() => spring.transform.localScale.x > 1.5f, 30));
        Assert.True(spring.transform.localScale.y < 0.5f);
        Assert.True(Scene.StepUntil(() => spring.transform.localScale == Vector3.one, 60));

        scene.ChangeMusic.StopChangeMusicAudio();
        // With sound off, the rocket spring throws at 32 and leaves the music object inactive.
        UiControl.gameMusicIsTrue_UiGame = false;
        scene.Hero.transform.position = new Vector3(140, 2, 0);
        Assert.True(Scene.StepUntil(() => scene.HeroBody.velocity.y == 32, 30));
        Assert.False(scene.ChangeMusic.gameObject.activeSelf);
    }

    [Fact]
    public void J17_APortalPutsTheRunnerAtItsFirstChildAtRest()
    {
        var portal = Obj("Portal", 120, 0);
        Box(portal, 2, 2, true);
        // Exit is the portal's first child at local (5, 3), so the runner arrives at world x 125
        // and y 3.
        Obj("Exit", portal.transform, 5, 3);
        portal.AddComponent<portalTrigger>();
        Go();
        var body = Runner(120, 3);
        // z is set to 2 to check that the portal keeps it.
        body.transform.position = new Vector3(120, 3, 2);
        Assert.True(Scene.StepUntil(() => body.transform.position.x == 125, 60));
        Assert.Equal(3, body.transform.position.y, 1);
        Assert.Equal(2, body.transform.position.z);
        // Vertical speed above -0.5 shows the body arrives nearly at rest.
        Assert.True(body.velocity.y > -0.5f);
    }

    [Fact]
    public void J17_AKeyHopsFallsAndHidesTwoSecondsAfterLanding()
    {
        var key = Obj("Key", 2, 1);
        Box(key, 1, 1, true);
        key.AddComponent<KeyMove>();
        Go();
        // Five frames without contact leave the key where it was put.
        Host.Step(5);
        Assert.Equal(new Vector3(2, 1, 0), key.transform.localPosition);
        // The hero just under the key at y 0.4 sets off a hop above 1.4, then a fall to -4.2 or
        // lower that drifts left past -3.
        scene.Hero.transform.position = new Vector3(2, 0.4f, 0);
        Assert.True(Scene.StepUntil(() => key.transform.localPosition.y > 1.4f, 30));
        Assert.True(Scene.StepUntil(() => key.transform.localPosition.y <= -4.2f, 200));
        Assert.True(key.transform.localPosition.x < -3);
        // After landing, the key is still shown at 95 frames and hidden by 105.
        Host.Step(95);
        Assert.True(key.activeSelf);
        Host.Step(10);
        Assert.False(key.activeSelf);
    }

    [Fact]
    public void J18_ABookTipsUnderTheRunnerHoldsThenSnapsBack()
    {
        var book = Obj("Book", 120, 0);
        var box = Box(book, 2, 1);
        var page = Obj("Page", book.transform, 0, 0);
        var tip = book.AddComponent<BookDown>();
        // TargetFinalCount 90 matches the 90 degree tip checked below.
        tip.TargetFinalCount = 90;
        tip.bookChildObj = page;
        Go();
        Runner(120, 1.2f);
        // The book's box turns off as the tip starts, with effect0 playing.
        Assert.True(Scene.StepUntil(() => !box.enabled, 30));
        Assert.Equal("effect0", scene.ChangeMusic.myAudioSource.clip.name);
        Assert.True(Scene.StepUntil(() => Quaternion.Angle(book.transform.rotation, Quaternion.Euler(0, 0, 90)) < 0.5f, 200));
        Assert.True(page.transform.localPosition.y < -1);
        // Within 40 more frames the box is back on and book and page are back at rest.
        Assert.True(Scene.StepUntil(() => box.enabled, 40));
        Assert.Equal(Quaternion.identity, book.transform.rotation);
        Assert.Equal(Vector3.zero, page.transform.localPosition);
    }

    [Fact]
    public void J18_ABookSinksWhileSomethingIsInItAndRisesAfter()
    {
        var book = Obj("Book", 120, 2);
        Box(book, 2, 1, true);
        // bookDown_Point 0.4 is the height the book sinks to from 2 while the runner is on it.
        book.AddComponent<BookMoveDown>().bookDown_Point = 0.4f;
        Go();
        var body = Runner(120, 1.2f, 0);
        Assert.True(Scene.StepUntil(() => book.transform.localPosition.y < 0.42f, 60));
        // Ten more frames with the runner still on keep the book down.
        Host.Step(10);
        Assert.True(book.transform.localPosition.y < 0.42f);
        // Moving the runner away lets the book rise back near 2.
        body.transform.position = new Vector3(130, 2, 0);
        Assert.True(Scene.StepUntil(() => book.transform.localPosition.y > 1.95f, 60));
    }

    [Fact]
    public void J18_ARoadFadesWhileTheRunnerStaysAndComesBackAfter()
    {
        var road = Obj("Road", 120, 0);
        Box(road, 4, 1, true);
        var pieces = new[] { Obj("A", road.transform, -1, 0).AddComponent<SpriteRenderer>(), Obj("B", road.transform, 1, 0).AddComponent<SpriteRenderer>() };
        road.AddComponent<RodeDestroy>();
        Go();
        var body = Runner(120, 0.5f, 0);
        Host.Step(10);
        // Fading starts within 10 frames of the runner landing.
        Assert.True(pieces[1].color.a < 1);
        // A gravity-free box sits over the road while the runner stays; after 60 frames both
        // pieces have gone past zero alpha to below -0.45.
        var prop = Obj("Prop", null, 121, 0.5f);
        Box(prop, 0.5f, 0.5f);
        prop.AddComponent<Rigidbody2D>().gravityScale = 0;
        Host.Step(60);
        Assert.True(pieces[0].color.a < -0.45f && pieces[1].color.a < -0.45f);
        // Once the runner leaves, alpha climbs above 1 with both pieces alike.
        body.transform.position = new Vector3(130, 5, 0);
        Assert.True(Scene.StepUntil(() => pieces[1].color.a > 1, 100));
        Assert.Equal(pieces[1].color.a, pieces[0].color.a);
    }

    [Fact]
    public void J18_ADestroyingRoadTogglesItsColliderAndTriggerChildrenShowTheirChildren()
    {
        var road = Obj("Road", 120, 0);
        var piece = Obj("Piece", road.transform, 0, 0);
        piece.AddComponent<SpriteRenderer>();
        var solid = Box(piece, 4, 1);
        var gate = Obj("Gate", road.transform, 0, 3);
        // The trigger child shows its own child Shown on the first frame of contact.
        var trigger = Box(gate, 2, 2, true);
        gate.AddComponent<TriggerChildSetActiveTrue>();
        var shown = Obj("Shown", gate.transform, 0, 0);
        shown.SetActive(false);
        var destroy = road.AddComponent<destroyRodeAll>();
        destroy.color_Destroy = Color.red;
        Go();
        Runner(120, 3, 0);
        Host.Step();
        Assert.True(shown.activeSelf);

        // 101 frames in, the piece is still white with both colliders on. By 202 it is
        // color_Destroy red with both off, and by 303 only the trigger is back.
        Host.Step(100);
        Assert.Equal(Color.white, piece.GetComponent<SpriteRenderer>().color);
        Assert.True(solid.enabled && trigger.enabled);
        Host.Step(101);
        Assert.Equal(Color.red, piece.GetComponent<SpriteRenderer>().color);
        Assert.False(solid.enabled || trigger.enabled);
        Host.Step(101);
        Assert.True(trigger.enabled);
        Assert.False(solid.enabled);
    }

    [Fact]
    public void J18_AColorChangeTriggerTurnsTheLastPieceOffAndTheOthersOn()
    {
        var trigger = Obj("Trigger", 120, 0);
        Box(trigger, 2, 2, true);
        var change = trigger.AddComponent<ColorChange>();
        change.firstColor = Color.red;
        change.lastColor = Color.black;
        change.ObjectSpriteList = new System.Collections.Generic.List<SpriteRenderer>();
        change.ColliderBoxList = new System.Collections.Generic.List<BoxCollider2D>();
        // Three pieces at x 150, 155 and 160 with only the last collider on, so the trigger's
        // effect shows as a swap.
        for (int i = 0; i < 3; i++)
        {
            var piece = Obj("Piece" + i, 150 + i * 5, 0);
            change.ObjectSpriteList.Add(piece.AddComponent<SpriteRenderer>());
            change.ColliderBoxList.Add(Box(piece, 1, 1));
            change.ColliderBoxList[i].enabled = i == 2;
        }
        Go();
        Runner(120, 0, 0);
        Host.Step();
        // One frame of contact turns colliders 0 and 1 on and 2 off; piece 1 takes black and piece
        // 2 red.
        Assert.True(change.ColliderBoxList[0].enabled && change.ColliderBoxList[1].enabled && !change.ColliderBoxList[2].enabled);
        Assert.Equal((Color.black, Color.red), (change.ObjectSpriteList[1].color, change.ObjectSpriteList[2].color));
    }

    [Fact]
    public void J18_ARocketBlockFallsUnderTheRunnerResetsAndFiresEachTimeItIsBack()
    {
        var block = Obj("Block", 120, 3);
        // A solid box to stand on under a larger trigger box.
        Box(block, 2, 1);
        Box(block, 2, 2, true);
        var fly = block.AddComponent<ObjectLeftFly>();
        fly.fire_Rpg = Emitter(block);
        fly.BoomParticle = Emitter(block);
        fly.resetPointY = -2;
        fly.YSpeed = 0.1f;
        fly.wait_FireParticleTime = 0.2f;
        Go();
        // 15 frames with no runner already emit 2 fire particles.
        Host.Step(15);
        Assert.Equal(2, Particles(fly.fire_Rpg));

        // The runner lands on top and the block drops below 2.9 with 6 boom particles. It then
        // returns to exactly 3, and 12 frames later fire has reached 4, so it fires again on each
        // return.
        Runner(120, 4.3f);
        Assert.True(Scene.StepUntil(() => block.transform.localPosition.y < 2.9f, 30));
        Assert.Equal(6, Particles(fly.BoomParticle));
        Assert.True(Scene.StepUntil(() => block.transform.localPosition.y == 3, 100));
        Host.Step(12);
        Assert.Equal(4, Particles(fly.fire_Rpg));
    }

    [Fact]
    public void J18_ARocketBlockPausesItsMoverWhileItFallsAndRunsItOnceWhenBack()
    {
        var block = Obj("Block", 120, 3);
        Box(block, 2, 1);
        var fly = block.AddComponent<ObjectLeftFly>();
        fly.fire_Rpg = Emitter(block);
        fly.BoomParticle = Emitter(block);
        fly.resetPointY = -2;
        fly.YSpeed = 0.1f;
        var mover = block.AddComponent<MoveAndDown>();
        // The mover runs at speed 1 between 100 and 200.
        mover.IsChangeTORight = true;
        mover.Local_pointDown = 100;
        mover.Local_PointTop = 200;
        mover.speed_ForwadToBack = 1;
        Go();
        var body = Runner(120, 4.3f);
        Assert.True(Scene.StepUntil(() => block.transform.localPosition.y < 2.9f, 30));
        // The runner is frozen and moved far away so it cannot land on the block again.
        body.gravityScale = 0;
        body.velocity = Vector2.zero;
        body.transform.position = new Vector3(200, 50, 0);
        float x = block.transform.localPosition.x;
        // While the block falls, x holds still for 5 frames, so the mover is paused.
        Host.Step(5);
        Assert.Equal(x, block.transform.localPosition.x);

        Assert.True(Scene.StepUntil(() => block.transform.localPosition.y == 3, 100));
        x = block.transform.localPosition.x;
        Host.Step(10);
        // Back at 3, 10 frames move x left by 0.2, or 0.02 per frame.
        Assert.Equal(x - 0.2f, block.transform.localPosition.x, 3);
    }
}
