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

    protected static T Get<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    protected static Vector3 Position(string name)
    {
        return GameObject.Find(name).transform.position;
    }
}
