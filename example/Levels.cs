/*
 * Register hands the engine two named builders, MainMenu at index 0 and ThreadingLevel at index 1,
 * and the engine runs one of them after clearing the previous level. Each builder creates
 * GameObjects through Make, which sets the name, position, optional tag and optional parent, then
 * adds components and fills their public fields directly. The small helpers add components to an
 * object and return the object or the new component, so calls can nest: Collide puts the object on
 * StatueLayer with a sphere collider, Body adds a Rigidbody, Art adds a Renderer with a 1x1
 * texture named after the object, and Animated adds an Animation with empty clips. Order inside
 * BuildThreadingLevel matters where a later step looks up an earlier object by name, as with
 * WorldCenter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds the two levels in code, as the scene files would: the objects that the scripts look up by
/// name or tag, the Inspector values they need, and blank placeholder art.
/// </summary>
public static class Levels
{
    /// <summary>
    /// Layer 8 is shared by the statue colliders made in Collide and by the masks of StatueTest and
    /// Statue, so those masks only see statue colliders.
    /// </summary>
    public const int StatueLayer = 8;

    public static void Register()
    {
        // The argument order sets the level indices: LoadLevel(0) builds MainMenu and LoadLevel(1)
        // builds ThreadingLevel, which is the index given to the menu below.
        Engine.SetLevels(new KeyValuePair<string, Action>("MainMenu", BuildMainMenu),
                         new KeyValuePair<string, Action>("ThreadingLevel", BuildThreadingLevel));
    }

    static void BuildMainMenu()
    {
        // The MainCamera tag is what Camera.main looks for, and Commands.PrintLevel relies on
        // Camera.main to notice that a new level has loaded.
        Make("Main Camera", new Vector3(0, 1, -10), "MainCamera").AddComponent<Camera>();
        MainMenu menu = Make("MainMenu", Vector3.zero).AddComponent<MainMenu>();
        // These are indices into the list given in Register: 1 is ThreadingLevel, and 0 points
        // back at this menu.
        menu.ThreadingLevelIndex = 1;
        menu.EnemyDemoIndex = 0;
    }

    static void BuildThreadingLevel()
    {
        // Commands finds this object by the name ARCamera for its move and look commands, so the
        // name has to stay as it is.
        GameObject camera = Make("ARCamera", new Vector3(0, 20, -60), "MainCamera");
        camera.AddComponent<Camera>();
        StatueTest tapper = camera.AddComponent<StatueTest>();
        tapper.completionSound = Make("CompletionSound", Vector3.zero);
        tapper.completionSound.AddComponent<AudioSource>();
        // 1 << 8 = 256 sets only the bit for StatueLayer, the layer that Collide puts the statue
        // colliders on.
        tapper.mask = 1 << StatueLayer;
        // WorldCenter is made here and found again by name further down for the cloud shadow, so
        // it must exist before that lookup.
        camera.transform.LookAt(Make("WorldCenter", Vector3.zero).transform);

        // The statues. The tutorial statue stands on its shelf until the landmasses move it.
        GameObject tutorialPig = MakeStatue("TutorialPigStatue", new Vector3(0, 0, -30), Statue.StatueType.TUTORIAL_STATUE,
            Collide(Make("TutorialPigCollider", new Vector3(0, 0, -30)), 3));
        // With null passed, MakeStatue gives these statues a radius-3 collider on their own
        // object.
        GameObject windPig = MakeStatue("WindPigStatue", new Vector3(-20, 0, 0), Statue.StatueType.WIND_STATUE, null);
        GameObject cloudPig = MakeStatue("CloudPigStatue", new Vector3(0, 0, 20), Statue.StatueType.NOT_A_STATUE, null);
        GameObject waterfallPig = MakeStatue("WaterfallPigStatue", new Vector3(20, 0, 20), Statue.StatueType.WATERFALL_STATUE, null);
        Make("TutorialPigBlocker", new Vector3(0, 0, -30));
        Make("DD_TutorialShelf", new Vector3(0, -2, -30));

        // The light-map, light and ring components all sit on the tutorial statue, and their 5 to
        // 40 distance range is the same one given to Clouds and DogSpawner below.
        LightMapManager lightMaps = tutorialPig.AddComponent<LightMapManager>();
        lightMaps.intensity = 1;
        lightMaps.minDist = 5;
        lightMaps.maxDist = 40;
        lightMaps.numberOfMaps = 2;
        lightMaps.numberOfSets = 1;
        // Index 0 at dusk (time of day 0), 1 at night (-1), 2 at day (1).
        lightMaps.ambientColor = new[] { new Color(0.6f, 0.4f, 0.3f), new Color(0.1f, 0.1f, 0.3f), new Color(1, 1, 1) };
        // fogColor uses the same index order as ambientColor: dusk, night, day.
        lightMaps.fogColor = new[] { new Color(0.8f, 0.5f, 0.3f), new Color(0, 0, 0.2f), new Color(0.7f, 0.8f, 1) };
        lightMaps.lightShaftMaxA = 0.6f;
        lightMaps.lightShaftColor = new Color(1, 0.9f, 0.6f, 1);
        // The material comes from a placeholder renderer on a separate LightShafts object, so its
        // texture is a blank 1x1 named LightShafts.
        lightMaps.lightShaftMat = Art(Make("LightShafts", Vector3.zero)).material;

        LightModifier lightModifier = tutorialPig.AddComponent<LightModifier>();
        lightModifier.lights = new[] { Make("Sun", new Vector3(0, 50, 0)).AddComponent<Light>() };
        lightModifier.minIntensity = 0.5f;
        lightModifier.maxIntensity = 2;
        lightModifier.minDist = 5;
        lightModifier.maxDist = 40;

        tutorialPig.AddComponent<LineRenderer>();
        StatueRing ring = tutorialPig.AddComponent<StatueRing>();
        ring.goToTarget = Make("TargetParticles", Vector3.zero).AddComponent<ParticleSystem>();
        ring.lineToCam = Make("LineToCam", Vector3.zero).AddComponent<LineRenderer>();
        ring.lineToTarget = Make("LineToTarget", Vector3.zero).AddComponent<LineRenderer>();
        ring.segments = 12;
        ring.xradius = 4;
        ring.zradius = 4;
        ring.lineToCamLength = 10;
        ring.TargetLength = 15;

        windPig.AddComponent<Wind>();

        Clouds clouds = cloudPig.AddComponent<Clouds>();
        // i = 0..3 gives Cloud0 to Cloud3 at x = -30, -10, 10 and 30, all at height 25. Each one
        // gets a Rigidbody through Body.
        clouds.clouds = Enumerable.Range(0, 4).Select(i => Body(Make("Cloud" + i, new Vector3(-30 + 20 * i, 25, 10)))).ToArray();
        clouds.minDist = 5;
        clouds.maxDist = 40;
        clouds.thunder = Make("Thunder", Vector3.zero).AddComponent<AudioSource>();
        clouds.WindStatue = windPig;
        // The tags on these sound and effect objects are the exact strings that scripts look up,
        // so they are kept as written.
        Make("RainSplatter", Vector3.zero, "RainSplater").AddComponent<ParticleSystem>();
        // The alpha of 0 makes the rain sheet start fully transparent.
        Art(Make("RainSheet", new Vector3(0, 15, 20), "RainSheet")).material.color = new Color(1, 1, 1, 0);
        Make("RainSound", Vector3.zero, "RainSoundEffect").AddComponent<AudioSource>();

        DogSpawner dogs = waterfallPig.AddComponent<DogSpawner>();
        GameObject dog = Make("Dog", Vector3.zero);
        dog.AddComponent<Dog>();
        // Marking the dog as a prefab keeps it out of the level, so this template never runs
        // Update itself. Only copies made from it by Instantiate take part in the level.
        Engine.MakePrefab(dog);
        dogs.DogPrefab = dog;
        dogs.Spawner = Make("DogSpawnPoint", new Vector3(20, 0, 30)).transform;
        // A yaw of 90 degrees turns the spawn point's forward from +z to +x.
        dogs.Spawner.rotation = Quaternion.Euler(0, 90, 0);
        dogs.minDist = 5;
        dogs.maxDist = 40;

        // Waterfalls: the top water drives the two below it.
        Make("Waterfall", Vector3.zero).AddComponent<Waterfall>();
        Make("WaterfallSound", Vector3.zero, "WaterFallSoundEffect").AddComponent<AudioSource>();
        // All three waters share one position (see MakeWater). Only the top one has TopWaterfall
        // set.
        Water top = MakeWater("WaterTop", true), middle = MakeWater("WaterMiddle", false), low = MakeWater("WaterLow", false);
        // The links form a chain of top to middle to low. The low water's list stays empty.
        top.nextWaterFalls.Add(middle);
        middle.nextWaterFalls.Add(low);

        Make("MusicManager", Vector3.zero).AddComponent<MusicManager>().windStatue = windPig;
        Make("WindSound", Vector3.zero, "WindSoundEffect").AddComponent<AudioSource>();
        Make("Crickets", Vector3.zero, "CricketSoundEffect").AddComponent<AudioSource>();

        GameObject dustContainer = Make("DustContainer", Vector3.zero);
        Dust dust = dustContainer.AddComponent<Dust>();
        dustContainer.AddComponent<DustGizmo>();
        dust.windPig = windPig;
        dust.lightPig = tutorialPig;
        dust.cloudPig = cloudPig;
        // This makes Dust0 to Dust3 at x = -15, -5, 5 and 15, each tagged Dust.
        for (int i = 0; i < 4; i++) Make("Dust" + i, new Vector3(-15 + 10 * i, 1, -10), "Dust").AddComponent<ParticleSystem>();

        // Plants, with their grow and grown ("idle") clips.
        GameObject vegetation = Make("VegEvolution", Vector3.zero);
        vegetation.AddComponent<Vegetation>();
        vegetation.AddComponent<VegGizmo>();
        InstaGrow instaGrow = Make("InstaGrow", Vector3.zero).AddComponent<InstaGrow>();
        instaGrow.flowerGrow = Clip("flower_grow");
        instaGrow.shrubGrow = Clip("shrub_grow");
        instaGrow.treeGrow = Clip("tree_grow");
        instaGrow.growTrees = true;
        // This makes Flower0, Shrub0 and Tree0, each tagged with its own kind. Vegetation finds
        // them by those tags and cross-fades them to "idle", so every one needs that clip.
        foreach (string plant in new[] { "Flower", "Shrub", "Tree" }) Animated(Make(plant + "0", new Vector3(5, 0, 5), plant), "idle");
        // FlowerBirth has no tag, so Vegetation's tag searches never pick it up.
        Animated(Make("FlowerBirth", new Vector3(6, 0, 5)), "birth").gameObject.AddComponent<FlowerAnimation>();

        GameObject windmill = Make("Windmill", new Vector3(-25, 0, 5));
        windmill.AddComponent<Windmill>().windPig = windPig;
        BrokenWindmill broken = Make("BrokenWindmill", new Vector3(-25, 0, -5)).AddComponent<BrokenWindmill>();
        broken.windPig = windPig;
        broken.windSpeed = 300;
        broken.idleSpeed = 30;

        GameObject shadow = Body(Make("CloudShadow", new Vector3(0, 0.1f, 0)));
        // The Cloud art is a child of the shadow object and sits at the same position.
        Art(Make("Cloud", shadow.transform.position, null, shadow.transform));
        CloudShadow cloudShadow = shadow.AddComponent<CloudShadow>();
        // This finds the WorldCenter made near the top of this builder, so that object must still
        // be created earlier.
        cloudShadow.worldCenter = GameObject.Find("WorldCenter").transform;
        // The distance is stored squared: 50 * 50 = 2500.
        cloudShadow.wrapDistanceSquared = 50 * 50;

        for (int i = 0; i < 2; i++)
        {
            GameObject island = Make("Island" + i, new Vector3(-10 + 20 * i, -1, 0));
            // Island0 gets light-map index 0 and Island1 gets index 1. The same i is used as
            // ObjLightMap's lightMapNumber, at x = -10 and 10.
            Art(island).lightmapIndex = i;
            island.AddComponent<LightMaped>();
            island.AddComponent<ObjLightMap>().lightMapNumber = i;
        }
        Art(Make("FarIsland", new Vector3(0, -1, 60))).gameObject.AddComponent<LightMapLoader>();
        Art(Make("WaterfallCliff", new Vector3(20, 5, 25))).gameObject.AddComponent<BayzrLazr>();
        Art(Make("LightBeam", new Vector3(20, 10, 0))).gameObject.AddComponent<BeamScript>();
        Art(Make("Flash", Vector3.zero)).gameObject.AddComponent<DelayedDisable>();

        // This makes Node0 to Node2 at (0,15,0), (10,15,10) and (20,15,20). The next lines chain
        // them 0 to 1 to 2, and Node2 has no nextNode.
        Node[] nodes = Enumerable.Range(0, 3).Select(i => Make("Node" + i, new Vector3(10 * i, 15, 10 * i)).AddComponent<Node>()).ToArray();
        nodes[0].nextNode = nodes[1];
        nodes[1].nextNode = nodes[2];
        Bird bird = Make("Bird", new Vector3(-10, 15, 0)).AddComponent<Bird>();
        bird.nodes = nodes;
        bird.flySpeed = 5;
        bird.NodeThreshold = 1;
        bird.turnSpeed = 2;

        RibbonController ribbons = Make("Ribbons", Vector3.zero).AddComponent<RibbonController>();
        ribbons.cloudRibbon = MakeRibbon("CloudRibbon");
        ribbons.windRibbon = MakeRibbon("WindRibbon");
        ribbons.lightRibbon = MakeRibbon("LightRibbon");
        ribbons.LightStatue = tutorialPig;
        ribbons.WindStatue = windPig;
        ribbons.CloudStatue = cloudPig;

        GameObject tutorialObject = Make("Tutorial", Vector3.zero);
        Tutorial tutorial = tutorialObject.AddComponent<Tutorial>();
        // The GUITexture is on the Tutorial object itself, next to the Tutorial component.
        tutorial.tutorialObject = tutorialObject.AddComponent<GUITexture>();
        // There are 15 blank screens named TutorialScreen0 to TutorialScreen14, and 3 tutorial
        // clouds at x = -5 and 5... each has a Rigidbody.
        tutorial.TutorialScreens = Enumerable.Range(0, 15).Select(i => Blank("TutorialScreen" + i)).ToArray();
        tutorial.PositiveFeedback = new Texture[] { Blank("PositiveFeedback") };
        tutorial.TutorialClouds = Enumerable.Range(0, 2).Select(i => Body(Make("TutorialCloud" + i, new Vector3(-5 + 10 * i, 10, -30)))).ToArray();
        tutorial.closeDistance = 15;
        tutorial.outDistance = 30;
        tutorial.findDistance = 40;
        tutorial.beginningWait = 1;
        tutorial.strength = 300;
        tutorial.cloudsLife = 2;
        tutorial.endOpacity = 1;
        tutorial.timeToFade = 0.25f;
        tutorial.waitForSeconds = 0.25f;
        tutorial.reiteration = 3;

        GameObject location = Make("TutorialPigStatue_Location", new Vector3(20, 0, 0));
        location.AddComponent<LandmassesMover>().blockTurnOff = new[] { Make("TutorialBlock", new Vector3(0, 0, -25)) };

        TutorialScript pages = Art(Make("TutorialPages", Vector3.zero)).gameObject.AddComponent<TutorialScript>();
        pages.tutorial = Enumerable.Range(0, 3).Select(i => Blank("TutorialPage" + i)).ToArray();

        Make("Reticle", new Vector3(0, 0, 0)).AddComponent<CenterPositioning>();
        Make("Mountain", new Vector3(0, -5, 80)).AddComponent<MountainMover>().speed = 1;
        GameObject beams = Make("SunBeams", new Vector3(0, 30, 0));
        SunBeams sunBeams = beams.AddComponent<SunBeams>();
        sunBeams.radius = 5;
        sunBeams.rotSpeed = 20;
        // Beam0 and Beam1 are children of SunBeams, at x = 5 and x = -5.
        for (int i = 0; i < 2; i++) Art(Make("Beam" + i, new Vector3(5 - 10 * i, 30, 0), null, beams.transform));
        SwirlyParticles swirl = Make("Swirl", new Vector3(0, 5, 0)).AddComponent<SwirlyParticles>();
        swirl.rotSpeed = 1;
        swirl.rotAxis = Vector3.up;
        Make("DayNightCycle", Vector3.zero).AddComponent<DayNightCycle>();
        Make("WindSwirl", Vector3.zero).AddComponent<WindSwirl>().numObjs = 3;
    }

    // A statue with its collider (its own unless given), voice, Fire, beak animation and music.
    static GameObject MakeStatue(string name, Vector3 position, Statue.StatueType type, SphereCollider collider)
    {
        GameObject g = Make(name, position);
        // The statue's voice source starts silent.
        g.AddComponent<AudioSource>().volume = 0;
        Make("Fire", position, null, g.transform).AddComponent<ParticleSystem>();
        Animated(Make("Beak", position, null, g.transform), "beak_open", "beak_close");
        Statue statue = g.AddComponent<Statue>();
        statue.type = type;
        statue.maxSound = 0.8f;
        statue.mask = 1 << StatueLayer;
        // The tutorial statue passes in its separate TutorialPigCollider, so the statue object
        // itself keeps its default layer. Every other statue gets a radius-3 collider on itself
        // and moves to StatueLayer.
        statue.myCollider = collider ?? Collide(g, 3);
        // Each statue gets four music sources as children at its position, tagged DayMusic or
        // NightMusic, with an on and an off track for each.
        statue.onDayMusic = Music(name + "OnDayMusic", "DayMusic", g);
        statue.offDayMusic = Music(name + "OffDayMusic", "DayMusic", g);
        statue.onNightMusic = Music(name + "OnNightMusic", "NightMusic", g);
        statue.offNightMusic = Music(name + "OffNightMusic", "NightMusic", g);
        return g;
    }

    static Water MakeWater(string name, bool top)
    {
        // Every water is placed at (20, 3, 25) with a placeholder renderer.
        Water water = Art(Make(name, new Vector3(20, 3, 25))).gameObject.AddComponent<Water>();
        water.TopWaterfall = top;
        // The list is created here because the builder adds the next waters to it right after this
        // returns.
        water.nextWaterFalls = new List<Water>();
        return water;
    }

    static Ribbon MakeRibbon(string name)
    {
        GameObject g = Make(name, Vector3.zero);
        g.AddComponent<MeshFilter>();
        Ribbon ribbon = g.AddComponent<Ribbon>();
        ribbon.iconObject = Make(name + "Icon", Vector3.zero);
        return ribbon;
    }

    /// <summary>
    /// A null tag leaves the object's default tag. A null parent leaves it at the root, and the
    /// position is set before the parent.
    /// </summary>
    static GameObject Make(string name, Vector3 position, string tag = null, Transform parent = null)
    {
        GameObject g = new GameObject(name);
        g.transform.position = position;
        g.transform.parent = parent;
        if (tag != null) g.tag = tag;
        return g;
    }

    static SphereCollider Collide(GameObject g, float radius)
    {
        // This moves the whole object passed in onto StatueLayer, not just the new collider.
        g.layer = StatueLayer;
        SphereCollider collider = g.AddComponent<SphereCollider>();
        collider.radius = radius;
        return collider;
    }

    static GameObject Body(GameObject g)
    {
        g.AddComponent<Rigidbody>();
        return g;
    }

    static AudioSource Music(string name, string tag, GameObject statue)
    {
        // Each music source is placed at the statue's position and parented to it, so it belongs
        // to that statue.
        return Make(name, statue.transform.position, tag, statue.transform).AddComponent<AudioSource>();
    }

    // A renderer whose material shows a blank placeholder texture.
    static Renderer Art(GameObject g)
    {
        Renderer renderer = g.AddComponent<Renderer>();
        // The texture takes the object's name, so placeholders can be told apart in the Show
        // output.
        renderer.material.mainTexture = Blank(g.name);
        return renderer;
    }

    static Animation Animated(GameObject g, params string[] clips)
    {
        Animation animation = g.AddComponent<Animation>();
        // Each clip is empty and registered under its own name, which is the name that CrossFade
        // and Play calls use.
        foreach (string clip in clips) animation.AddClip(Clip(clip), clip);
        return animation;
    }

    /// <summary>
    /// These are 1x1 textures and empty clips that stand in for real art and animation.
    /// </summary>
    static Texture2D Blank(string name) { return new Texture2D(1, 1) { name = name }; }
    static AnimationClip Clip(string name) { return new AnimationClip { name = name }; }
}
