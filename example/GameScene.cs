using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds, under the names the scripts look up, the scene that Unity would load and the prefabs it
/// would hold in Resources. The art is blank placeholders named by path.
/// </summary>
public static class GameScene
{
    /// <summary>
    /// The twelve missions that MissionAnchors.Spawn knows.
    /// </summary>
    public static readonly string[] AllMissions =
    {
        "MissionButtonMashing", "MissionVissezDroite", "MissionCheckup", "MissionVirus", "MissionWEF", "MissionDecrypte1",
        "MissionDecrypte2", "MissionManqueAir", "MissionOil", "MissionPriseElec", "MissionStick", "MissionHideCam"
    };

    /// <summary>
    /// The missions that every anchor offers.
    /// </summary>
    public static List<string> Missions = new List<string>(AllMissions);

    /// <summary>
    /// Builds the scene and registers the prefabs.
    /// </summary>
    public static void Build()
    {
        var camera = Make("Main Camera", null, 0, 0);
        camera.transform.localPosition = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraController>();
        Make("Devices", null, 0, 0).AddComponent<Devices>();
        var sounds = Make("Sounds", null, 0, 0);
        sounds.AddComponent<Sounds>();
        Sound(Make("MainTheme", sounds, 0, 0), "Sounds/MainTheme");

        var background = Make("Background", null, 0, 0);
        var parallax = background.AddComponent<ParallaxController>();
        parallax.colorTransitionSpeed = 3;
        parallax.sprites = new[] { Sprite(Make("Stars1", background, 0, 0), "Images/Stars"), Sprite(Make("Stars2", background, 100, 0), "Images/Stars") };

        var ship = Make("Spaceship", null, 0, 0);
        Sound(ship, "Sounds/Engine");
        Sprite(ship, "Images/EpicSpaceship/Spaceship");
        Sprite(Make("ReactorLeft", ship, -1, 0.2f), "Images/EpicSpaceship/Reactor01");
        Sprite(Make("ReactorRight", ship, -1, -0.2f), "Images/EpicSpaceship/Reactor01");
        var damages = Make("Damages", ship, 0, 0);
        for (int i = 1; i <= 4; i++)
        {
            var damage = Sprite(Make("EpicSpaceshipFail_" + i, damages, 0, 0), "Images/EpicSpaceship/Fail");
            damage.color = new Color(1, 1, 1, 0);
            damage.gameObject.AddComponent<DamageDisplay>();
        }
        ship.AddComponent<Spaceship>();

        var canvas = Make("Canvas", null, 960, 540);
        Image(Make("TitleScreen", canvas, 0, 0), "Images/Title", 1920, 1080).AddComponent<TitleScreen>();
        // The alien catches an idle ship in 60 s; four won missions bring it home.
        var progression = Make("Progression", canvas, 0, 0);
        Image(Make("Alien", progression, -5.4f, 0), "Images/Alien", 50, 50);
        Image(Make("Cursor", progression, 0, 0), "Images/Cursor", 50, 50);
        Image(Make("Home", progression, 1.15f, 0), "Images/Home", 50, 50);
        progression.AddComponent<Progression>();
        var anchors = Make("MissionAnchors", canvas, 0, 0);
        for (int i = 1; i <= 4; i++)
        {
            var anchor = Make("MissionAnchor_" + i, anchors, -1080 + 400 * i, 250);
            anchor.AddComponent<AudioSource>();
            anchor.AddComponent<MissionAnchors>().availableMissions = new List<string>(Missions);
            Image(Make("Arrow", anchor, 0, -120), "Images/Arrow", 50, 50).AddComponent<Arrow>();
        }
        var gameOver = Make("GameOver", canvas, 0, 0);
        gameOver.AddComponent<CanvasRenderer>();
        Image(Make("Message", gameOver, 0, 0), "Images/GameOver", 800, 200);
        gameOver.SetActive(false);
        Make("CanvasOnScreen", null, 960, 540);

        foreach (var name in AllMissions)
            MissionPrefab(name);
        var splashes = Make("OilSplashes", null, 0, 0);
        for (int i = 0; i < 3; i++)
            Image(Make("OilSplash" + i, splashes, -300 + 300 * i, 0), "Images/OilSplash", 250, 250).AddComponent<HoverableComponent>();
        splashes.AddComponent<OilSplashEvent>();
        Engine.RegisterAsset("Prefabs/OilSplashes", splashes);
        // Sized to the screen, 400 below its centre: with DragNDrop's +400 the plug follows the pointer.
        var container = Make("DnDContainer", null, 0, -400);
        ((RectTransform)container.transform).sizeDelta = new Vector2(1920, 1080);
        var socket = Image(Make("DropZone", container, 0, 0), null, 150, 150).AddComponent<DropZone>();
        var plug = Image(Make("Draggable", container, 0, 400), null, 150, 150);
        plug.AddComponent<Draggable>().dropZones = new[] { socket };
        plug.AddComponent<HoverableComponent>();
        container.AddComponent<DragNDrop>();
        Engine.RegisterAsset("Prefabs/DnDContainer", container);
    }

    /// <summary>
    /// A mission's prefab: its component with Panel and CanvasGroup, and the children its code looks up.
    /// </summary>
    private static void MissionPrefab(string name)
    {
        var mission = Make(name, null, 0, 0);
        mission.AddComponent<CanvasGroup>().alpha = 0;
        mission.AddComponent<Panel>();
        Image(Make("Panel", mission, 0, 0), "Images/Panel/Panel", 380, 200);
        Image(Make("Gauge", mission, 0, -70), "Images/Panel/Gauge", 300, 20);
        for (int i = 1; i <= 4; i++)
            Image(Make("Button" + i, mission, -270 + 110 * i, 20), null, 100, 100);
        if (name == "MissionPriseElec")
            Make("DropAnchor", mission, 0, -150);
        switch (name)
        {
            case "MissionCheckup": case "MissionVirus": case "MissionWEF": mission.AddComponent<MissionEntrerCode>(); break;
            case "MissionDecrypte1": case "MissionDecrypte2": mission.AddComponent<MissionCodeCache>(); break;
            case "MissionOil": mission.AddComponent<MissionOil>(); break;
            case "MissionPriseElec": mission.AddComponent<MissionDnD>(); break;
            case "MissionStick": mission.AddComponent<MissionStick>(); break;
            case "MissionHideCam": mission.AddComponent<MissionHideCam>(); break;
            default: mission.AddComponent<MissionButtonMashing>(); break;
        }
        Engine.RegisterAsset("Prefabs/Missions/" + name, mission);
    }

    private static GameObject Make(string name, GameObject parent, float x, float y)
    {
        var o = new GameObject { name = name };
        o.transform.parent = parent == null ? null : parent.transform;
        o.transform.localPosition = new Vector3(x, y, 0);
        return o;
    }

    private static GameObject Image(GameObject o, string sprite, float width, float height)
    {
        ((RectTransform)o.transform).sizeDelta = new Vector2(width, height);
        o.AddComponent<Image>().sprite = sprite == null ? null : Resources.Load<UnityEngine.Sprite>(sprite);
        o.AddComponent<CanvasRenderer>();
        return o;
    }

    private static SpriteRenderer Sprite(GameObject o, string sprite)
    {
        var renderer = o.AddComponent<SpriteRenderer>();
        renderer.sprite = Resources.Load<UnityEngine.Sprite>(sprite);
        return renderer;
    }

    private static void Sound(GameObject o, string clip)
    {
        var source = o.AddComponent<AudioSource>();
        source.clip = Resources.Load<AudioClip>(clip);
        source.loop = true;
    }
}
