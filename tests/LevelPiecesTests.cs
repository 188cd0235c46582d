/*
 * Tests for the level pieces that open a scene, step it in quarter-second frames and deliver
 * contacts and animation events by SendMessage, as the engine's part would. They then check
 * positions, activity and removal. A destroyed object compares equal to null, and Destroy only
 * takes effect at the end of a frame, so each removal is checked after a Run.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The level pieces as the example's level scene (build index 1) joins them. Frames are a quarter
/// of a second; the first runs as the scene opens.
/// </summary>
public class LevelPiecesTests
{
    [Fact]
    public void BulletsMoveAlongXAndAreRemovedPastFiveHundredOrOnAPlatformOnly()
    {
        Play.Open(1);
        // The opening frame plus four more make 1.25 s of game time, the frame in which the
        // shooter's first bullet appears.
        Play.Run(4);
        var bullet = GameObject.Find("Bullet(Clone)");
        Play.Run(2);
        // directionValue -1 × speed 10 × 0.25 s a frame, from the shooter at x 20.
        Assert.Equal(15f, bullet.transform.position.x);
        // A contact with the player alone leaves the bullet in place.
        bullet.SendMessage("OnTriggerEnter2D", Play.Find<Collider2D>("Player"));
        // One frame moves it 2.5 to exactly -500, which is not yet past; the next frame brings it
        // to -502.5.
        bullet.transform.position = new Vector3(-497.5f, 0, 0);
        Play.Run(1);
        Assert.False(bullet == null);
        Play.Run(1);
        Assert.True(bullet == null);

        // A later bullet has been fired by now.
        var second = GameObject.Find("Bullet(Clone)");
        second.SendMessage("OnTriggerEnter2D", Play.Find<Collider2D>("Platform"));
        Play.Run(1);
        Assert.True(second == null);
    }

    [Fact]
    public void TheShooterFiresEveryIntervalBulletsThatAreItsChildrenWithItsSpeedAndDirection()
    {
        Play.Open(1);
        var shooter = GameObject.Find("Shooter").transform;
        // After 1.0 s there is still no shot; the next frame, at 1.25 s, fires it.
        Play.Run(3);
        Assert.Empty(shooter.children);
        Play.Run(1);
        var bullet = Assert.Single(shooter.children).GetComponent<BulletScript>();
        Assert.Equal(10f, bullet.speed);
        Assert.Equal(-1f, bullet.directionValue);
        Assert.Equal(20f, bullet.transform.position.x);
        // Four more frames add one interval of 1 s, so there is a second bullet while the first is
        // still a child.
        Play.Run(4);
        Assert.Equal(2, shooter.children.Count);
    }

    [Fact]
    public void AVanishingPlatformGoesItsTimeOutAfterSomethingTaggedDestroyPlatformLandsOnIt()
    {
        Play.Open(1);
        var platform = GameObject.Find("VanishingPlatform");
        // The untagged player collider starts nothing; only the feet's contact counts.
        platform.SendMessage("OnCollisionEnter2D", new Collision2D(Play.Find<Collider2D>("Player")));
        platform.SendMessage("OnCollisionEnter2D", new Collision2D(Play.Find<Collider2D>("Feet")));
        // The 1.5 s timeout is six frames, so the platform is still there after five.
        Play.Run(5);
        Assert.True(Play.Shown("VanishingPlatform"));
        Play.Run(1);
        Assert.False(Play.Shown("VanishingPlatform"));
        Assert.True(Play.Shown("Platform") && Play.Shown("Player"));
    }

    [Fact]
    public void TheMovingPlatformEasesOutToItsLimitAndBackOnceEachSecondsForOneLength()
    {
        Play.Open(1);
        var platform = GameObject.Find("MovingPlatform").transform;
        // Half a second after the scene opens, a quarter of the 2 s length has passed. 3·0.25² −
        // 2·0.25³ = 0.15625, and times the limit 4 that gives 0.625, which matches
        // Mathf.SmoothStep.
        Play.Run(1);
        Assert.Equal(40.625f, platform.position.x, 3);
        foreach (var (frames, x) in new[] { (2, 42f), (4, 44f), (4, 42f), (4, 40f) })
        {
            Play.Run(frames);
            Assert.Equal(x, platform.position.x, 3);
        }
    }

    [Fact]
    public void APooledObjectSwitchesOffTimerSecondsAfterEachEnableUnlessSwitchedOffFirst()
    {
        Play.Open(1);
        var pooled = GameObject.Find("PooledObject");
        Play.Run(6);
        Assert.True(pooled.activeSelf);
        Play.Run(1);
        Assert.False(pooled.activeSelf);
        pooled.SetActive(true);
        Play.Run(4);
        // Switching off cancels the pending switch-off, so only the fresh 2 s timer counts; six
        // more frames (1.5 s) leave the object on.
        pooled.SetActive(false);
        pooled.SetActive(true);
        Play.Run(6);
        Assert.True(pooled.activeSelf);
        Play.Run(2);
        Assert.False(pooled.activeSelf);
    }

    [Fact]
    public void APortalSendsOnlyThePlayerToItsLinkedPortalWhoseColliderIsOffForASecond()
    {
        Play.Open(1);
        var player = GameObject.Find("Player").transform;
        var portal = GameObject.Find("PortalA");
        var arrival = Play.Find<CircleCollider2D>("PortalB");
        // A platform entering the portal moves nothing.
        portal.SendMessage("OnTriggerEnter2D", Play.Find<Collider2D>("Platform"));
        Assert.Equal(0f, player.position.x);
        portal.SendMessage("OnTriggerEnter2D", Play.Find<Collider2D>("Player"));
        Assert.Equal(30f, player.position.x);
        Assert.False(arrival.enabled);
        Play.Run(3);
        Assert.False(arrival.enabled);
        Play.Run(1);
        Assert.True(arrival.enabled);
    }

    [Fact]
    public void TheTweensCompletedEventBringsXToZeroOverTwoSeconds()
    {
        Play.Open(1);
        var tween = GameObject.Find("TweenTest");
        tween.SendMessage("Completed");
        Play.Run(4);
        // The tween runs from x 5 to 0, so it is halfway after 1 s.
        Assert.Equal(2.5f, tween.transform.position.x, 3);
        Play.Run(4);
        Assert.Equal(0f, tween.transform.position.x, 3);
    }

    [Fact]
    public void TheSoundPoolPlaysOnAnIdleOrNewSourceStopsByTheSoundAndDropsIdleSources()
    {
        Play.Open(0);
        var sounds = SoundManager.singleton;
        sounds.Play(SoundManager.Sounds.win);
        var source = Assert.Single(sounds.audioSources).source;
        Assert.True(source.isPlaying);
        Assert.Equal("win", source.clip.name);
        // BuildSound gives each sound a volume of 0.5 + 0.05 × its enum value, hence 0.55 for win
        // and 0.7 for jump.
        Assert.Equal(0.55f, source.volume, 3);
        sounds.Stop(SoundManager.Sounds.win);
        sounds.Play(SoundManager.Sounds.jump);
        var reused = Assert.Single(sounds.audioSources).source;
        Assert.Equal(("jump", 0.7f), (reused.clip.name, reused.volume));
        sounds.Stop(SoundManager.Sounds.jump);
        Assert.False(source.isPlaying);
        // The stopped, idle source is dropped after a frame.
        Play.Run(1);
        Assert.Empty(sounds.audioSources);

        SoundManager.mute = true;
        sounds.Play(SoundManager.Sounds.lose);
        Assert.Empty(sounds.audioSources);
    }
}
