using System;
using System.IO;
using UnityEngine;
using Xunit;

// The stand-in's frame loop is one static world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example as a player does: the main menu, then a click on "Threading Level".</summary>
public abstract class Game
{
    protected Game()
    {
        Commands.Start();
        Run("click 320 300");
    }

    protected static void Run(params string[] lines)
    {
        foreach (string line in lines) Commands.Run(line);
    }

    // Turns the camera to the statue, which puts it at the screen centre, and taps there.
    protected static void Tap(string statue) { Run("look " + statue, "click 320 240"); }

    protected static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

    protected static Transform At(string name) { return GameObject.Find(name).transform; }

    protected static Vector3 Position(string name) { return At(name).position; }

    protected static void Near(float expected, float actual, float tolerance = 1e-3f)
    {
        Assert.InRange(actual, expected - tolerance, expected + tolerance);
    }

    protected static void Near(Vector3 expected, Vector3 actual, float tolerance = 1e-3f)
    {
        Assert.True(Vector3.Distance(expected, actual) <= tolerance, "expected " + expected + ", got " + actual);
    }

    // The angle, in degrees, of the turn from a to b.
    protected static float Degrees(Quaternion a, Quaternion b)
    {
        Quaternion turn = Quaternion.Inverse(a) * b;
        return 2 * (float)Math.Acos(Math.Min(1, Math.Abs(turn.w))) / Mathf.Deg2Rad;
    }

    protected static string Output(string command)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try { Run(command); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }
}
