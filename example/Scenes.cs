// The host's scenes, built in code in build order with blank placeholder objects: what the Unity
// editor's scene files would hold for the scripts in src/.
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// The order here is the build index: lang is 0, MENU 1, MENU_RUS 2, GAME 3 and GAME_RUS 4.
    /// Application.LoadLevel(string) resolves names against this list.
    /// </summary>
    public static void Register()
    {
        // Later runs keep the scenes already registered instead of adding duplicates.
        if (Engine.Scenes.Count > 0) return;
        Engine.Scenes.Add(("lang", () => new GameObject("lang").AddComponent<lang>()));
        Engine.Scenes.Add(("MENU", Menu<MENU>));
        Engine.Scenes.Add(("MENU_RUS", Menu<MENU_RUS>));
        // Both game scenes use the same builder. Only their names differ, and those names decide
        // which menu a script goes back to.
        Engine.Scenes.Add(("GAME", Game));
        Engine.Scenes.Add(("GAME_RUS", Game));
    }

    static void Menu<T>() where T : MonoBehaviour
    {
        MainCamera(new Vector3());
        // The listed fields start hidden; every other placeholder starts active.
        var menu = Script<T>("START_1", "START_2", "START_3", "START_4", "OPTIONS", "LOADING_", "CLOSED");
        // Parenting means hiding START_1 or CLOSED also hides their children, through
        // activeInHierarchy.
        Parent(menu, "START_1", "CAR_text", "CLOSED");
        Parent(menu, "CLOSED", "CLOSED_text");
        Parent(menu, "MAIN_MENU", "rec_text");
        // The options controls start hidden because OPTIONS is hidden, even though they are active
        // themselves.
        Parent(menu, "OPTIONS", "musicSlider", "soundSlider", "HD");
    }

    static void Game()
    {
        var game = Script<GAME>("NEW_RECORD", "FINAL_WINDOW", "PAUSES_WIN");
        // The camera and all five cars start at x 986, y 0, z 0.
        var start = game.START_POINT.position = new Vector3(986, 0, 0);
        var camera = MainCamera(start);
        Parent(game, "FINAL_WINDOW", "OLD", "BEST", "CUR", "NEW_REC_TEXT");
        foreach (var car in new[] { game.CAR1, game.CAR2, game.CAR3, game.CAR4, game.CAR5 })
        {
            car.tag = "Player";
            car.AddComponent<Collider>();
            car.transform.position = start;
        }
        game.SKY.AddComponent<TOD_Weather>();
        // The sky follows this camera's transform.
        game.SKY.AddComponent<SKYDOME>().CAMERA = camera.transform;

        var road = new GameObject("ROAD");
        // With the first piece at z 5, its END and ROAD_END children, at local z 100, sit at world
        // z 105.
        road.transform.position = new Vector3(986, 0, 5);
        var part = road.AddComponent<ROAD_PART>();
        // NEW_ROAD points at this same object, so each new piece comes from the piece that lays
        // it.
        part.NEW_ROAD = road;
        part.END = Child(road, "END", 100).transform;
        var end = Child(road, "ROAD_END", 100);
        end.AddComponent<delete_prev_road>().road = road;
        end.AddComponent<road_end>();

        var traffic = new GameObject("TRAFIC_MANAGER").AddComponent<TRAFIC_MANAGER>();
        // Each public GameObject field of TRAFIC_MANAGER becomes one traffic template named after
        // that field.
        foreach (var f in typeof(TRAFIC_MANAGER).GetFields().Where(f => f.FieldType == typeof(GameObject)))
        {
            var car = new GameObject(f.Name) { tag = "TrafficCar" };
            car.AddComponent<Collider>();
            var mover = car.AddComponent<move_car>();
            // Templates whose field name ends in _SIDE get SIDE 1, and all others get SIDE 0.
            mover.SIDE = f.Name.EndsWith("_SIDE") ? 1 : 0;
            mover.LIGHTS = Child(car, "LIGHTS", 0);
            // The templates are taken out of the scene, so they run nothing and traffic appears
            // only through Instantiate.
            f.SetValue(traffic, Engine.Prefab(car));
        }

        var weather = new GameObject("WEATHER").AddComponent<WEATHER>();
        weather.SKY = game.SKY;
        weather.RAIN = new GameObject("RAIN");
        weather.RAIN.AddComponent<ParticleEmitter>();
        // The rain sound starts muted.
        weather.RAIN.AddComponent<AudioSource>().mute = true;
    }

    static Camera MainCamera(Vector3 position)
    {
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.position = position;
        camera.AddComponent<AudioSource>();
        return camera.AddComponent<Camera>();
    }

    /// <summary>The script on an object of its own, each public field given a placeholder of its type.</summary>
    static T Script<T>(params string[] hidden) where T : MonoBehaviour
    {
        var script = new GameObject(typeof(T).Name).AddComponent<T>();
        // Only fields that T declares itself are filled, and base-class fields stay unset.
        foreach (var f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
        {
            // A Material field gets a bare material with no object behind it.
            if (f.FieldType == typeof(Material)) { f.SetValue(script, new Material()); continue; }
            var go = new GameObject(f.Name) { activeSelf = !hidden.Contains(f.Name) };
            // A GameObject field gets the placeholder itself and a Transform field gets its
            // transform. Any other field type gets a new component of that type on the
            // placeholder.
            f.SetValue(script, f.FieldType == typeof(GameObject) ? go : f.FieldType == typeof(Transform) ? go.transform : go.AddComponent(f.FieldType));
        }
        return script;
    }

    public static GameObject Field(object script, string name)
    {
        var value = script.GetType().GetField(name).GetValue(script);
        // This works both for GameObject fields and for component fields, returning the object the
        // component sits on.
        return value as GameObject ?? ((Component)value).gameObject;
    }

    static void Parent(object script, string parent, params string[] children)
    {
        foreach (var child in children) Field(script, child).transform.parent = Field(script, parent).transform;
    }

    /// <summary>
    /// The child's z is local, so its world z is the parent's z plus the given value.
    /// </summary>
    static GameObject Child(GameObject parent, string name, float z)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        child.transform.localPosition = new Vector3(0, 0, z);
        return child;
    }
}
