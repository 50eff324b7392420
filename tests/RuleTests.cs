/*
 * Pins down the rules the job tests rest on: lane timing and edges, speed limits, reload, shots
 * per powerup, powerup duration, damage and its grace, who is paid points, and when a hiscore
 * counts. Every test starts from GameTest's fresh build with a fixed seed and counts 50 frames to
 * a second. Objects are mostly dropped in the car's start lane 3, at x 1.5.
 */
using UnityEngine;
using Xunit;

// The rules and branches that the jobs rest on.
public class DrivingRules : GameTest
{
    [Fact]
    public void LaneChangesWaitAndAreHeldAtBothEdges()
    {
        StartRace();
        // The first press moves the car at once, from 3 to 2. A held key moves again not within
        // the next six frames but by the eighth, and stops at lane 0. Holding right stops at lane
        // 5, x 7.5.
        Do("press LeftArrow", "frames 1");
        Assert.Equal(2, Car(0).laneIndex);
        Do("frames 6");
        Assert.Equal(2, Car(0).laneIndex);
        Do("frames 2");
        Assert.Equal(1, Car(0).laneIndex);
        Do("frames 50");
        Assert.Equal(0, Car(0).laneIndex);
        Do("release LeftArrow", "press RightArrow", "frames 100");
        Assert.Equal(5, Car(0).laneIndex);
        Assert.Equal(7.5f, Position("car 1 body").x, 1);
    }

    [Fact]
    public void SpeedIsHeldBetweenMinimumAndMaximum()
    {
        StartRace();
        // A speed set outside the range is pulled back. 75 falls to at most 0.05 above
        // playerMaxSpeed, and 9 settles no more than 0.11 below playerMinSpeed.
        Global.playersSpeed = 75;
        Do("press UpArrow", "frames 50");
        Assert.InRange(Global.playersSpeed, Global.playerMaxSpeed, Global.playerMaxSpeed + 0.05f);
        Global.playersSpeed = 9;
        Do("release UpArrow", "frames 50");
        Assert.InRange(Global.playersSpeed, Global.playerMinSpeed - 0.11f, Global.playerMinSpeed);
    }

    [Fact]
    public void ReloadEnergyIsSpentByShotsAndRefills()
    {
        StartRace();
        // Holding fire for 100 frames drops the energy below 0.2 after 9 to 13 shots. 100 frames
        // without firing refill it to 1, shown as five bars.
        Do("press Space", "frames 100");
        Assert.True(Car(0).reloadEnergy < 0.2f);
        Assert.InRange(Count("Blast"), 9, 13);
        Do("release Space", "frames 100");
        Assert.True(Car(0).reloadEnergy >= 1);
        Assert.Contains("\"|||||\"", Line("stat row 1 reload"));
    }

    [Theory]
    [InlineData("powerup DoubleShot", "blast 1(Clone)", 2)]
    [InlineData("powerup TripleShot", "blast 1(Clone)", 3)]
    [InlineData("powerup Fireball", "fireball 1(Clone)", 3)]
    [InlineData("powerup Shield", "shield shot 1(Clone)", 1)]
    public void ShotsFollowThePowerup(string powerup, string shot, int count)
    {
        // A powerup picked up at the car's point sets how many shots one press fires.
        StartRace();
        Drop(powerup, 1.5f, -9);
        Do("frames 2", "press Space", "frames 1", "release Space");
        Assert.Equal(count, Positions(shot).Length);
    }

    [Fact]
    public void PowerupIsTakenOnlyWhenHoldingNoneAndLastsSevenSeconds()
    {
        StartRace();
        // The second powerup disappears without replacing the first and without scoring a second
        // point. The first lasts seven seconds, 350 frames: it is still held 342 frames after
        // pickup and gone by 352.
        Drop("powerup DoubleShot", 1.5f, -9);
        Do("frames 2");
        Drop("powerup TripleShot", 1.5f, -9);
        Do("frames 2");
        Assert.Equal(Global.PowerupTypes.DoubleShot, Car(0).powerup);
        Assert.Equal(0, Count("Powerup"));
        Assert.Contains("\"Score:1\"", Line("stat row 1 score"));
        Do("frames 340");
        Assert.Equal(Global.PowerupTypes.DoubleShot, Car(0).powerup);
        Do("frames 10");
        Assert.Equal(Global.PowerupTypes.None, Car(0).powerup);
        Assert.Null(Line("car 1 weapon"));
    }
}

public class DamageRules : GameTest
{
    [Fact]
    public void ShieldBlocksDamage()
    {
        StartRace();
        // While the shield is up, an obstacle touching the car leaves health at 10 and sets off
        // the shield's hit particles.
        Drop("powerup Shield", 1.5f, -9);
        Do("frames 2");
        Assert.NotNull(Line("car 1 shield"));
        Drop("obstacle", 1.5f, -7);
        Do("frames 2");
        Assert.Equal(10, Global.playerDataContainers[0].health);
        Assert.Contains("particles", Line("car 1 shield hit particles"));
    }

