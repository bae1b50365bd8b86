using UnityEngine;
using Xunit;

/// <summary>One short test a job of jobs.md, through the example's levels and commands.</summary>
public class JobTests : Game
{
    [Fact]
    public void BirdFliesAlongItsNodesAndStopsAtTheLast()
    {
        Run("wait 12");
        Vector3 stop = Position("Bird");
        Assert.True(Vector3.Distance(stop, Position("Node2")) <= 1);
        Run("wait 1");
        Assert.Equal(stop, Position("Bird"));
    }
}
