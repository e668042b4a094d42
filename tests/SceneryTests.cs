/*
 * Each test checks level scenery from Running or a plain start through object positions and Show
 * lines: tilt-driven bodies, a patroller, freeze zones, the knife and enemy, and the follow
 * camera.
 */
using System;
using Xunit;

/// <summary>Level scenery: tilt bodies, patrollers, zones, knife and enemy, follow camera.</summary>
public class SceneryTests : Play
{
    [Fact]
    public void TiltMovesBodiesInTheActiveZoneUntilABlockerStopsThem()
    {
        Running();
        // Within a second of tilting, danger rises to about y 6 while the box stays at x 28,
        // kinematic; danger then freezes in place.
        Do("tilt 1 -1", "wait 1");
        Assert.InRange(At("danger").y, 5.9f, 6.1f);
        Assert.Equal(28, At("box").x);
        Assert.Contains("kinematic True", Show("box"));
        Do("wait 1.5");
        Assert.Contains("kinematic True, constraints FreezeAll", Show("danger"));
        float lifted = At("danger").y;
        Do("wait 3");
        Assert.Equal(lifted, At("danger").y);
        // The box stops at a blocker near x 31 and holds there; tilting back moves it about 1.5 in
        // 0.5 s.
        float blocked = At("box").x;
        Assert.InRange(blocked, 31f, 31.2f);
        Do("wait 0.5");
        Assert.Equal(blocked, At("box").x);
        Do("tilt 0 0.5", "wait 0.5");
        Assert.InRange(At("box").x, blocked - 1.6f, blocked - 1.4f);
    }

    [Fact]
    public void PatrollerTurnsAtTheBlockersAndFreezesOutsideTheActiveZone()
    {
        Running();
        Do("tilt 1 0");
        float least = 28, most = 28;
        // Over 20 s (1000 steps) the extremes show the patroller turning near x 25 and 31, and at
        // the end it is frozen.
        for (int i = 0; i < 1000; i++)
        {
            Do("wait 0.02");
            least = Math.Min(least, At("patroller").x);
            most = Math.Max(most, At("patroller").x);
        }
        Assert.InRange(most, 31f, 31.05f);
        Assert.InRange(least, 24.95f, 25f);
        Assert.Contains("kinematic True, constraints FreezeAll", Show("patroller"));
        float frozen = At("patroller").x;
        Do("wait 1");
        Assert.Equal(frozen, At("patroller").x);
    }

    [Fact]
    public void ZoneFreezesTheBodiesInside()
    {
        Running();
        // The hero turns kinematic once past x 9 and turns back once past x 10.6.
        for (int i = 0; i < 500 && At("Player").x < 9; i++)
            Do("wait 0.02");
        Assert.Contains("kinematic True", Show("Player"));
        for (int i = 0; i < 500 && At("Player").x < 10.6f; i++)
            Do("wait 0.02");
        Assert.Contains("kinematic False", Show("Player"));
    }

    [Fact]
    public void WeaponThrowsAKnifeThatRemovesTheEnemy()
    {
        // The knife appears near x 37.5 within 0.5 s of the level's start, before any tap, and a
        // second later it and the enemy are gone.
        Start(2);
        Do("wait 0.5");
        Assert.InRange(At("knife(Clone)").x, 37.4f, 37.6f);
        Assert.Contains("Enemy: active True", Show("Enemy"));
        Do("wait 1");
        Assert.Equal("no Enemy", Show("Enemy"));
        Assert.Equal("no knife(Clone)", Show("knife(Clone)"));
    }

    [Fact]
    public void FollowCameraKeepsFiveAheadOfTheHero()
    {
        Running();
        Do("wait 2");
        // The camera's x is exactly the hero's x plus 5.
        Assert.Equal(At("Player").x + 5, At("followCamera").x);
    }
}
