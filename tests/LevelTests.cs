/*
 * Tests level play through the EngineTest helpers. PlayLevel builds a level with three cans on
 * shelves. Throw clicks, advances one frame and fires the shelf trigger exits for the cans it
 * names. Engine.Run then advances time so that delayed menus, countdowns and destroys can happen.
 * Collisions are faked by sending OnCollisionEnter with a new tagged collider. Each test starts
 * from a reset engine and captured console, so the output checks only see its own log.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Vehicles.Ball;
using Xunit;

public class LevelTests : EngineTest
{
    /// <summary>
    /// Makes throws-1 throws that knock nothing, then a last throw that drops cans 0, 1 and 2, so
    /// the level is won on throw number throws.
    /// </summary>
    private void Win(int throws)
    {
        for (int i = 1; i < throws; i++)
        {
            Throw();
        }
        Throw(0, 1, 2);
    }

    /// <summary>
    /// Tagged builds a fresh GameObject named and tagged tag, with a Collider. The Collision
    /// carries that collider and an impulse along forward, whose size the sound test uses to pick
    /// volumes.
    /// </summary>
    private static void Hit(Component target, string tag, float impulse) =>
        target.SendMessage("OnCollisionEnter", new Collision(Tagged(tag, tag).GetComponent<Collider>(), Vector3.forward * impulse));

    [Fact]
    public void LevelLoadsItsScenesAndSetsUpTheCameraOnce()
    {
        // Opening level1_1 still leaves room1 active, because PlayLevel loads room1 and gamePlay
        // on top of it. The LevelManager values 2, 4 and true must reach the ShootBall on the main
        // camera.
        PlayLevel(balls: 2, extraBalls: 4, wind: true);
        Assert.Equal("room1", SceneManager.GetActiveScene().name);
        ShootBall shooter = Camera.main.GetComponent<ShootBall>();
        Assert.Equal((2, 4, true), (shooter.balls.Count, shooter.extraBallsCount, shooter.enableWind));
    }

    [Fact]
    public void ClickThrowsTheNextBallAndWindPushesItUntilTheWin()
    {
        // The PlatformManager is made before the level, so the Fibrum rig's eye camera is the one
        // that throws. Moving the rig to z=1 shows up as the ball's z of 1.
        Go("Platform").AddComponent<PlatformManager>().CurrentPlatform = PlatformManager.PlatformEnum.Fibrum;
        PlayLevel(balls: 2, wind: true, activeCameras: true);
        cameras.FibrumCamera.transform.position = Vector3.forward;
        Throw();
        Rigidbody ball = ShootBall.Instance.balls[0].GetComponent<Rigidbody>();
        // After one of two balls: the ball is active, index has moved to 1, and its forward speed
        // is 10. The wind (force 1,0,0) gives it positive x speed, and balls are not yet empty.
        Assert.Equal((true, 1, 1f, 10f, true, false), (ball.gameObject.activeSelf, ShootBall.Instance.index, ball.transform.position.z, ball.velocity.z, ball.velocity.x > 0, Main.Instance.isBallsEmpty));
        Throw(0, 1, 2);
        Assert.True(Main.Instance.isBallsEmpty);
        // Wind still acts during the first 0.6 s after the win. After that, the x speed stays at
        // the drift value while the win menu appears.
        Engine.Run(0.6f);
        float drift = ball.velocity.x;
        Engine.Run(3);
        Assert.Equal((drift, true), (ball.velocity.x, menus.winMenu.activeSelf));
    }

    /// <summary>
    /// Rows: 4 balls won on throw 1 save 2 stars, 3 balls on throw 2 save 1, 3 balls on throw 3
    /// save 0. The GA line reports balls-throws+1, which is 4, 2 and 1 here.
    /// </summary>
    [Theory]
    [InlineData(4, 1, 2, true)]
    [InlineData(3, 2, 1, false)]
    [InlineData(3, 3, 0, false)]
    public void LastCanOffTheShelvesShowsWinMenuWithStarsForBallsLeft(int balls, int throws, int saved, bool activeCameras)
    {
        PlayLevel(balls: balls, activeCameras: activeCameras);
        Win(throws);
        // The win menu is still hidden 0.4 s after the last can falls, and it shows within the
        // next 3 s.
        Engine.Run(0.4f);
        Assert.False(menus.winMenu.activeSelf);
        Engine.Run(3);
        Assert.Equal((true, false), (menus.winMenu.activeSelf, menus.loseMenu.activeSelf));
        Assert.Equal((saved > 0, saved == 2, saved < 2), (menus.yellow_star2.activeSelf, menus.yellow_star3.activeSelf, menus.white_star3.activeSelf));
        // Level1_1 has build index 4, the first level of pack 1, so that index is where its stars
        // are kept.
        Assert.Equal(saved, SaveManager.LoadLevelStars(4));
        // The LevelComplete analytics line is written only when at least one star is earned.
        Assert.Equal(saved > 0, output.ToString().Contains("Analytics LevelComplete"));
        Assert.Contains("GA event: Level complete/Stars/Level 1_1/" + (balls - throws + 1), output.ToString());
    }

    [Fact]
    public void WorseReplayKeepsTheSavedStars()
    {
        // Each loop plays a fresh level1_1 with 3 balls. The first win, on throw 1, stores 2
        // stars, and the later 1-star and 0-star wins must not lower it. The stars are already
        // stored 0.6 s after the win, before the menu shows.
        foreach (int throws in new[] { 1, 2, 3 })
        {
            PlayLevel();
            Win(throws);
            Engine.Run(0.6f);
            Assert.Equal(2, SaveManager.LoadLevelStars(4));
        }
    }

    [Fact]
    public void LoseMenuComesThreeSecondsAfterTheLastMoveWithoutBalls()
    {
        PlayLevel(balls: 1);
        // With one ball, this throw empties the level. A can falling on the next Throw(1) restarts
        // the 3 s lose countdown, so the menu shows 3 s after that fall, between 2.9 and 3.1 s.
        Throw();
        Engine.Run(2.9f);
        Assert.False(menus.loseMenu.activeSelf);
        Throw(1);
        Engine.Run(2.9f);
        Assert.False(menus.loseMenu.activeSelf);
        Engine.Run(0.2f);
        Assert.True(menus.loseMenu.activeSelf);
        // Quitting logs the failed attempt count, here 1 for this unfinished play.
        Engine.Quit();
        Assert.Contains("Exit: notPassedLevelAttempt=1,", output.ToString());
    }

    [Fact]
    public void ExtraBallCanHitByTheLastBallAddsBallsOnceAndStopsTheLoseCountdown()
    {
        PlayLevel(balls: 1, extraBalls: 2);
        ExtraBallCan extra = Go("Can").AddComponent<ExtraBallCan>();
        extra.text = Go("Text", extra.gameObject);
        extra.particle = Go("Particle", extra.gameObject);
        // One frame lets the extra ball can hide its text and particle at start.
        Engine.Frame();
        Assert.False(extra.text.activeSelf || extra.particle.activeSelf);
        Throw();
        // A hit by a can adds nothing: there is still one ball, and the level counts as out of
        // balls.
        Hit(extra, "Can", 6);
        Assert.Equal((1, true), (ShootBall.Instance.balls.Count, Main.Instance.isBallsEmpty));
        // Two ball hits add the 2 extra balls only once, giving 1+2=3 and not 5. They also clear
        // the empty flag and show the text and particle.
        Hit(extra, "Ball", 6);
        Hit(extra, "Ball", 6);
        Assert.Equal((3, false), (ShootBall.Instance.balls.Count, Main.Instance.isBallsEmpty));
        Assert.True(extra.text.activeSelf && extra.particle.activeSelf);
        Engine.Run(3.1f);
        // Unity's == reports a destroyed object as null, so this checks that the can removed
        // itself within 3.1 s.
        Assert.True(extra == null);
        // The two added balls are thrown. The lose menu then follows the usual 3 s after the last
        // throw.
        Throw();
        Throw();
        Engine.Run(2.9f);
        Assert.False(menus.loseMenu.activeSelf);
        Engine.Run(0.2f);
        Assert.True(menus.loseMenu.activeSelf);
    }

    [Fact]
    public void BallOnTheStartButtonStartsItsTargetsUntilALoopStopsThem()
    {
        GameObject target = Go("Target");
        Rigidbody body = target.AddComponent<Rigidbody>();
        Animator animator = target.AddComponent<Animator>();
        AnimationController controller = target.AddComponent<AnimationController>();
        // With stoped set, the first frame turns the Animator off.
        controller.stoped = true;
        GameObject button = Go("Button");
        button.AddComponent<AudioSource>().clip = new AudioClip("", 1);
        Go("Base", button);
        GameObject cover = Go("Cover", button);
        button.AddComponent<Button_start>().animContr = new[] { controller };
        Engine.Frame();
        Assert.False(animator.enabled);
        // A Ball entering the button plays its sound, hides the cover, turns the target's Animator
        // on and frees its position, leaving only rotation frozen.
        Trigger(button, "OnTriggerEnter", Tagged("Ball", "Ball"));
        Assert.Equal((true, false, true, RigidbodyConstraints.FreezeRotation), (button.GetComponent<AudioSource>().isPlaying, cover.activeSelf, animator.enabled, body.constraints));
        // CheekLoop keeps the animation going while isLooping is true. Once it is false, CheekLoop
        // stops it and freezes the body fully.
        target.SendMessage("CheekLoop");
        Assert.True(animator.enabled);
        controller.isLooping = false;
        target.SendMessage("CheekLoop");
        Assert.Equal((false, RigidbodyConstraints.FreezeAll), (animator.enabled, body.constraints));
        // Asking again for state 5 one frame after playing it must not restart it, so
        // normalizedTime has moved past 0.
        animator.Play(5);
        Engine.Frame();
        animator.goToStateIfNotAlreadyThere(5);
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0);
    }

    [Fact]
    public void EachThrowFillsAFreeOrHitMachine()
    {
        PlayLevel(balls: 5);
        GameObject room = Go("Room");
        // Three machines sit at z 0, 1 and 2, each under its own holder in Room. Cans the manager
        // spawns also land in Room, so Last() gives the newest can's name and z plus Room's child
        // count.
        Machine[] machines = Enumerable.Range(0, 3).Select(i =>
        {
            GameObject holder = Go("Holder", room);
            holder.transform.position = Vector3.forward * i;
            GameObject go = Go("Machine", holder);
            go.AddComponent<Animator>();
            Machine machine = go.AddComponent<Machine>();
            machine.machine = Go("Body", go);
            machine.machine.AddComponent<Animator>();
            Go("Part", machine.machine).AddComponent<Rigidbody>().isKinematic = true;
            machine.redButton = Hidden("Red", go);
            machine.flame = Hidden("Flame", go);
            return machine;
        }).ToArray();
        MachineManeger manager = Go("Manager").AddComponent<MachineManeger>();
        manager.machineObjects = machines.ToArray();
        manager.regularCansPrefab = Engine.Prefab("Regular").AddComponent<Animator>().transform;
        manager.explosionCansPrefab = Engine.Prefab("Explosion").AddComponent<Animator>().transform;
        manager.fakeCan = Go("FakeCan");
        manager.fakeCan.transform.position = Vector3.forward;
        void Block(int i, string message = "OnTriggerEnter") => Trigger(machines[i].gameObject, message, cans[0]);
        string Last()
        {
            Transform last = room.transform.GetChild(room.transform.childCount - 1);
            return last.name + last.position.z + "/" + room.transform.childCount;
        }
        Engine.Frame();
        // On the first frame, one regular can is spawned at machine 2: 3 holders plus 1 can make 4
        // children.
        Assert.Equal("Regular2/4", Last());
        // A can inside the trigger blocks a machine. With machines 0 and 2 blocked, the next throw
        // fills machine 1.
        Block(0);
        Block(2);
        Throw();
        Assert.Equal("Regular1/5", Last());
        // Only the free machine 1 reacts to the ball hit and shows its red button. Blocked machine
        // 0 ignores it.
        Hit(machines[0], "Ball", 0);
        Hit(machines[1], "Ball", 0);
        Assert.Equal(new[] { false, true, false }, machines.Select(m => m.redButton.activeSelf));
        // The hit machine 1 gets explosion cans on the next throw.
        Throw();
        Assert.Equal("Explosion1/6", Last());
        // With all three machines blocked, a throw spawns nothing: the last can and the count of 6
        // are unchanged.
        Block(1);
        Throw();
        Assert.Equal("Explosion1/6", Last());
        for (int i = 0; i < 3; i++)
        {
            Block(i, "OnTriggerExit");
        }
        Throw();
        Assert.StartsWith("Regular", Last());
        // A self-destroyed machine shows its flame and lets its parts fall within a second. The
        // fake can moves to the origin only once the third machine is destroyed.
        machines[0].SelfDestroy();
        machines[1].SelfDestroy();
        Engine.Run(1);
        Assert.True(machines[0].flame.activeSelf);
        Assert.False(machines[0].machine.GetComponentsInChildren<Rigidbody>().Single().isKinematic);
        Assert.Equal(Vector3.forward, manager.fakeCan.transform.position);
        machines[2].SelfDestroy();
        Assert.Equal(Vector3.zero, manager.fakeCan.transform.position);
        Throw();
        // The last throw leaves Room with 7 children, one more than the 6 counted after the
        // explosion spawn.
        Assert.EndsWith("/7", Last());
    }

    [Fact]
    public void HitsSoundByImpulseWithoutRestartingAPlayingClip()
    {
        Can can = Go("Can").AddComponent<Can>();
        AudioSource canSound = can.gameObject.AddComponent<AudioSource>();
        can.floorHit = new AudioClip("", 1);
        can.otherHit = new AudioClip("", 1);
        Ball ball = Go("Ball").AddComponent<Ball>();
        AudioSource ballSound = ball.gameObject.AddComponent<AudioSource>();
        // The ball's AudioSource starts disabled, so a can hit before doWindow makes no sound.
        ballSound.enabled = false;
        ball.gameObject.AddComponent<Rigidbody>().velocity = Vector3.forward / 2;
        ball.canHit = new AudioClip("", 1);
        ball.canMiss = new AudioClip("", 1);
        Engine.Frame();
        Hit(ball, "Can", 1.5f);
        Assert.False(ballSound.isPlaying);
        ball.SendMessage("doWindow");
        // Volume follows impulse, up to 1: on the can, impulse 3 gives 0.5 and 6 gives 1. Floor
        // hits use floorHit, other hits use otherHit, and a clip already playing is not restarted
        // (time stays above 0).
        Hit(can, "Floor", 3);
        Assert.Equal((0.5f, can.floorHit, true), (canSound.volume, canSound.clip, canSound.isPlaying));
        Engine.Frame();
        Hit(can, "Wall", 6);
        Assert.Equal((1f, can.otherHit, true), (canSound.volume, canSound.clip, canSound.time > 0));
        Hit(can, "Floor", 6);
        Assert.True(canSound.time > 0);
        // Once the 1 s clip has ended, a hit by a ball makes no can sound.
        Engine.Run(1);
        Hit(can, "Ball", 6);
        Assert.False(canSound.isPlaying);
        Hit(ball, "Can", 1.5f);
        // The ball source is enabled by now. Impulse 1.5 gives 0.5, and the 4.5 wall hit raises it
        // to 0.75 without restarting canHit.
        Assert.Equal((0.5f, ball.canHit, true, true), (ballSound.volume, ballSound.clip, ballSound.isPlaying, ballSound.enabled));
        Engine.Frame();
        Hit(ball, "Wall", 4.5f);
        Assert.Equal((0.75f, ball.canHit, true), (ballSound.volume, ballSound.clip, ballSound.time > 0));
        Engine.Run(1);
        // A zero-impulse hit after the clip ends picks canMiss.
        Hit(ball, "Wall", 0);
        Assert.Equal(ball.canMiss, ballSound.clip);
    }

    [Fact]
    public void DemoCanJittersEvery31Frames()
    {
        Transform can = Go("Can").AddComponent<JahuaHuaCan>().transform;
        for (int frame = 1; frame <= 62; frame++)
        {
            Engine.Frame();
            // x is -0.001 for frames 31 to 61 and 0 otherwise, so it returns to 0 on frame 62.
            Assert.Equal(frame >= 31 && frame < 62 ? -0.001f : 0, can.position.x, 5);
        }
    }
}
