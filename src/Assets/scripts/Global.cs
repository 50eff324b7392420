/*
 * Holds the game-wide settings and state that components read and write directly: speeds, lane,
 * sound and menu flags, high score and per-player data. A static constructor fills all ten player
 * slots with fresh containers before first use, so any slot from 0 to 9 can be read at once.
 */
using UnityEngine;

public static class Global {
    public enum Difficulty { Idle, Easy, Medium, Hard};
    public enum PowerupTypes { None, Shield, DoubleShot, Fireball, TripleShot, Laser, Lightning };
    public enum PlayerControl {Keyboard1,Keyboard2,Keyboard3,Keyboard4,Keyboard5,Joystick1}
    /// <summary>
    /// The movers, the camera and the spawner multiply gameSpeed and playersSpeed together; the
    /// defaults give a product of 4.
    /// </summary>
    public static float gameSpeed = 1f;
    public static float playersSpeed = 4;
    public static float playerMaxSpeed = 75.5f;
    public static float playerMinSpeed = 8;
    public static float currentLane = 8;
    public static float gameStarted = 1;
    public static float globalVolume = 0.2f;
    public static float musicVolume = 0.4f;
    public static float actualWorld = 1;
    public static float cameraShake = 0;
    public static float soundVolume = 0.2f;
    public static bool inMenu = true;
    public static bool gameStartStarted = false;
    public static bool soundOn = true;
    public static bool inGame=false;
    public static bool inGameMenuOn = false;
    public static bool inGameMenuOptionsOn = false;
    public static int selectedMenuPoint=0;
    public static int createPeriod = 0;
    public static int menuCameraPlace=0;
    public static int menuPart=0;
    public static int playerNumber = 0;
    public static Difficulty difficulty= Difficulty.Idle;
    public static int hiscore = 0;
    /// <summary>
    /// Seconds left to show the high-score banner; the canvas counts it down each frame.
    /// </summary>
    public static float hiscoreTime = 0;
    public static PlayerDataContainer [] playerDataContainers= new PlayerDataContainer[10];
    public static Color [] playerColors= {Color.white,Color.blue, Color.red, Color.magenta, Color.green, Color.cyan, Color.yellow};

    static Global() {
        for (int i = 0; i < playerDataContainers.Length; i++) {
            playerDataContainers[i] = new PlayerDataContainer();
        }
    }
}
