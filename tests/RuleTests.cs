/*
 * Checks the branches and edge cases that JobTests relies on: statue switching and clearing,
 * sensing blocked by colliders, rain toggles, lightmap pair selection and the time-of-day sides.
 * It also covers the waterfall stages and drain times, dust during rain, a tutorial step going
 * back, dog spawn rates, the ribbon mesh layout and shadow wrapping. Some tests write component
 * state directly, such as percent or the rain fields of Clouds.Instance, or read private fields
 * through reflection. They then run one frame so the code reacts.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests : Game
{
    [Fact]
    public void TapsSwitchBetweenStatuesAndATapOnNothingClearsAll()
    {
        Statue wind = Get<Statue>("WindPigStatue"), cloud = Get<Statue>("CloudPigStatue");
        Tap("WindPigStatue");
        // Tapping a second statue deactivates the first and silences it.
        Tap("CloudPigStatue");
        Assert.False(wind.IsActive || wind.audio.isPlaying);
        Assert.Same(cloud, StatueTest.instance.ActiveStatue);
        // Tapping the active statue again clears it, so no statue is active.
        Tap("CloudPigStatue");
        Assert.False(cloud.IsActive);
        Assert.Null(StatueTest.instance.ActiveStatue);
        // A touch activates a statue just as a click does. A click at 5 5 hits nothing and clears
        // the active statue.
        Run("look WindPigStatue", "touch 320 240");
        Assert.True(wind.IsActive);
        Run("click 5 5");
        Assert.False(wind.IsActive);
        Assert.Null(StatueTest.instance.ActiveStatue);
    }

    [Fact]
    public void StatueBehindAnotherCollidersIsNotSensed()
    {
        // From (0, 0, -60), the tutorial statue's colliders stand in front of the cloud statue.
        // The tutorial statue is sensed instead.
        Run("move 0 0 -60", "look CloudPigStatue", "wait 0.1");
        Assert.False(Get<Statue>("CloudPigStatue").IsVisible);
        Assert.True(Get<Statue>("TutorialPigStatue").IsVisible);
    }

    [Fact]
    public void RainTogglesOnEachHalfTurnAndByKeys()
    {
        Clouds clouds = Get<Clouds>("CloudPigStatue");
        Run("move 0 10 0");
        Tap("CloudPigStatue");
        // A quarter turn around the statue does not toggle the rain.
        Run("move 20 10 20", "wait 0.03");
        Assert.False(clouds.RainOn);
        Run("move 0 10 40", "wait 0.03");
        // A half turn starts the rain with thunder and a fresh session below 0.05 seconds.
        Assert.True(clouds.RainOn && clouds.thunder.isPlaying);
        Assert.True(clouds.RainSession < 0.05f);
        Run("move 0 10 0", "wait 0.03");
        Assert.False(clouds.RainOn);
        // The keys switch the rain on and off whatever the camera position.
        Run("key Alpha1");
        Assert.True(clouds.RainOn);
        Run("key Alpha2");
        Assert.False(clouds.RainOn);
    }

    [Theory]
    [InlineData(0, 2, 2, 0.9f)]
    [InlineData(40, 0, 1, 0.8f)]
    [InlineData(96.4f, 0, 0, 0.108f)]
    public void LightmapPairAndBlendFollowPercent(float percent, int first, int second, float blend)
    {
        LightMapManager light = Get<LightMapManager>("TutorialPigStatue");
        // Percent is written directly, and one frame updates the pair. For example, with percent
        // 40 the stage is (100 - 40) / 100 * 3 - 1 = 0.8, which falls between maps 0 and 1 with a
        // blend of 0.8.
        light.percent = percent;
        Run("wait 0.03");
        Assert.Equal(new Vector2(first, second).ToString(), light.currentMaps.ToString());
        Near(blend, light.percentBetween);
    }

    [Fact]
    public void LightShaftsAndColoursEitherSideOfTimeOfDayZero()
    {
        LightMapManager light = Get<LightMapManager>("TutorialPigStatue");
        Material shafts = Get<Renderer>("LightShafts").material;
        Run("move 0 10 -40");
        Tap("TutorialPigStatue");
        Run("move 10 10 -30.5", "wait 0.03");
        // One unit either side of this spot, the shaft alpha changes only from 0.57 to 0.58, so it
        // stays continuous across time of day zero.
        Near(0.57f, shafts.GetColor("_TintColor").a, 0.01f);
        Run("move 10 10 -29.5", "wait 0.03");
        Near(0.58f, shafts.GetColor("_TintColor").a, 0.01f);
        Run("move 0 10 -20", "wait 0.03");
        // At (0, 10, -20) the time of day is -1. The shafts drop to 0.2 and fog and ambient take
        // the index 1 colours.
        Near(-1, light.getTimeOfDay());
        Near(0.2f, shafts.GetColor("_TintColor").a);
        Assert.Equal(light.fogColor[1].ToString(), RenderSettings.fogColor.ToString());
        Assert.Equal(light.ambientColor[1].ToString(), RenderSettings.ambientLight.ToString());
    }

    static FlowState Stage()
    {
        // State is a private field of the Waterfall singleton, so it is read through reflection.
        return (FlowState)typeof(Waterfall).GetField("State", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Waterfall.Instance);
    }

    // Sets what Clouds holds of the rain, then runs a frame.
    static FlowState Rain(bool on, float session, float last)
    {
        // Setting all three fields before the frame lets Waterfall see a full rain state at once.
        Clouds.Instance.RainOn = on;
        Clouds.Instance.RainSession = session;
        Clouds.Instance.RainLast = last;
        Run("wait 0.03");
        return Stage();
    }

    [Fact]
    public void PuddleLingersLongerAfterAWaterfallThanAfterAPiddleThenDrains()
    {
        Water top = Get<Water>("WaterTop");
        Run("wait 0.03");
        // Rain with a session of 0 gives a piddle, and a 31 second session gives a puddle that
        // starts the top water.
        Assert.Equal(FlowState.Piddle, Rain(true, 0, 0));
        Assert.Equal(FlowState.Puddle, Rain(true, 31, 0));
        Assert.Equal(WaterfallState.Enter, top.State);
        // Once dry, a puddle lasts until RainLast passes 60: it is still a puddle at 59 and has
        // fallen back to a piddle by 61.
        Assert.Equal(FlowState.Puddle, Rain(false, 31, 59));
        Assert.Equal(FlowState.Piddle, Rain(false, 31, 61));
        Assert.Equal(WaterfallState.Exit, top.State);
        // Rain first re-enters the puddle stage, so the 46 second session steps up from a puddle
        // to a waterfall.
        Rain(true, 31, 0);
        Assert.Equal(FlowState.Waterfall, Rain(true, 46, 0));
        // A waterfall lasts until about 120 dry seconds, then stays a puddle until about 180, then
        // becomes a piddle.
        Assert.Equal(FlowState.Waterfall, Rain(false, 46, 119));
        Assert.Equal(FlowState.Puddle, Rain(false, 46, 121));
        Assert.Equal(FlowState.Puddle, Rain(false, 46, 170));
        Assert.Equal(FlowState.Piddle, Rain(false, 46, 181));
        Assert.Equal(WaterfallState.Exit, top.State);
    }

    [Fact]
    public void KeysForceTheStagesAndTheWatersFollow()
    {
        Water top = Get<Water>("WaterTop"), middle = Get<Water>("WaterMiddle");
        // Alpha4 forces the stage in which the middle water enters. Half a second in, its _Min is
        // near 0.5, and it is flowing 1.1 seconds in.
        Run("key Alpha4", "wait 0.5");
        Assert.Equal(WaterfallState.Enter, middle.State);
        Near(0.5f, middle.renderer.material.GetFloat("_Min"), 0.04f);
        Run("wait 0.6");
        Assert.Equal(WaterfallState.Flowing, middle.State);
        // Alpha3 forces a lower stage. The middle water exits, with _Max near 0.5 after half a
        // second, and the top water is already stopped.
        Run("key Alpha3", "wait 0.5");
        Assert.Equal(WaterfallState.Exit, middle.State);
        Near(0.5f, middle.renderer.material.GetFloat("_Max"), 0.04f);
        Assert.Equal(WaterfallState.Stopped, top.State);
    }

    [Fact]
    public void NoDustWhileItRains()
    {
        Tap("WindPigStatue");
        Run("wait 3", "key Alpha1");
        // A density of at least 0.25 would start at least one dust system, so only the rain keeps
        // them all stopped.
        Assert.True(Get<Dust>("DustContainer").getDensity() >= 0.25f);
        Assert.All(Get<Dust>("DustContainer").getDustArray(), d => Assert.False(d.GetComponent<ParticleSystem>().isPlaying));
    }

    [Fact]
    public void LosingTheTapDuringTheOutStepGoesBackToTheTapStep()
    {
        GUITexture screen = Get<GUITexture>("Tutorial");
        Run("wait 3", "look TutorialPigStatue", "wait 1.5", "move 0 10 -40", "wait 1.5");
        Tap("TutorialPigStatue");
        Run("wait 6");
        // The tutorial has reached the out step, screen 6.
        Assert.Equal("TutorialScreen6", screen.texture.name);
        // Tapping again clears the statue, which sends the tutorial back to the tap step, screen
        // 4. Tapping once more returns it to screen 6.
        Tap("TutorialPigStatue");
        Run("wait 1");
        Assert.Equal("TutorialScreen4", screen.texture.name);
        Tap("TutorialPigStatue");
        Run("wait 2");
        Assert.Equal("TutorialScreen6", screen.texture.name);
    }

    /// <summary>
    /// Counts every Dog in the scene.
    /// </summary>
    static int Dogs() { return Object.FindObjectsOfType(typeof(Dog)).Length; }

    [Fact]
    public void DogsComeFasterAndRunFasterFartherAway()
    {
        Run("move 20 4 14");
        Tap("WaterfallPigStatue");
        Run("wait 2");
        int near = Dogs();
        // At (20, 4, 14) the squared distance is 52, so the speed is 15 + 15 * (52 - 25) / 1575.
        Assert.All((Dog[])Object.FindObjectsOfType(typeof(Dog)), d => Near(15 + 15 * 27f / 1575, d.RunSpeed));
        Run("move 20 4 60", "wait 2");
        // Far from the statue, every dog runs at the top speed of 30.
        Assert.All((Dog[])Object.FindObjectsOfType(typeof(Dog)), d => Assert.Equal(30, d.RunSpeed));
        Assert.InRange(near, 5, 6);
        // Near the statue, five or six dogs come in two seconds. Far away, nine or ten more come
        // in the same time.
        Assert.InRange(Dogs() - near, 9, 10);
    }

    [Fact]
    public void RibbonMeshIsABandThatBulgesInTheMiddle()
    {
        Mesh mesh = Get<MeshFilter>("WindRibbon").mesh;
        Run("wait 0.03");
        int[] triangles = mesh.triangles;
        // The triangle count is 12 for the two end caps plus 24 for each of the 20 gaps between
        // columns, 492 in all.
        Assert.Equal(12 + 24 * 20, triangles.Length);
        // Each column holds four vertices. The first triangles close the end caps and then join
        // column 0 to column 1.
        Assert.Equal(new[] { 2, 1, 3, 2, 0, 1, 80, 83, 81, 80, 82, 83, 0, 5, 1, 0, 4, 5, 2, 4, 0 }, triangles.Take(21));
        Assert.Equal(new[] { 77, 83, 79, 77, 81, 83 }, triangles.Skip(triangles.Length - 6));
        Assert.Equal(new Vector3(0, -0.7071f, -0.7071f), mesh.normals[3]);
        Ribbon ribbon = Get<Ribbon>("WindRibbon");
        ribbon.RibbonLength = 0.5f;
        ribbon.Animate(0.1f, 0, 0, 0);
        Vector3[] vertices = mesh.vertices;
        // Animate with a RibbonLength of 0.5 gives an arc of 10 / 135 radians. The middle bulge is
        // that arc over half of 120 degrees, scaled by 50.
        float theta = 10f / 135, bulge = theta / (2.0943951f / 2) * 50;
        // The middle column, starting at vertex 40, spans radius 135 to 145 and stands 5 units
        // above and below the bulge.
        Near(new Vector3(0, bulge + 5, 135), vertices[40]);
        Near(new Vector3(0, bulge - 5, 145), vertices[43]);
        // At the end columns the bulge falls off by a Gaussian with a width of 0.25.
        float end = bulge * Mathf.Exp(-(theta * theta / 4) / (2 * 0.25f * 0.25f));
        Near(new Vector3(135 * Mathf.Sin(-theta / 2), end + 5, 135 * Mathf.Cos(-theta / 2)), vertices[0]);
    }

    [Fact]
    public void CloudShadowNeverWrapsTwiceInARow()
    {
        At("CloudShadow").position = new Vector3(60, 0.1f, 0);
        Run("wait 0.03");
        // On the frame after a wrap the shadow stays at -60. It wraps back to 60 only on the frame
        // after that.
        Run("wait 0.03");
        Near(new Vector3(-60, 0.1f, 0), Position("CloudShadow"));
        Run("wait 0.03");
        Near(new Vector3(60, 0.1f, 0), Position("CloudShadow"));
    }
}