    [Fact]
    public void HitsWithinGraceCountOnceAndFiveHitsDestroyTheCar()
    {
        StartRace();
        // Two obstacles in the same frame cost only one hit, from 10 to 8. Four more hits 11
        // frames apart bring health to 0, a wreck and ten empty hearts, so each hit costs 2.
        Drop("obstacle", 1.5f, -7);
        Drop("obstacle", 1.5f, -7);
        Do("frames 1");
        Assert.Equal(8, Global.playerDataContainers[0].health);
        for (int hit = 2; hit <= 5; hit++)
        {
            Do("frames 11");
            Drop("obstacle", 1.5f, -7);
        }
        Do("frames 2");
        Assert.Equal(0, Global.playerDataContainers[0].health);
        Assert.NotNull(Line("car 1 wreck"));
        Assert.Contains("\"♡♡♡♡♡♡♡♡♡♡\"", Line("stat row 1 hearts"));
    }

    [Fact]
    public void ObstacleExplodesOnlyBelowZeroAndPaysTheBlastsPlayer()
    {
        // Player 2 fires with E at an obstacle 9 units ahead of car 2. Two blasts leave its health
        // bar at x scale 0 with the obstacle still standing. The third destroys it and scores a
        // point for player 2 only.
        StartRace("click 0 4");
        Vector3 car = Car(1).transform.position;
        Drop("obstacle", car.x, car.z + 9);
        Do("press E", "frames 1", "release E", "frames 10", "press E", "frames 1", "release E", "frames 10");
        Assert.Equal(1, Count("Obstacle"));
        Assert.Contains("scale (0, 1, 1)", Line("obstacle health bar"));
        Do("press E", "frames 1", "release E", "frames 10");
        Assert.Equal(0, Count("Obstacle"));
        Assert.Contains("\"Score:1\"", Line("stat row 2 score"));
        Assert.Contains("\"Score:0\"", Line("stat row 1 score"));
    }

    [Fact]
    public void SceneryBreaksBelowZeroWithoutPoints()
    {
        StartRace();
        // Scenery at z 0 breaks on the same third shot, but scores no point.
        Drop("scenery", 1.5f, 0);
        Do("press Space", "frames 1", "release Space", "frames 12");
        Assert.Equal(1, Count("Scenery"));
        Assert.Contains("scale (0, 1, 1)", Line("scenery health bar"));
        Do("press Space", "frames 1", "release Space", "frames 12");
        Assert.Equal(0, Count("Scenery"));
        Assert.Contains("\"Score:0\"", Line("stat row 1 score"));
    }

    [Fact]
    public void HiscoreOnlyWhenBeatenAndNotZeroAndRespawnAfterFiveSeconds()
    {
        StartRace();
        // A wreck at score 0 sets no hiscore and shows no banner. A later score of 1 sets the
        // hiscore, but an equal score of 1 after the respawn does not.
        Do("press F3", "release F3", "frames 1");
        Assert.Equal(0, Global.hiscore);
        Assert.Null(Line("hiscore banner"));
        Do("frames 210");
        Drop("powerup Shield", 1.5f, -9);
        Do("frames 2", "press F3", "release F3", "frames 1");
        Assert.Equal(1, Global.hiscore);
        // The car is still wrecked 246 frames after F3 and back at full health ten frames later.
        Do("frames 245");
        Assert.Equal(0, Global.playerDataContainers[0].health);
        Do("frames 10");
        Assert.Equal(10, Global.playerDataContainers[0].health);
        Drop("powerup Shield", 1.5f, -9);
        Do("frames 2", "press F3", "release F3", "frames 1");
        Assert.Equal(1, Global.hiscore);
        Assert.Null(Line("hiscore banner"));
    }
}

public class MenuRules : GameTest
{
    [Fact]
    public void SignsWrapBothWays()
    {
        ToSetup();
        Do("click 0 4 1", "click 4 2 1", "click 0 -6 1", "frames 2");
        Assert.Contains("\"Player Number: 4\"", Line("player number sign"));
        Assert.Contains("\"Joystick1\"", Line("control sign 1"));
        Assert.Contains("\"Hard\"", Line("difficulty sign"));
        Do("click 0 4", "click 4 2", "click 0 -6", "frames 2");
        Assert.Contains("\"Player Number: 1\"", Line("player number sign"));
        Assert.Contains("\"Keyboard1\"", Line("control sign 1"));
        Assert.Contains("\"Idle\"", Line("difficulty sign"));
        Do("click 0 2", "click 0 2", "click 0 2", "click 0 2", "click 0 2", "frames 1");
        Assert.EndsWith(": yellow", Line("colour sign 1"));
        Do("click 0 2", "frames 1");
        Assert.EndsWith(": white", Line("colour sign 1"));
        Assert.Equal(Color.white, Global.playerDataContainers[0].color);
    }

    [Fact]
    public void BackspaceOnAnEmptyNameAndTypingAfterEnter()
    {
        ToSetup();
        Do("click -4 2", "type \\b", "frames 1", "type b", "frames 1");
        Assert.Contains("\"b\"", Line("name plate 1"));
        Do("type \\n", "frames 1", "type c", "frames 1");
        Assert.Contains("\"b\"", Line("name plate 1"));
        Assert.Equal("b", Global.playerDataContainers[0].name);
    }

    [Fact]
    public void IdleDifficultySpawnsNothing()
    {
        StartRace();
        Do("frames 600");
        Assert.Equal(0, Count("Obstacle") + Count("Scenery") + Count("Powerup"));
    }
}
