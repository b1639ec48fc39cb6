// The host's part: each scene that the game loads, built by name as its scene file would build it,
// with inspector fields filled. Scene files and art are not written; textures are blanks.
using System.Linq;
using System.Reflection;
using StandIn;
using UnityEngine;

/// <summary>
/// Builders for each scene the host can load, kept by name in Host.Scenes; each builder creates
/// objects with Obj, wires the fields its scripts read, and lets Fill supply the rest.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Must run before Host.Load. The host runs a builder with its building flag set, so no Awake
    /// or OnEnable fires until the whole scene exists; then all root objects are activated
    /// together.
    /// </summary>
    public static void Register()
    {
        // Both loading scripts share one object, so a SendMessage to Loading reaches each of them.
        Host.Scenes["Loading"] = () => { var g = Obj("Loading"); g.AddComponent<LoadMain>(); g.AddComponent<Loaderr>(); };
        Host.Scenes["Story"] = () => Fill(Obj("Story").AddComponent<correction>());
        Host.Scenes["Main"] = LegacyMenu;
        Host.Scenes["bike_select"] = MainMenu;
        // The chained assignment maps both names to the same builder, so loading either one gives
        // the same gameplay scene.
        Host.Scenes["Hud"] = Host.Scenes["gameplay_Harley 2"] = Gameplay;
    }

    /// <summary>
    /// objsound_ is set before Fill, so Fill leaves it alone and fills only the menu's other unset
    /// fields.
    /// </summary>
    static void LegacyMenu()
    {
        var ui = Obj("MainUi");
        ui.AddComponent<AudioSource>();
        var menu = ui.AddComponent<MainUi>();
        menu.objsound_ = Obj("objsound_");
        menu.objsound_.AddComponent<AudioSource>().loop = true;
        Fill(menu);
    }

    /// <summary>
    /// Fields set before Fill(menu, false) keep their objects; every other unset GameObject field
    /// gets a new inactive object, and five of those are switched on below.
    /// </summary>
    static void MainMenu()
    {
        var music = Obj("music_manager");
        music.AddComponent<AudioSource>();
        music.AddComponent<music_manager>();
        var root = Obj("NguiMainContorller");
        root.AddComponent<AudioSource>();
        var menu = root.AddComponent<NguiMainContorller>();
        menu.DailyBonusPannel = Obj("DailyBonusPannel", active: false);
        // The panel and its five Tick children all start inactive.
        menu.DailyBonusPannel.AddComponent<ReardDaily>().tickArray =
            Enumerable.Range(1, 5).Select(i => Obj("Tick" + i, menu.DailyBonusPannel, active: false)).ToArray();
        menu.StagePannel = Obj("StagePannel", active: false);
        menu.Music = Obj("Music").AddComponent<UISlider>();
        // The music slider starts at 1, the top of its 0 to 1 range.
        menu.Music.value = 1;
        Fill(menu, false);
        // Fill made these five objects inactive; only they are turned on, and the menu's other
        // filled objects stay off.
        foreach (var shown in new[] { menu.MenuPannel, menu.QuitButton, menu.intro1Obj, menu.intro2Obj, menu.intro3Obj })
            shown.SetActive(true);

        // Ten mission maps, MissionMap1 to MissionMap10, are children of the stage panel and start
        // inactive.
        Obj("MainMenuController").AddComponent<MainMenuController>().MissionMaps =
            Enumerable.Range(1, 10).Select(i => Obj("MissionMap" + i, menu.StagePannel, active: false)).ToArray();

        var toggle = Obj("toggleButtonNew").AddComponent<toggleButtonNew>();
        toggle.btnOn = Obj("btnOn", toggle.gameObject);
        // btnOn starts shown and btnOff hidden.
        toggle.btnOff = Obj("btnOff", toggle.gameObject, active: false);

        // The spawner sits at x 60 with three car prefabs; each clone moves -15 on x per second of
        // scaled time, which is 0.25 units a frame at timeScale 1.
        var spawn = Obj("MainMenuSpawn", x: 60).AddComponent<MainMenuSpawn>();
        spawn.time = 3;
        spawn.cars = Enumerable.Range(1, 3).Select(i =>
        {
            // Prefab takes the car out of the scene before its parts are added, so it is never
            // updated itself and serves only as the template that Instantiate copies.
            var car = Host.Prefab(Obj("MenuCar" + i));
            car.AddComponent<Rigidbody>().velocity = new Vector3(-15, 0, 0);
            car.AddComponent<TimedObjectDestructor>().timeOut = 8;
            return car;
        }).ToArray();

        var road = Obj("RoadScript_BikeSelect").AddComponent<RoadScript_BikeSelect>();
        road.speed = 20;
        // The two road pieces sit 124 units apart on x under the scroller; the background pair
        // below uses the same spacing.
        road.road_ = new[] { Obj("Road1", road.gameObject), Obj("Road2", road.gameObject, x: 124) };
        var background = Obj("BgScript_BikeSelect1").AddComponent<BgScript_BikeSelect1>();
        background.speed = 10;
        background.road_ = new[] { Obj("Background1", background.gameObject), Obj("Background2", background.gameObject, x: 124) };

        Obj("GameObjectRise").AddComponent<AdNetworkStandIn>();
    }

    /// <summary>
    /// Builds the race scene. The GameController's fields are wired before Fill(control), so only
    /// its remaining unset fields get new objects.
    /// </summary>
    static void Gameplay()
    {
        Obj("GameObjectRise").AddComponent<AdNetworkStandIn>();
        var roadControl = Obj("road_control");
        roadControl.AddComponent<RoadSoundStandIn>();
        var spawn = Obj("spawnpoint", z: 100);
        spawn.AddComponent<TrafficSpawnerStandIn>();
        var checkpoint = Obj("Checkpoint", z: 3721);
        var camera = Obj("MainCamera", tag: "MainCamera");
        var follow = camera.AddComponent<SmoothFollow>();
        // The trigger box is a child of the camera, so it moves with it; DestroyMain goes on that
        // same child object.
        Box(Obj("DestroyMain", camera), 20, 20, 4, true).gameObject.AddComponent<DestroyMain>();
        // Both bikes start inactive and tagged Player; the shadow follows the first.
        var bikes = new[] { Bike("Bike1"), Bike("Bike2") };
        Obj("shadow").AddComponent<shadow>().target = bikes[0].transform;

        var hud = Obj("HUD", active: false);
        var topBar = Obj("TopBar", active: false);
        var heli = Obj("heliWork", active: false);
        var control = Obj("GameController", tag: "GameController").AddComponent<GameControl>();
        control.HUD = hud;
        control.TopBar = topBar;
        control.spawnpoint = spawn;
        control.bikes_ = bikes;
        control.cam_ = follow;
        control.HudController = Obj("HudController");
        control.heliWork = heli;
        Fill(control);

        // HudController goes on the object already assigned to control.HudController, after
        // Fill(control), so Fill saw that field set and did not replace it.
        var h = control.HudController.AddComponent<HudController>();
        h.ref_TopBar = topBar;
        h.Player = bikes[0];
        h.spanController = spawn;
        h.gameController = control.gameObject;
        h.Checkpoint = checkpoint;
        h.hudPannel = Obj("hudPannel", hud);
        // Fields still unset on the HUD controller get inactive objects.
        Fill(h, false);

        var roads = Obj("RoadInfinite").AddComponent<RoadInfinite>();
        // The second piece starts at z equal to inc_, which is read from the component's own
        // initial value, so the two pieces lie end to end.
        roads.road_ = new[] { Obj("RoadPiece1", roads.gameObject), Obj("RoadPiece2", roads.gameObject, z: roads.inc_) };
        // Each road piece has its two side barriers, which the cars' side rays, 1 unit up, see.
        foreach (var piece in roads.road_)
            foreach (var (side, x) in new[] { ("LeftBarrier", -8f), ("RightBarrier", 8f) })
                Box(Obj(side, piece, x: x, z: roads.inc_ / 2), 1, 4, roads.inc_);
        var creat = Obj("CreatRoad").AddComponent<CreatRoad>();
        // RoadSection is a prefab template for CreatRoad and stays out of the scene.
        creat.road_ = Host.Prefab(Obj("RoadSection"));
        creat.init_ = new Vector3(0, 0, 50);
        var mountains = Obj("Mountains").AddComponent<Mountains_Distance>();
        mountains.gameControl = control;
        mountains.distance = 600;

        // One explosion prefab, with a 2 second timeOut, is shared by both Opponent_AI cars.
        var explosion = Host.Prefab(Obj("Explosion"));
        var fade = explosion.AddComponent<TimedObjectDestructor>();
        fade.timeOut = 2;
        fade.detachChildren = true;
        Obj("Smoke", explosion);
        Car<Opponent_AI>("Opponent_AI", -3.5f, 80).explode = explosion;
        Car<Opponent_AI>("Opponent_AI2", 3.5f, 160).explode = explosion;
        // The three AI cars start at z 80, 160 and 240. At 10 units a second, each moves one sixth
        // of a unit per frame.
        Car<Opponent_AI_Main>("Opponent_AI_Main", 0, 240);

        // The copter is a child of the inactive heliWork, so it and its soldier, rotor and fire
        // line stay off until heliWork is switched on.
        var copter = Obj("copter", heli, y: 8);
        var drive = copter.AddComponent<copter_drive>();
        drive.bike = bikes[0];
        drive.road_control = roadControl;
        drive.soldier = Obj("soldier", copter);
        drive.soldier.AddComponent<Animation>();
        drive.fire_fx = Host.Prefab(Obj("Impact"));
        drive.fire_fx.AddComponent<TimedObjectDestructor>().timeOut = 0.5f;
        drive.lr = Obj("FireLine", copter).AddComponent<LineRenderer>();
        // Fill runs after bike, road_control, soldier, fire_fx and lr are set, so only other unset
        // fields get objects.
        Fill(drive);
        Obj("rotor", copter).AddComponent<copter_rotate>();

        Obj("collectGold", z: 150).AddComponent<collectGold>().distance = 20;
        Obj("DestroyPoint", z: 200).AddComponent<DestroyPoint>().distance = 20;
        // Two solid boxes tagged Hurdle, at x 3.5 and z 120 and 300.
        foreach (var z in new[] { 120f, 300f })
            Box(Obj("Hurdle", x: 3.5f, z: z, tag: "Hurdle"), 1, 1, 1);
    }

    static GameObject Bike(string name)
    {
        // Tagged Player and inactive; the bike's own box is solid, 1 by 1.5 by 2.
        var bike = Obj(name, active: false, tag: "Player");
        bike.AddComponent<BikeControlMain>();
        bike.AddComponent<BikeControlsStandIn>();
        Fill(bike.AddComponent<BikeSound>());
        Box(bike, 1, 1.5f, 2);
        Obj("BikeBody", bike).AddComponent<KeepInCenter>();
        // The wheel sits 0.8 forward of the bike's origin, and its child mesh's transform is
        // handed to wheelspin.
        var wheel = Obj("Wheel", bike, z: 0.8f);
        wheel.AddComponent<WheelCollider>();
        wheel.AddComponent<wheelspin>().wheelTransform = Obj("WheelMesh", wheel).transform;
        return bike;
    }

    /// <summary>
    /// T is only known at run time to have the fields set below, so they are set through dynamic. A
    /// T lacking one of them, or holding a field of an incompatible type, makes the binder throw
    /// while the scene is built.
    /// </summary>
    static T Car<T>(string name, float x, float z) where T : MonoBehaviour
    {
        var car = Obj(name, x: x, z: z);
        car.AddComponent<Rigidbody>().velocity = new Vector3(0, 0, 10);
        car.AddComponent<AudioSource>();
        Box(car, 2, 1.5f, 4);
        // The solid body box and the HitArea trigger box are the same size, 2 by 1.5 by 4. They
        // share a root, so the host never pairs them with each other, and hitcounter gets the
        // trigger messages sent to HitArea.
        Box(Obj("HitArea", car), 2, 1.5f, 4, true).gameObject.AddComponent<hitcounter>();
        dynamic ai = car.AddComponent<T>();
        ai.wheels_ = Enumerable.Range(1, 4).Select(i => Obj("Wheel" + i, car).AddComponent<WheelCollider>()).ToArray();
        ai.w_l = Obj("w_l", car).transform;
        ai.w_r = Obj("w_r", car).transform;
        ai.m_torq = 50f;
        ai.timer_AI = 2f;
        ai.Ai_ = true;
        return (T)ai;
    }

    /// <summary>
    /// Every object is made here in a fixed order: tag first, then parent, then local position, so
    /// x, y and z are relative to the parent, and the active state last.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, bool active = true, string tag = null)
    {
        var g = new GameObject(name);
        if (tag != null) g.tag = tag;
        if (parent != null) g.transform.parent = parent.transform;
        g.transform.localPosition = new Vector3(x, y, z);
        g.SetActive(active);
        return g;
    }

    static Collider Box(GameObject g, float x, float y, float z, bool trigger = false)
    {
        var box = g.AddComponent<Collider>();
        box.size = new Vector3(x, y, z);
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>Gives each unset public field a named object, style, blank texture, clip or material,
    /// as the scene's inspector would; new objects are active unless told otherwise.</summary>
    static T Fill<T>(T c, bool active = true) where T : Component
    {
        // Only public instance fields holding null are considered, so value-type fields and fields
        // the builder already set are skipped.
        foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.GetValue(c) == null))
        {
            var t = f.FieldType;
            // A GameObject field gets an object named after the field, active or not as the
            // argument says, and a Transform field always gets an active object's transform. The
            // other types get a blank asset named after the field; textures are 256 by 256.
            object value = t == typeof(GameObject) ? Obj(f.Name, active: active)
                : t == typeof(Transform) ? Obj(f.Name).transform
                : t == typeof(GUIStyle) ? new GUIStyle { name = f.Name }
                : t == typeof(Texture) ? new Texture(256, 256) { name = f.Name }
                : t == typeof(AudioClip) ? new AudioClip { name = f.Name }
                : t == typeof(Material) ? new Material { name = f.Name }
                : typeof(Component).IsAssignableFrom(t) && t.Assembly == typeof(Component).Assembly ? Obj(f.Name).AddComponent(t)
                : null;
            // A null result leaves the field unset.
            if (value != null) f.SetValue(c, value);
        }
        return c;
    }
}
