using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the start's scene from scratch, with Global as the game starts, through the
// commands a user types; it fails if any script threw.
public abstract class GameTest : IDisposable
{
    // Global as the game starts, read before any test runs; each test gets new player containers.
    static readonly (FieldInfo field, object value)[] globalStart =
        typeof(Global).GetFields(BindingFlags.Public | BindingFlags.Static).Select(f => (f, f.GetValue(null))).ToArray();

    /// <summary>
    /// Statics are reset before the build so the scene starts from them. Tests run one at a time
    /// because they all share Global. The fixed seed 7 makes spawns repeat, so exact counts can be
    /// asserted.
    /// </summary>
    protected GameTest()
    {
        // Null slots stay null, but each used slot gets a fresh container, so names, colours and
        // health set in one test never reach the next.
        foreach (var (field, value) in globalStart)
            field.SetValue(null, value is PlayerDataContainer[] c ? c.Select(p => p is null ? null : new PlayerDataContainer()).ToArray() : value);
        UnityEngine.Random.InitState(7);
        Program.Build();
    }

    /// <summary>
    /// This is checked after each test, so a script error fails the test even when every assertion
    /// passed.
    /// </summary>
    public void Dispose() => Assert.Equal(0, Engine.exceptions);

    /// <summary>
    /// Any text that comes back from a command is its error, and none is expected.
    /// </summary>
    protected static void Do(params string[] commands)
    {
        foreach (string command in commands)
            Assert.Equal("", Program.Run(command));
    }

    /// <summary>
    /// The " (" after the name keeps "car 1" from matching "car 1 body". Returns null when nothing
    /// matches.
    /// </summary>
    protected static string Line(string name) => Program.Show().Split('\n').FirstOrDefault(l => l.StartsWith(name + " ("));

    protected static Vector3[] Positions(string name) => Program.Show().Split('\n').Where(l => l.StartsWith(name + " (")).Select(l =>
    {
        // Reads the three numbers between "name (" and the next ')', using the invariant culture
        // so "1.5" parses in any locale.
        float[] v = l.Substring(name.Length + 2, l.IndexOf(')', name.Length) - name.Length - 2).Split(", ").Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
        return new Vector3(v[0], v[1], v[2]);
    }).ToArray();

    /// <summary>
    /// Single throws on no match or several, so a stray copy fails the test.
    /// </summary>
    protected static Vector3 Position(string name) => Positions(name).Single();

    protected static int Count(string tag) => GameObject.FindGameObjectsWithTag(tag).Length;

    protected static PlayerController Car(int index) => Object.FindObjectOfType<PlayersController>().players[index].GetComponent<PlayerController>();

    // Menu camera to the player setup (place 1).
    protected static void ToSetup() => Do("click 0 1", "frames 150");

    // The start object clicked, then the 0.7 s until the game is on.
    protected static void StartRace(params string[] setup)
    {
        ToSetup();
        Do(setup);
        // At 50 frames a second, 40 frames cover the 0.7 s with 5 frames to spare.
        Do("click 4 -8", "frames 40");
    }

    // What a lane's creator drops: a copy of its prefab, here at a chosen point.
    protected static void Drop(string prefab, float x, float z)
    {
        GameObject original = Object.FindObjectOfType<LaneBehaviour>().createdObjects.Select(c => c.gameObject).First(g => g.name == prefab);
        Object.Instantiate(original, new Vector3(x, 0, z), Quaternion.identity);
    }
}
