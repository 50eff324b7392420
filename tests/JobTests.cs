/*
 * Drives the start's scene once per job, as a user would, through clicks, key presses, typed text
 * and frame steps, then checks the lines Program.Show prints and the values in Global. Each test
 * begins from GameTest's fresh build with the random seed fixed at 7, so frame counts are exact.
 * The tests count 50 frames to a second of game time, which the track lengths in Job10 bear out. A
 * click with a third argument of 1 steps a sign the other way.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// One test a job of ../shared/JOBS.md, each through the start's scene as a user plays it.
public class JobTests : GameTest
{
    [Fact]
    public void Job01_TapeMenu()
    {
        // A click at x 104 falls outside the screen, so Run returns a report instead of the empty
        // string that Do requires. Hovering then slides the start tape left past x -3.
        Assert.Contains("off the screen", Program.Run("click 104 -8"));
        Do("mouse 0 1", "frames 5");
        Assert.True(Position("start tape").x < -3);
        Assert.NotNull(Line("start tape front"));
        Assert.Contains("plays tape slide", Program.Show());
        Do("click 0 -1");
        Assert.NotNull(Line("options button"));
        // The 150 frames let the menu camera finish its move to the setup place at x 100, where
        // the exit button is hidden.
        Do("click 0 1", "frames 150");
        Assert.Equal(100, Position("menu camera").x, 0);
        Assert.Null(Line("exit button"));
        Do("click -4 -8", "frames 150");
        Assert.Equal(0, Position("menu camera").x, 0);
        Assert.NotNull(Line("exit button"));
    }

    [Fact]
    public void Job02_Exit()
    {
        Do("frames 1", "button exit");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void Job03_PlayerCount()
    {
        ToSetup();
        Do("click 0 4", "frames 1");
        Assert.Contains("\"Player Number: 2\"", Line("player number sign"));
        Assert.NotNull(Line("name plate 2"));
        Assert.NotNull(Line("car 2 body"));
        Assert.Null(Line("car 3 body"));
        // With the third argument the sign steps back: 2 to 1, then it wraps from 1 to 4.
        Do("click 0 4 1", "click 0 4 1", "frames 1");
        Assert.Contains("\"Player Number: 4\"", Line("player number sign"));
        Do("click 4 -8", "frames 40");
        Assert.NotNull(Line("car 4 body"));
        Assert.Contains("Score:0", Line("stat row 4 score"));
    }

    [Fact]
    public void Job04_Controls()
    {
        ToSetup();
        // Three clicks step player 1's controls from Keyboard1 to Keyboard4, and hovering shows
        // that scheme's keys in the tooltip.
        Do("click 4 2", "click 4 2", "click 4 2", "mouse 4 2", "frames 2");
        Assert.Contains("\"Keyboard4\"", Line("control sign 1"));
        Assert.Contains("\"Left: J", Line("tooltip"));
        // The arrows no longer steer car 1, so it stays in its start lane 3.
        Do("click 4 -8", "frames 40", "press RightArrow", "frames 10", "release RightArrow");
        Assert.Equal(3, Car(0).laneIndex);
        // L steers to lane 4, at x 4.5, since lanes sit three units apart. I, held for 30 frames,
        // raises the speed above 4.5, and O fires one blast.
        Do("press L", "frames 2", "release L", "press I", "frames 30");
        Assert.Equal(4, Car(0).laneIndex);
        Assert.Equal(4.5f, Position("car 1 body").x, 1);
        Assert.True(Global.playersSpeed > 4.5f);
        Assert.Equal(0, Count("Blast"));
        Do("press O", "frames 1");
        Assert.Equal(1, Count("Blast"));
    }

    [Fact]
    public void Job05_Name()
    {
        ToSetup();
        // Here \b is a backspace and \n ends editing: Anx loses the x and gains an n, giving Ann.
        // The z typed after Enter is ignored.
        Do("click -4 2", "type Anx\\bn\\n", "frames 1", "type z", "frames 1");
        Assert.Contains("\"Ann\"", Line("name plate 1"));
        Assert.Contains("\"Ann\"", Line("car 1 licence plate"));
        Do("click 4 -8", "frames 40");
        Assert.Contains("\"Ann\"", Line("stat row 1 name"));
    }

    [Fact]
    public void Job06_Colour()
    {
        ToSetup();
        // One click moves the colour from white to red, on the sign, the car and the player data
        // alike.
        Do("click 0 2", "frames 1");
        Assert.EndsWith(": red", Line("colour sign 1"));
        Assert.EndsWith(": red", Line("car 1 body"));
        Assert.Equal(Color.red, Global.playerDataContainers[0].color);
    }

    [Fact]
    public void Job07_Difficulty()
    {
        ToSetup();
        // Easy is one step past the start value and has spawned nothing after 180 frames. Two more
        // steps reach Hard, which yields six spawned objects within 120 frames.
        Do("click 0 -6", "frames 180");
        Assert.Contains("\"Easy\"", Line("difficulty sign"));
        Assert.Equal(0, Count("Obstacle") + Count("Scenery") + Count("Powerup"));
        Do("click 0 -6", "click 0 -6", "frames 120");
        Assert.Equal(Global.Difficulty.Hard, Global.difficulty);
        Assert.Equal(6, Count("Obstacle") + Count("Scenery") + Count("Powerup"));
    }

    [Fact]
    public void Job08_Start()
    {
        ToSetup();
        // Ten frames after the start click the title and start tape are gone, but the race only
        // begins at frame 40, when the hearts row appears.
        Do("click 4 -8", "frames 10");
        Assert.False(Object.FindObjectOfType<MenuCanvasController>().title.activeSelf);
        Assert.Null(Line("start tape"));
        Assert.Null(Line("stat row 1 hearts"));
        Do("frames 30");
        Assert.True(Global.inGame);
        Assert.NotNull(Line("stat row 1 hearts"));
        // The hiscore text closes vertically: its y scale is 0.02 at frame 96 after the click and
        // 0 at frame 98.
        Do("frames 56");
        Assert.Contains("scale (1, 0.02, 1)", Line("hiscore text"));
        Do("frames 2");
        Assert.Contains("scale (1, 0, 1)", Line("hiscore text"));
        Assert.True(Position("menu camera").x > 190);
    }

    [Fact]
    public void Job09_Options()
    {
        // The sound global takes the slider value as it is. The music global does not: a slider at
        // 0.1 gives 1.3.
        Do("click 0 -1", "button options", "frames 2", "slider sound 0.5", "slider music 0.1");
        Assert.Equal(0.5f, Global.soundVolume);
        Assert.Equal(1.3f, Global.musicVolume, 3);
        Do("press KeypadMinus", "release KeypadMinus", "frames 2");
        Assert.Contains("volume 0.48", Line("music"));
        Do("slider music 0", "press KeypadMinus", "release KeypadMinus", "frames 2");
        // The trailing space makes only an exact volume of 0 match, not a value such as 0.48.
        Assert.Contains("volume 0 ", Line("music"));
        Assert.Null(Line("options button"));
        // The main button leaves the options panel and brings the options button back.
        Do("button main", "frames 1");
        Assert.NotNull(Line("options button"));
        Assert.Null(Line("sound slider"));
    }

    [Fact]
    public void Job10_Music()
    {
        Do("frames 1");
        // Either track may play first; track 1 lasts 30 s and track 2 lasts 20 s. With track 1
        // first, it ends at frame 1500 and track 2 plays by 1502. The next 1000 frames bring total
        // play to 2502 frames, past 50 s, so track 1 is back.
        string first = Line("music"), second = first.Contains("track 1") ? "track 2" : "track 1";
        Assert.Contains("volume 0.16", first);
        float length = first.Contains("track 1") ? 30 : 20;
        Do($"frames {(int)(length * 50) + 2}");
        Assert.Contains("plays " + second, Line("music"));
        Do($"frames {(int)((50 - length) * 50)}");
        Assert.Equal(first, Line("music"));
    }

    [Fact]
    public void Job11_Driving()
    {
        StartRace();
        // Holding right turns the wheels. After release, wheel 2 keeps spinning, and the car ends
        // in lane 4 at x 4.5.
        Do("press RightArrow", "frames 5");
        Assert.True(Car(0).carController.wheelsToControlRotation > 0);
        Vector3 spin = Car(0).carController.wheels[2].localEulerAngles;
        Do("release RightArrow", "frames 50");
        Assert.NotEqual(spin, Car(0).carController.wheels[2].localEulerAngles);
        Assert.Equal(4, Car(0).laneIndex);
        Assert.Equal(4.5f, Position("car 1 body").x, 1);
        // After 200 frames of UpArrow the car is at top speed 12, with a flame, an engine pitch
        // near 0.24 and a field of view near 70.5. S then brakes it to 9 within 10 frames.
        Do("press UpArrow", "frames 200");
        Assert.Equal(12, Global.playersSpeed, 0);
        Assert.NotNull(Line("car 1 exhaust flame"));
        Assert.Equal(0.24f, Car(0).carController.audioSourceController.audioSource.pitch, 1);
        Assert.InRange(Object.FindObjectOfType<CameraMover>().cam.fieldOfView, 70.3f, 70.6f);
        Do("release UpArrow", "press S", "frames 10");
        Assert.Equal(9, Global.playersSpeed, 0);
    }

    [Fact]
    public void Job12_Joystick()
    {
        ToSetup();
        Do("click 4 2 1", "frames 2");
        Assert.Contains("\"Joystick1\"", Line("control sign 1"));
        Do("click 4 -8", "frames 40", "axis Joyhorizontal 1", "axis Joyvertical -1", "frames 20");
        Assert.Equal(5, Car(0).laneIndex);
        Assert.True(Global.playersSpeed > 4.7f);
        Assert.True(Count("Blast") > 0);
        Assert.Contains("\"Joyhorizontal1\"", Line("joystick horizontal"));
        Assert.Contains("\"Joyvertical-1\"", Line("joystick vertical"));
    }

    [Fact]
    public void Job13_Shooting()
    {
        StartRace();
        // One shot uses up one of five reload bars. The blast, fired from z -9, reaches z 1 after
        // 10 frames, and 60 more frames refill the bar.
        Do("press Space", "frames 1", "release Space");
        Assert.Equal(1, Count("Blast"));
        Do("frames 10");
        Assert.Equal(-9 + 10, Position("blast 1(Clone)").z, 0);
        Assert.Contains("\"||||\"", Line("stat row 1 reload"));
        Do("frames 60");
        Assert.Contains("\"|||||\"", Line("stat row 1 reload"));
    }

    [Fact]
    public void Job14_Obstacles()
    {
        StartRace();
        // The obstacle sits 20 units ahead in the car's lane (lane 3, x 1.5). Held fire destroys
        // it within 60 frames, giving a point and an explosion.
        Drop("obstacle", 1.5f, 20);
        Do("press Space", "frames 60", "release Space", "frames 1");
        Assert.Equal(0, Count("Obstacle"));
        Assert.Contains("\"Score:1\"", Line("stat row 1 score"));
        Assert.Contains("\"+1\"", Line("points text"));
        Assert.NotNull(Line("explosion(Clone)"));
        // At z -7 the obstacle reaches the car on the next frame: health drops from 10 to 8, and
        // the camera shake it starts is gone within 16 frames.
        Drop("obstacle", 1.5f, -7);
        Do("frames 1");
        Assert.Equal(8, Global.playerDataContainers[0].health);
        Assert.True(Global.cameraShake > 0);
        Do("frames 16");
        Assert.True(Global.cameraShake <= 0);
    }

    [Fact]
    public void Job15_Powerups()
    {
        StartRace();
        // A powerup dropped at the car's own point is picked up within two frames and scores one
        // point.
        Drop("powerup Laser", 1.5f, -9);
        Do("frames 2");
        Assert.Equal(Global.PowerupTypes.Laser, Car(0).powerup);
        Assert.Contains("\"Laser\"", Line("car 1 weapon"));
        Assert.NotNull(Line("car 1 laser"));
        Assert.NotNull(Line("car 1 powerup bar inside"));
        Assert.Contains("\"Score:1\"", Line("stat row 1 score"));
        // The laser clears an obstacle 20 units ahead within 10 frames with no key pressed.
        Drop("obstacle", 1.5f, 20);
        Do("frames 10");
        Assert.Equal(0, Count("Obstacle"));
        Do("frames 20");
        Assert.Contains("plays pickup", Program.Show());
        // After LeftControl the car holds no powerup. F5 then gives lightning, which clears an
        // obstacle in lane 0 (x -7.5) 40 units ahead within 3 frames.
        Do("press LeftControl", "frames 1", "release LeftControl", "frames 1");
        Assert.Equal(Global.PowerupTypes.None, Car(0).powerup);
        Assert.Null(Line("car 1 laser"));
        Do("press F5", "release F5", "frames 2");
        Assert.NotNull(Line("car 1 lightning"));
        Drop("obstacle", -7.5f, 40);
        Do("frames 3");
        Assert.Equal(0, Count("Obstacle"));
        Assert.NotNull(Line("lightning strike(Clone)"));
    }

    [Fact]
    public void Job16_DeathHiscoreRespawn()
    {
        StartRace();
        // The shield pickup brings the score to 1, so F3, which wrecks the car, records a hiscore
        // of 1 and resets the score to 0.
        Drop("powerup Shield", 1.5f, -9);
        Do("frames 2", "press F3", "release F3", "frames 1");
        Assert.Equal(1, Global.hiscore);
        Assert.NotNull(Line("car 1 wreck"));
        Assert.Null(Line("car 1 body"));
        Assert.NotNull(Line("hiscore banner"));
        Assert.Contains("scale (1, 0.99, 1): \"HIGH SCORE:1\"", Line("hiscore text"));
        Assert.Contains("\"Score:0\"", Line("stat row 1 score"));
        // With the ImageAnimator running backwards, the 33 frames that follow 12 more show exactly
        // three banner images.
        Object.FindObjectOfType<ImageAnimator>().backWards = true;
        var banners = new System.Collections.Generic.HashSet<string>();
        Do("frames 12");
        for (int i = 0; i < 33; i++)
        {
            Do("frames 1");
            banners.Add(Line("hiscore banner"));
        }
        Assert.Equal(3, banners.Count);
        // The car stays wrecked through 195 frames after F3 (1 + 12 + 33 + 149) and is back at
        // full health 10 frames later.
        Do("frames 149");
        Assert.Equal(0, Global.playerDataContainers[0].health);
        Do("frames 10");
        Assert.Equal(10, Global.playerDataContainers[0].health);
        Assert.NotNull(Line("car 1 body"));
    }

    [Fact]
    public void Job17_Track()
    {
        Do("frames 1");
        // In the menu, 21 tiles are laid 9.7 apart, the nearest at 60 − 19 × 9.7 = −124.3. The
        // track moves 4 units in 50 frames, with lamps on some tiles and no stripes.
        Vector3[] laid = Positions("floor tile(Clone)");
        Assert.Equal(21, laid.Length);
        Assert.Equal(60 - 19 * 9.7f, laid.Min(p => p.z), 1);
        Do("frames 50");
        Assert.Equal(laid.Min(p => p.z) - 4, Positions("floor tile(Clone)").Min(p => p.z), 1);
        Assert.True(Positions("floor lamp").Length is > 0 and < 21);
        Assert.Empty(Positions("floor stripe"));
        // After 1300 race frames, every tile lies ahead of z -60 and a few stripes are shown.
        StartRace();
        Do("frames 1300");
        Vector3[] tiles = Positions("floor tile(Clone)");
        Assert.True(tiles.Min(p => p.z) > -60);
        Assert.True(Positions("floor stripe").Length is > 0 and < 10);
        Assert.True(tiles.Length >= 10);
    }

    [Fact]
    public void Job18_Pause()
    {
        Do("click 0 -1", "button options");
        StartRace();
        // Escape sets the time scale to 0 and freezes the tiles. The back button appears only
        // after main, and pressing back resumes at scale 1.
        Do("press Escape", "release Escape", "frames 1");
        Assert.Equal(0, Time.timeScale);
        Assert.Null(Line("back button"));
        Do("button main", "frames 1");
        Assert.NotNull(Line("back button"));
        float z = Positions("floor tile(Clone)").Max(p => p.z);
        Do("frames 20");
        Assert.Equal(z, Positions("floor tile(Clone)").Max(p => p.z));
        Do("button back", "frames 1");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(Line("back button"));
        Do("press Escape", "release Escape", "frames 1", "button options", "frames 1");
        Assert.NotNull(Line("ingame main button"));
        // From the pause options, main then menu ends the race: time runs again and the camera
        // returns to the setup place with the start tape.
        Do("button main", "frames 1", "button menu", "frames 150");
        Assert.False(Global.inGame);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(100, Position("menu camera").x, 0);
        Assert.NotNull(Line("start tape"));
    }

    [Fact]
    public void Job19_HUD()
    {
        StartRace("click 0 4", "click -4 2", "type Ann\\n");
        Assert.Contains("\"Ann\"", Line("stat row 1 name"));
        Assert.Contains("\"Score:0\"", Line("stat row 2 score"));
        // Each of the ten hearts is a heart followed by the emoji variation selector U+FE0F.
        Assert.Contains("\"" + string.Concat(Enumerable.Repeat("♥\uFE0F", 10)) + "\"", Line("stat row 2 hearts"));
        Assert.Contains("\"|||||\"", Line("stat row 1 reload"));
        Assert.Null(Line("stat row 3 score"));
        Assert.NotNull(Line("blue flash"));
        // The play sign disappears at least once in the first 30 race frames. By 90 frames into
        // the race it shows steadily and the blue flash is gone.
        bool blinked = false;
        for (int i = 0; i < 30; i++)
        {
            Do("frames 1");
            blinked |= Line("play") == null;
        }
        Assert.True(blinked);
        Do("frames 60");
        Assert.NotNull(Line("play"));
        Assert.Null(Line("blue flash"));
    }

    [Fact]
    public void Job20_Effects()
    {
        Do("frames 1");
        string before = Program.Show();
        int recBlinks = 0;
        var screens = new System.Collections.Generic.HashSet<string>();
        // Over 60 menu frames the recording light switches state twice, and the TV screen shows
        // three different images, one of them noise 3.
        for (int i = 0; i < 60; i++)
        {
            bool rec = Line("TV rec light") != null;
            Do("frames 1");
            recBlinks += rec != (Line("TV rec light") != null) ? 1 : 0;
            screens.Add(Line("TV screen"));
        }
        Assert.Equal(2, recBlinks);
        Assert.Equal(3, screens.Count);
        Assert.Contains(screens, s => s.EndsWith("noise 3"));
        Assert.Null(Line("fade"));
        // The fog settings print on a line of their own, hence the leading newline.
        Assert.Contains("\nfog rgba(0.5, 0.5, 0.5, 1) end distance 120", Program.Show());
        string[] moved = { "background", "clouds", "blimp", "floor tile(Clone)" };
        string[] was = before.Split('\n');
        // Each of these lines differs from the one printed 60 frames earlier, so each object
        // moved.
        foreach (string name in moved)
            Assert.NotEqual(was.First(l => l.StartsWith(name + " (")), Line(name));
        ToSetup();
        Assert.Contains("image letter 1 frame", Program.Show());
        Do("click 4 -8", "frames 40");
        // Scenery 5 units ahead is shot down within 30 frames of fire, while the shield powerup 40
        // units ahead in lane 0 keeps turning.
        Drop("scenery", 1.5f, 5);
        Drop("powerup Shield", -7.5f, 40);
        Do("frames 1");
        string spin = Line("powerup Shield model");
        Do("press Space", "frames 30", "release Space", "frames 1");
        Assert.NotEqual(spin, Line("powerup Shield model"));
        Assert.Equal(0, Count("Scenery"));
        Assert.Contains("plays explosion", Program.Show());
        // The explosion and the debris sit at different points. An explosion sound still plays 80
        // frames later, and after 200 more frames no blast or explosion is left.
        Assert.NotEqual(Position("explosion(Clone)"), Position("debris"));
        Do("frames 80");
        Assert.Contains("plays explosion", Program.Show());
        Do("frames 200");
        Assert.Equal(0, Count("Blast"));
        Assert.Null(Line("explosion(Clone)"));
    }
}
