/*
 * Drives the Threading Level end to end. Each test first gets the base constructor's start and its
 * click on the level button. It then feeds text commands (click, touch, look, move, key, wait) and
 * reads components by object name to check the state they should reach. Many expected numbers come
 * from a squared camera-to-statue distance mapped linearly from 25..1600 onto a range, traced in
 * comments near the asserts. All tests share one static world, which is why the assembly turns off
 * parallel runs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One short test a job of jobs.md, through the example's levels and commands.</summary>
public class JobTests : Game
{
    [Fact]
    public void MainMenuButtonsLoadTheirLevels()
    {
        // The base constructor has already left the menu, so starting again brings the main menu
        // back before its buttons are tested.
        Commands.Start();
        GameObject menu = GameObject.Find("MainMenu");
        // A click at 100 300 hits no button, so the menu object must still exist afterwards.
        Run("click 100 300");
        // Unity's bool conversion on a GameObject is false once it is destroyed, which is how this
        // assert and the next tell whether a level load replaced the menu.
        Assert.True(menu);
        Run("click 320 100");
        Assert.False(menu);
        // The button at 320 100 reloads the main menu itself, so the old menu object is gone but
        // the level name is still MainMenu.
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Run("click 320 300");
        Assert.Equal("ThreadingLevel", Application.loadedLevelName);
    }

    [Fact]
    public void TappingAStatueActivatesIt()
    {
        Tap("WindPigStatue");
        // The tapped statue should be active, be the one recorded as
        // StatueTest.instance.ActiveStatue, and play both its own audio and the shared completion
        // sound.
        Statue wind = Get<Statue>("WindPigStatue");
        Assert.True(wind.IsActive);
        Assert.Same(wind, StatueTest.instance.ActiveStatue);
        Assert.True(wind.audio.isPlaying);
        Assert.True(Get<AudioSource>("CompletionSound").isPlaying);
        // Only the tapped statue changes: the other statue stays inactive.
        Assert.False(Get<Statue>("CloudPigStatue").IsActive);
    }

    [Fact]
    public void StatueSensedInViewOpensItsBeakAndActiveStatueBurns()
    {
        Statue wind = Get<Statue>("WindPigStatue");
        // The rotation is kept so the test can later check that the statue turned more than one
        // degree while it was in view.
        Quaternion before = wind.transform.rotation;
        // Looking at the statue for a second without tapping only makes it sensed. The beak opens
        // and the volume rises into 0.8..0.84, but the statue is not yet active.
        Run("look WindPigStatue", "wait 1");
        Assert.True(wind.IsVisible);
        Assert.True(wind.GetComponentInChildren<Animation>().IsPlaying("beak_open"));
        Assert.InRange(wind.audio.volume, 0.8f, 0.84f);
        Assert.True(Degrees(before, wind.transform.rotation) > 1);
        // LeftShift activates the statue currently sensed, with no tap needed.
        Run("key LeftShift");
        Assert.True(wind.IsActive);
        Assert.True(At("WindPigStatue").FindChild("Fire").GetComponent<ParticleSystem>().isPlaying);
        // At the starting daytime position, the day music is unmuted at priority 255 while the
        // off-day music stays muted.
        Assert.False(wind.onDayMusic.mute);
        Assert.Equal(255, wind.onDayMusic.priority);
        Assert.True(wind.offDayMusic.mute);
        // A second LeftShift deactivates the statue, and looking away stops it being sensed. The
        // beak closes, the fire stops and the day music is muted again.
        Run("key LeftShift", "look WorldCenter", "wait 0.1");
        Assert.False(wind.IsVisible);
        Assert.True(wind.GetComponentInChildren<Animation>().IsPlaying("beak_close"));
        Assert.False(At("WindPigStatue").FindChild("Fire").GetComponent<ParticleSystem>().isPlaying);
        Assert.True(wind.onDayMusic.mute);
        // Active again, then night falls: only the night pair plays.
        Run("key LeftShift", "move 0 10 -20", "wait 0.1");
        Assert.True(wind.onDayMusic.mute);
        Assert.False(wind.onNightMusic.mute);
    }

    [Fact]
    public void WindStrengthFollowsDistanceAndPushesBodies()
    {
        Tap("WindPigStatue");
        // The camera waits 3 seconds here so the strength has time to settle at the value for this
        // distance.
        Run("move -20 10 -30", "wait 3");
        Wind wind = Get<Wind>("WindPigStatue");
        // Squared distance 1000 of 25..1600: 20 + 15 * 975 / 1575.
        Near(29.286f, wind.Strength, 0.1f);
        // getStrength is Strength scaled down by 35, so 29.286 gives about 0.837.
        Near(wind.Strength / 35, wind.getStrength());
        Vector3 velocity = Get<Rigidbody>("Cloud0").velocity;
        // The pushed cloud body is expected to end with a z velocity of exactly 25 and a negative
        // x velocity between -25 and -1.
        Assert.Equal(25, velocity.z);
        Assert.InRange(velocity.x, -25, -1);
    }

    [Fact]
    public void WindmillsSpinIdleThenWithTheWind()
    {
        Run("wait 1");
        // After one second of idle spin, the windmill's up axis has tilted 30 degrees toward -x
        // (sin 30 = 0.5, cos 30 = 0.866). The broken windmill's forward axis has turned 30 degrees
        // about y toward +x.
        Near(new Vector3(-0.5f, 0.866f, 0), At("Windmill").up);
        Near(new Vector3(0.5f, 0, 0.866f), At("BrokenWindmill").forward);
        Tap("WindPigStatue");
        Quaternion before = At("Windmill").rotation;
        Run("wait 0.03");
        // One frame of 1/30 s should turn the windmill by getStrength * 300 degrees a second,
        // divided by 30. For example, a strength of 0.8 gives 8 degrees.
        Near(Get<Wind>("WindPigStatue").getStrength() * 300 / 30, Degrees(before, At("Windmill").rotation), 0.01f);
    }

    [Fact]
    public void CloudsFollowDistanceAndKeysBringRain()
    {
        Tap("CloudPigStatue");
        Run("wait 3");
        Clouds clouds = Get<Clouds>("CloudPigStatue");
        // Three seconds at the tapped distance bring Percent to nearly 1.
        Assert.InRange(clouds.Percent, 0.99f, 1);
        // The number of active clouds is the floor of 4 * Percent. For example, 0.995 gives 3 and
        // 1 gives 4.
        Assert.Equal((int)(4 * clouds.Percent), clouds.clouds.Count(c => c.active));
        // Alpha1 starts rain whatever the distance.
        Run("key Alpha1", "wait 2");
        Assert.True(clouds.RainOn);
        Assert.True(clouds.thunder.isPlaying && Get<AudioSource>("RainSound").isPlaying && Get<ParticleSystem>("RainSplatter").isPlaying);
        // After 2 seconds of rain, both RainSession and Wetness read about 2, so both count
        // seconds of rain.
        Near(2, clouds.RainSession, 0.05f);
        Near(2, clouds.Wetness, 0.05f);
        Assert.InRange(Get<Renderer>("RainSheet").material.color.a, 0.3f, 0.45f);
        float last = clouds.RainLast;
        // Alpha2 stops the rain. RainLast then grows by one each second the ground stays dry.
        Run("key Alpha2", "wait 1");
        Assert.False(Get<AudioSource>("RainSound").isPlaying || Get<ParticleSystem>("RainSplatter").isPlaying);
        Near(last + 1, clouds.RainLast, 0.05f);
    }

    [Fact]
    public void CloudShadowSendsItsCentreAndWraps()
    {
        Transform camera = At("ARCamera");
        // The shadow is put at x = 60 so that the next frame carries it across to -60.
        At("CloudShadow").position = new Vector3(60, 0.1f, 0);
        Run("wait 0.03");
        Near(new Vector3(-60, 0.1f, 0), At("CloudShadow").position);
        Vector4 centre = At("CloudShadow").FindChild("Cloud").renderer.material.GetVector("_CenterPoint");
        // The shader centre is the shadow's position from before the wrap, taken relative to the
        // camera and turned into camera space.
        Near(camera.InverseTransformDirection(new Vector3(60, 0.1f, 0) - camera.position), new Vector3(centre.x, centre.y, centre.z));
    }

    [Fact]
    public void LightMapManagerFollowsDistance()
    {
        LightMapManager light = Get<LightMapManager>("TutorialPigStatue");
        Run("wait 0.03");
        // The map names differ only after their first 12 characters. The endings show three stages
        // with two maps each.
        Assert.Equal(new[] { "0-0", "0-1", "1-0", "1-1", "2-0", "2-1" }, light.maps.Select(m => m.name.Substring(12)));
        Run("move 0 10 -40");
        Tap("TutorialPigStatue");
        Run("wait 4");
        // Squared distance 200: 100 * 175 / 1575, so stage (100 - 11.1) / 100 * 3 - 1 = 1.67.
        Near(11.11f, light.percent, 0.01f);
        // Stage 1.67 lies between maps 1 and 2. Its fraction 0.67 is percentBetween.
        Assert.Equal(new Vector2(1, 2).ToString(), light.currentMaps.ToString());
        Near(0.667f, light.percentBetween);
        // Fog and ambient light take the colours at index 2 for this stage, and the light shafts
        // are fully transparent.
        Assert.Equal(light.fogColor[2].ToString(), RenderSettings.fogColor.ToString());
        Assert.Equal(light.ambientColor[2].ToString(), RenderSettings.ambientLight.ToString());
        Assert.Equal(0, Get<Renderer>("LightShafts").material.GetColor("_TintColor").a);
    }

    [Fact]
    public void LightMapedBlendsTheManagersMapsAndClipsWhileAStatueIsActive()
    {
        Run("wait 0.03");
        Material material = Get<Renderer>("Island1").material;
        Assert.Equal("DiffuseLightMapBlendingCut", material.shader.name);
        // At the start both lightmap slots hold the same map and the blend is 0.9. This is the
        // same pair and blend as percent 0 in LightmapPairAndBlendFollowPercent.
        Assert.Equal("LightmapFar-2-1", material.GetTexture("_LightMap").name);
        Assert.Equal("LightmapFar-2-1", material.GetTexture("_LightMap2").name);
        Near(0.9f, material.GetFloat("_BlendVal"));
        Assert.Equal(1, material.GetFloat("_Intensity"));
        Assert.Equal(0, material.GetFloat("_DoClip"));
        Tap("WindPigStatue");
        Run("wait 0.03");
        // Once any statue is active, the island clips with a 15 unit cut radius around the
        // camera-to-statue line.
        Assert.Equal(1, material.GetFloat("_DoClip"));
        Assert.Equal(15, material.GetFloat("_CutRadius"));
        Near(Vector3.Distance(Position("WindPigStatue"), Position("ARCamera")), material.GetFloat("_CamToStatueDistance"));
    }

    [Fact]
    public void LightMapLoaderLoadsItsLightmapOnce()
    {
        // Requested on the first frame, set once the request is done.
        Run("wait 0.1");
        Material material = Get<Renderer>("FarIsland").material;
        Assert.Equal("LightmapFar-0", material.GetTexture("_LightMap").name);
        // Clearing the texture and waiting shows the loader does not set it a second time.
        material.SetTexture("_LightMap", null);
        Run("wait 0.1");
        Assert.Null(material.GetTexture("_LightMap"));
    }

    [Fact]
    public void LightModifierSetsIntensityByDistance()
    {
        // This is the same spot as in LightMapManagerFollowsDistance, where the squared distance
        // is 200.
        Run("move 0 10 -40");
        Tap("TutorialPigStatue");
        // 0.5 + 1.5 * (200 - 25) / 1575.
        Near(0.6667f, Get<Light>("Sun").intensity);
    }

    [Fact]
    public void BayzrLazrCutsTowardTheWaterfallStatue()
    {
        Run("move 5 5 5", "wait 0.03");
        Material material = Get<Renderer>("WaterfallCliff").material;
        Vector4 camera = material.GetVector("_CamPos");
        Near(new Vector3(5, 5, 5), new Vector3(camera.x, camera.y, camera.z));
        Vector4 direction = material.GetVector("_CamToStatueVec");
        // The camera is at (5, 5, 5), so the offset (15, -5, 15) places the waterfall statue at
        // (20, 0, 20). The shader gets both its normalized direction and its length.
        Near(new Vector3(15, -5, 15).normalized, new Vector3(direction.x, direction.y, direction.z));
        Near(new Vector3(15, -5, 15).magnitude, material.GetFloat("_CamToStatueDistance"));
        Assert.Equal(15, material.GetFloat("_CutRadius"));
        Assert.Equal(1, material.GetFloat("_DoClip"));
    }

    [Fact]
    public void BeamScrollsHalfATextureASecond()
    {
        Run("wait 0.03");
        float start = Get<Renderer>("LightBeam").material.mainTextureOffset.y;
        Run("wait 1");
        // The beam's texture offset falls by 0.5 every second.
        Near(start - 0.5f, Get<Renderer>("LightBeam").material.mainTextureOffset.y);
    }

    [Fact]
    public void DustPlaysByDensity()
    {
        Dust dust = Get<Dust>("DustContainer");
        Run("wait 1");
        // With no statue active, the density is too low for even one dust system to play.
        Assert.All(dust.getDustArray(), d => Assert.False(d.GetComponent<ParticleSystem>().isPlaying));
        Tap("WindPigStatue");
        Run("wait 3");
        int count = (int)(4 * dust.getDensity());
        Assert.True(count >= 1);
        // The first floor(4 * density) systems play, in array order, and the rest stay stopped.
        // For example, a density of 0.6 gives 2, so the pattern is true, true, false, false.
        Assert.Equal(Enumerable.Range(0, 4).Select(i => i < count), dust.getDustArray().Select(d => d.GetComponent<ParticleSystem>().isPlaying));
    }

    [Fact]
    public void DogsRunFromTheSpawnerAndGo()
    {
        Tap("WaterfallPigStatue");
        Run("wait 1");
        Dog[] dogs = (Dog[])Object.FindObjectsOfType(typeof(Dog));
        // One second after the tap, four to six dogs exist. All run at 30, the top speed, and sit
        // at x beyond 20 on the line z = 30.
        Assert.InRange(dogs.Length, 4, 6);
        Assert.All(dogs, d => Assert.Equal(30, d.RunSpeed));
        Assert.All(dogs, d => Assert.True(d.transform.position.x > 20 && d.transform.position.z == 30));
        // The second tap deactivates the statue.
        Tap("WaterfallPigStatue");
        Run("wait 5.1");
        Assert.Empty(Object.FindObjectsOfType(typeof(Dog)));
        // After 5.1 seconds every dog is gone. The spawner's private dogs list, read through
        // reflection, is empty as well.
        Assert.Empty((System.Collections.IList)typeof(DogSpawner).GetField("dogs", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Get<DogSpawner>("WaterfallPigStatue")));
    }

    [Fact]
    public void BirdFliesAlongItsNodesAndStopsAtTheLast()
    {
        // No step is longer than flySpeed a second, also where it takes the next node.
        for (int i = 0; i < 360; i++)
        {
            Vector3 before = Position("Bird");
            Run("wait 0.03");
            // Each wait of 0.03 is one 1/30 s frame, so at flySpeed 5 a step may be at most 5/30.
            Assert.True(Vector3.Distance(before, Position("Bird")) <= 5 / 30f + 1e-4f);
        }
        Vector3 stop = Position("Bird");
        // After 360 frames, about 12 seconds, the bird must be within one unit of the last node. A
        // further second must leave it exactly where it stopped.
        Assert.True(Vector3.Distance(stop, Position("Node2")) <= 1);
        Run("wait 1");
        Assert.Equal(stop, Position("Bird"));
    }

    [Fact]
    public void RainBringsPuddleAndWaterfallThenTheyDryUp()
    {
        Water top = Get<Water>("WaterTop"), middle = Get<Water>("WaterMiddle"), low = Get<Water>("WaterLow");
        // Each half-turn around the cloud statue toggles the rain.
        Run("move 0 10 0");
        // The camera stands at (0, 10, 0) when the tap is made, so the later move to (0, 10, 40)
        // counts as a half turn and starts the rain.
        Tap("CloudPigStatue");
        Run("move 0 10 40", "wait 32");
        Assert.Equal(WaterfallState.Flowing, top.State);
        // After 32 seconds of rain the top water flows, but the middle one has not started.
        Assert.Equal(WaterfallState.Stopped, middle.State);
        Assert.True(Get<AudioSource>("WaterfallSound").isPlaying);
        Run("wait 17");
        // By 49 seconds of rain the middle and low waters flow too, and the low water's _Min has
        // reached 0.
        Assert.Equal(WaterfallState.Flowing, middle.State);
        Assert.Equal(WaterfallState.Flowing, low.State);
        Assert.True(Get<AudioSource>("WaterfallSound").isPlaying);
        Assert.Equal(0, low.renderer.material.GetFloat("_Min"));
        // Moving back is another half turn, which stops the rain. After 123 dry seconds the lower
        // waters have drained while the top still flows.
        Run("move 0 10 0", "wait 123");
        Assert.Equal(WaterfallState.Stopped, middle.State);
        Assert.Equal(WaterfallState.Stopped, low.State);
        Assert.Equal(0, low.renderer.material.GetFloat("_Max"));
        Assert.Equal(WaterfallState.Flowing, top.State);
        Run("wait 60");
        // Sixty seconds later the top water stops as well, and the waterfall sound goes silent.
        Assert.Equal(WaterfallState.Stopped, top.State);
        Assert.False(Get<AudioSource>("WaterfallSound").isPlaying);
    }

    [Fact]
    public void MusicFollowsWindAndTimeOfDay()
    {
        GameObject crickets = GameObject.Find("Crickets");
        Run("wait 0.1");
        // At the start no wind plays. The wind statue's day music is at full volume and its night
        // music is silent, and the crickets are off.
        Assert.False(Get<AudioSource>("WindSound").isPlaying);
        Assert.Equal(1, Get<AudioSource>("WindPigStatueOnDayMusic").volume);
        Assert.Equal(0, Get<AudioSource>("WindPigStatueOnNightMusic").volume);
        Assert.False(crickets.active);
        Tap("WindPigStatue");
        Run("wait 2", "move 0 10 -40");
        Assert.True(Get<AudioSource>("WindSound").isPlaying);
        // Tapping the tutorial statue makes it the active statue. The wind statue's music volumes
        // must still follow the night position after that.
        Tap("TutorialPigStatue");
        Run("move 0 10 -20", "wait 0.03");
        Assert.Equal(0, Get<AudioSource>("WindPigStatueOnDayMusic").volume);
        Assert.Equal(1, Get<AudioSource>("WindPigStatueOnNightMusic").volume);
        Assert.True(crickets.active);
    }

    [Fact]
    public void WindRibbonFansOutToTheWindsStrength()
    {
        Run("wait 0.03");
        Mesh mesh = Get<MeshFilter>("WindRibbon").mesh;
        // The ribbon mesh has 84 vertices, 21 columns of four.
        Assert.Equal(84, mesh.vertices.Length);
        Tap("WindPigStatue");
        Run("wait 6");
        // The first vertex lies at x = 135 * sin(-theta / 2), so its angle is recovered as -2 *
        // asin(x / 135).
        float theta = -2 * (float)System.Math.Asin(mesh.vertices[0].x / 135);
        // The fan angle should be Strength / 100 of 2.0944 radians (120 degrees). For example, a
        // strength of 29.3 gives about 0.61 radians.
        Near(Get<Wind>("WindPigStatue").Strength / 100 * 2.0944f, theta, 0.03f);
        Assert.True(GameObject.Find("WindRibbonIcon"));
    }

    [Fact]
    public void StatueRingDrawsWhileActiveAndClears()
    {
        Run("move 0 10 -40");
        Tap("TutorialPigStatue");
        LineRenderer circle = Get<LineRenderer>("TutorialPigStatue");
        Assert.True(Get<ParticleSystem>("TargetParticles").isPlaying);
        // The ring has 13 points. The first sits at radius 4, turned 20 degrees from +z toward +x.
        Assert.Equal(13, circle.positions.Length);
        Near(new Vector3(4 * Mathf.Sin(20 * Mathf.Deg2Rad), 0, 4 * Mathf.Cos(20 * Mathf.Deg2Rad)), circle.positions[0]);
        Near(new Vector3(0, 0, -30) + new Vector3(0, 5, -10).normalized * 10, Get<LineRenderer>("LineToCam").positions[1]);
        Near(new Vector3(0, 0, -30) + new Vector3(0, 120, 10).normalized * 15, Get<LineRenderer>("LineToTarget").positions[1]);
        // A second tap deactivates the statue. The particles stop, and every ring and line point
        // is set back to zero.
        Tap("TutorialPigStatue");
        Assert.False(Get<ParticleSystem>("TargetParticles").isPlaying);
        Assert.All(circle.positions.Concat(Get<LineRenderer>("LineToCam").positions), p => Assert.Equal(Vector3.zero, p));
    }

    [Fact]
    public void TutorialGuidesThroughEveryStepAndRemovesItself()
    {
        GameObject tutorial = GameObject.Find("Tutorial"), block = GameObject.Find("TutorialBlock");
        Run("wait 3", "look TutorialPigStatue", "wait 1.5");
        Assert.Equal("TutorialScreen2", Get<GUITexture>("Tutorial").texture.name);
        Run("move 0 10 -40", "wait 1.5");
        Assert.Equal("TutorialScreen4", Get<GUITexture>("Tutorial").texture.name);
        Tap("TutorialPigStatue");
        // This series of moves, waits and keys walks the remaining tutorial steps.
        Run("wait 4", "move 0 10 -62", "wait 3", "move 0 10 -10", "wait 10", "key Alpha1", "wait 13", "move 20 10 60");
        Tap("TutorialPigStatue");
        Run("key Alpha2", "wait 5");
        // Once the tutorial is done, it destroys itself and hides the block. It moves its statue
        // to (20, 0, 0) and removes the tutorial cloud.
        Assert.False(tutorial);
        Assert.False(block.active);
        Assert.Equal(new Vector3(20, 0, 0), Position("TutorialPigStatue"));
        Assert.Null(GameObject.Find("TutorialCloud0"));
    }

    [Fact]
    public void TutorialPagesTurnByTouchAndKeys()
    {
        Renderer pages = Get<Renderer>("TutorialPages");
        // A touch on the right side of the screen turns forward, from page 0 to page 1.
        Run("wait 0.03", "touch 500 240");
        Assert.Equal("TutorialPage1", pages.material.mainTexture.name);
        // A touch on the left turns back to page 0. Key A on page 0 then stays on page 0.
        Run("touch 100 240", "key A");
        Assert.Equal("TutorialPage0", pages.material.mainTexture.name);
        Run("key B", "key B");
        Assert.Equal("TutorialPage2", pages.material.mainTexture.name);
        // Key B on the last page removes the pages object.
        Run("key B");
        Assert.False(pages);
    }

    [Fact]
    public void LandmassesMoveTheTutorialStatueOnce()
    {
        Run("wait 0.03");
        // setReadyToMove(true) allows the move, which happens on the next frame.
        Get<LandmassesMover>("TutorialPigStatue_Location").setReadyToMove(true);
        Run("wait 0.03");
        foreach (string name in new[] { "TutorialPigStatue", "TutorialPigBlocker", "TutorialPigCollider" })
            Assert.Equal(new Vector3(20, 0, 0), Position(name));
        // The move also removes the shelf and the tutorial block.
        Assert.Null(GameObject.Find("DD_TutorialShelf"));
        Assert.Null(GameObject.Find("TutorialBlock"));
        // The statue is put back by hand. It stays put, so the move does not repeat.
        At("TutorialPigStatue").position = Vector3.zero;
        Run("wait 0.03");
        Assert.Equal(Vector3.zero, Position("TutorialPigStatue"));
    }

    [Fact]
    public void PlantsGrowOnceTheGroundIsWet()
    {
        Run("key Alpha1", "wait 9.5");
        // After 9.5 seconds of rain the shrub is not yet idle. By 10.1 seconds the flower, the
        // shrub and the tree all are.
        Assert.False(Get<Animation>("Shrub0").IsPlaying("idle"));
        Run("wait 0.6");
        foreach (string plant in new[] { "Flower0", "Shrub0", "Tree0" }) Assert.True(Get<Animation>(plant).IsPlaying("idle"));
        // getShrubObjects holds exactly the one shrub.
        Assert.Equal(new[] { GameObject.Find("Shrub0") }, Get<Vegetation>("VegEvolution").getShrubObjects());
    }

    [Fact]
    public void InstaGrowPosesPlantsGrownOrNot()
    {
        Run("wait 0.03");
        // The first pose leaves the tree's grow clip at 60 seconds and the shrub's at 0, still
        // playing.
        Assert.Equal(60, Get<Animation>("Tree0")["tree_grow"].time);
        Assert.Equal(0, Get<Animation>("Shrub0")["shrub_grow"].time);
        Assert.True(Get<Animation>("Shrub0").IsPlaying("shrub_grow"));
        InstaGrow grow = Get<InstaGrow>("InstaGrow");
        // Changing the flags is enough for the next frame to pose again. The flower moves to 30
        // and the tree back to 0, and the shrub is held at 70 with speed 0.
        grow.growFlowers = grow.growShrubs = true;
        grow.growTrees = false;
        Run("wait 0.03");
        Assert.Equal(30, Get<Animation>("Flower0")["flower_grow"].time);
        Assert.Equal(0, Get<Animation>("Tree0")["tree_grow"].time);
        Assert.Equal(70, Get<Animation>("Shrub0")["shrub_grow"].time);
        Assert.Equal(0, Get<Animation>("Shrub0")["shrub_grow"].speed);
    }

    [Fact]
    public void FlowerIsBornAtStart()
    {
        Run("wait 0.03");
        Assert.True(Get<Animation>("FlowerBirth").IsPlaying("birth"));
    }

    [Fact]
    public void ReticleStaysAtTheScreenCentre()
    {
        Run("move 10 10 10", "look Bird", "wait 0.03");
        Transform camera = At("ARCamera");
        // The reticle sits 17 units along the camera's forward axis, wherever the camera is
        // turned.
        Near(camera.position + camera.forward * 17, Position("Reticle"));
    }

    [Fact]
    public void MountainMovesAndTurns()
    {
        Run("wait 1");
        Near(new Vector3(0, -4, 80), Position("Mountain"));
        // After one second the mountain has moved to (0, -4, 80) and turned by about one degree.
        Near(1, Degrees(Quaternion.identity, At("Mountain").rotation), 0.02f);
    }

    [Fact]
    public void SunBeamsOrbitAboutWorldUp()
    {
        Run("wait 1");
        // After one second Beam0 sits at radius 5 and 20 degrees about world up, at height 30.
        // Beam1's tint alpha follows 5 * sin(time / 2).
        Near(new Vector3(5 * Mathf.Cos(20 * Mathf.Deg2Rad), 30, -5 * Mathf.Sin(20 * Mathf.Deg2Rad)), Position("Beam0"));
        Near(5 * Mathf.Sin(Time.time / 2), Get<Renderer>("Beam1").material.GetColor("_TintColor").a);
    }

    [Fact]
    public void SwirlSpinsAboutItsAxis()
    {
        Run("wait 1");
        // After one second the swirl's forward axis has turned one radian about y.
        Near(new Vector3(Mathf.Sin(1), 0, Mathf.Cos(1)), At("Swirl").forward);
    }

    [Fact]
    public void FlashIsHiddenAfterATenthOfASecond()
    {
        Run("wait 0.05");
        // The flash is still drawn at 0.05 seconds and hidden by 0.15 seconds.
        Assert.True(Get<Renderer>("Flash").enabled);
        Run("wait 0.1");
        Assert.False(Get<Renderer>("Flash").enabled);
    }

    [Fact]
    public void GizmosAreDrawnForTheSelectedObject()
    {
        // Output captures the console while the gizmos command prints each Gizmos call made for
        // the named object.
        string dust = Output("gizmos DustContainer");
        Assert.Contains("Gizmos.DrawLine (0, -6, 0) (0, 6, 0) RGBA(0, 1, 0, 1)", dust);
        Assert.Contains("Gizmos.DrawLine (0, 0, 0) (2, 0, 0) RGBA(1, 0, 0, 1)", dust);
        string vegetation = Output("gizmos VegEvolution");
        Assert.Contains("Gizmos.DrawCube (0, 0, 0) (1, 1, 1) RGBA(1, 1, 1, 1)", vegetation);
        Assert.Contains("Gizmos.DrawLine (0, 0, 0) (0, 0, 2) RGBA(0, 0, 1, 1)", vegetation);
    }
}
