// The host's part: starts the game at scene 0, reads a player's commands from standard input, one a
// line, and after each prints what a player would see. The stand-in for the engine's physics
// (drive, hit, Collide) lives here too.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Maps each slider or toggle field name to the parameterless method that applies its value.
    /// For example, "musicSlider 0.4" sets the musicSlider scrollbar to 0.4 and then calls
    /// MUSIC_CHANGE on the same script.
    /// </summary>
    static readonly Dictionary<string, string> Bound = new Dictionary<string, string>
    {
        ["musicSlider"] = "MUSIC_CHANGE", ["soundSlider"] = "SOUND_CHANGE", ["HD"] = "GraphicsS",
    };

    /// <summary>
    /// Reads one command per line until input ends or a script calls Application.Quit. The state is
    /// printed after every command, including blank lines.
    /// </summary>
    public static void Main()
    {
        Console.WriteLine(Start());
        string line;
        while (!Engine.QuitCalled && (line = Console.ReadLine()) != null) Console.WriteLine(Do(line));
        if (Engine.QuitCalled) Console.WriteLine("(the game quit)");
    }

    /// <summary>A new run: scene 0 loads and opens the menu of the saved language.</summary>
    public static string Start()
    {
        Scenes.Register();
        Engine.Start();
        // Scene 0's lang script has already asked for a menu in its Awake, so this Step loads that
        // menu and runs its Start before the first state is printed.
        Step();
        return State();
    }

    /// <summary>
    /// Runs one player command and returns the resulting state. It throws on a missing or
    /// unparsable argument, such as "wait" with no number or an unknown key name.
    /// </summary>
    public static string Do(string command)
    {
        var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // An empty command runs no frame and only reports the state.
        if (words.Length == 0) return State();
        // This is null outside the game scenes, which turns the drive and hit cases off.
        var game = Engine.Scripts().OfType<GAME>().FirstOrDefault();
        switch (words[0])
        {
            case "wait":
                // The stub's Time.deltaTime is timeScale/30, so each frame is 1/30 s of game time
                // and "wait 2.5" runs 75 frames. A frame that loads a scene counts as one of them.
                for (var i = 0; i < Number(words[1]) * 30; i++) Engine.Frame();
                break;
            case "key":
                // The key is held for exactly one Step, then released, so Input.GetKey sees it in
                // that frame only.
                Engine.keys.Add(Enum.Parse<KeyCode>(words[1]));
                Step();
                Engine.keys.Clear();
                break;
            // Outside a game scene, "drive" and "hit" fall through to default and are looked up as
            // button methods.
            case "drive" when game != null:
                Drive(game, Number(words[1]));
                break;
            case "hit" when game != null:
                var car = PlayerCar(game);
                // The hit target is the traffic car whose z is nearest the player's car, whichever
                // lane it is in.
                var traffic = Engine.Scripts().OfType<move_car>().OrderBy(m => Math.Abs(m.transform.position.z - car.transform.position.z)).FirstOrDefault();
                if (traffic == null) return "no traffic car to hit";
                Collide(car, traffic.gameObject);
                Step();
                break;
            default:
                // Picks the first active script that declares a public parameterless method with
                // this name. For a Bound name, it instead picks the first script that has a field
                // with this name.
                var script = Engine.Scripts().FirstOrDefault(s => Button(s, words[0]) != null || Bound.ContainsKey(words[0]) && s.GetType().GetField(words[0]) != null);
                if (script == null) return "unknown command: " + words[0];
                if (Bound.TryGetValue(words[0], out var method))
                {
                    var control = script.GetType().GetField(words[0]).GetValue(script);
                    // A toggle reads exactly "on" as true; any other word turns it off.
                    if (control is Scrollbar bar) bar.value = Number(words[1]);
                    else ((Toggle)control).isOn = words[1] == "on";
                    Button(script, method).Invoke(script, null);
                }
                else Button(script, words[0]).Invoke(script, null);
                Step();
                break;
        }
        return State();
    }

    /// <summary>The two objects' scripts get OnCollisionEnter, each with the other.</summary>
    public static void Collide(GameObject a, GameObject b)
    {
        // Both sides get the message, so each object's scripts can react to the other.
        Engine.Send(a, "OnCollisionEnter", new Collision { gameObject = b });
        Engine.Send(b, "OnCollisionEnter", new Collision { gameObject = a });
    }

    /// <summary>The player's car and the camera move along z; each trigger passed gets enter and exit.</summary>
    static void Drive(GAME game, float distance)
    {
        var car = PlayerCar(game);
        var collider = car.GetComponent<Collider>();
        // The range is taken before moving: from is excluded and to is included. A zero or
        // negative distance therefore passes no trigger, though the car and camera still move
        // back.
        float from = car.transform.position.z, to = from + distance;
        car.transform.position += new Vector3(0, 0, distance);
        Camera.main.transform.position += new Vector3(0, 0, distance);
        // This holds the triggers already sent, so the loop below reaches each one once.
        var passed = new HashSet<GameObject>();
        while (true)
        {
            // The query runs again after every send, so objects that a trigger's scripts create
            // inside the range are reached too, nearest first.
            var trigger = Engine.Objects.Where(o => !passed.Contains(o) && o.activeInHierarchy && IsTrigger(o))
                .Where(o => o.transform.position.z > from && o.transform.position.z <= to)
                .OrderBy(o => o.transform.position.z).FirstOrDefault();
            if (trigger == null) break;
            passed.Add(trigger);
            Engine.Send(trigger, "OnTriggerEnter", collider);
            Engine.Send(trigger, "OnTriggerExit", collider);
        }
        // The frame runs only after every trigger has been sent, so Update sees the car at its new
        // z.
        Step();
    }

    /// <summary>
    /// Only objects with these three scripts count as triggers; a traffic car's collider is never
    /// entered by driving.
    /// </summary>
    static bool IsTrigger(GameObject o) =>
        o.GetComponent<ROAD_PART>() != null || o.GetComponent<delete_prev_road>() != null || o.GetComponent<road_end>() != null;

    static GameObject[] Cars(GAME game) => new[] { game.CAR1, game.CAR2, game.CAR3, game.CAR4, game.CAR5 };

    /// <summary>
    /// This throws when none of the five cars is active.
    /// </summary>
    static GameObject PlayerCar(GAME game) => Cars(game).First(c => c.activeInHierarchy);

    /// <summary>
    /// DeclaredOnly means a method inherited from a base class is not a command. Only public
    /// methods with no parameters match.
    /// </summary>
    static MethodInfo Button(MonoBehaviour script, string name) =>
        script.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, Type.EmptyTypes);

    /// <summary>
    /// InvariantCulture makes "0.4" parse the same under any system culture.
    /// </summary>
    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    /// <summary>A frame; while a frame loads a scene, one more, so the new scene has started.</summary>
    static void Step()
    {
        // Frame returns true when it loaded a scene, so the loop goes on through chained loads
        // until one frame loads nothing.
        while (Engine.Frame()) { }
    }

    static string State()
    {
        var text = new StringBuilder("scene: " + Engine.Scenes[Application.loadedLevel].name);
        // Any script with a public Text field counts as a screen, and its public instance fields
        // are listed in declaration order.
        foreach (var script in Engine.Scripts().Where(s => s.GetType().GetFields().Any(f => f.FieldType == typeof(Text))))
        {
            var fields = script.GetType().GetFields().Where(f => !f.IsStatic).Select(f => (f.Name, value: f.GetValue(script))).ToList();
            text.Append("\npanels:");
            foreach (var (name, value) in fields)
                if (value is GameObject go && go.activeInHierarchy) text.Append(" " + name);
            text.Append("\ntexts:");
            foreach (var (name, value) in fields)
                if (value is Text t && t.enabled && t.gameObject.activeInHierarchy) text.Append($" {name}=\"{t.text}\"");
            foreach (var (name, value) in fields)
                if (value is Scrollbar bar && bar.gameObject.activeInHierarchy) text.Append($"\n{name}: {bar.value}");
                else if (value is Toggle toggle && toggle.gameObject.activeInHierarchy) text.Append($"\n{name}: {(toggle.isOn ? "on" : "off")}");
        }
        // In menu scenes the report stops after the screens.
        var game = Engine.Scripts().OfType<GAME>().FirstOrDefault();
        if (game == null) return text.ToString();
        var cars = Cars(game);
        // This is -1 when no car is active, and then the car line is skipped.
        var active = Array.FindIndex(cars, c => c.activeInHierarchy);
        if (active >= 0)
        {
            // The material is found by name: active index 1 reads the field CAR2_MAT.
            var mat = (Material)typeof(GAME).GetField("CAR" + (active + 1) + "_MAT").GetValue(game);
            text.Append($"\ncar: CAR{active + 1}, {ColorName(mat.color)}, z {cars[active].transform.position.z}");
        }
        // The icon is reported as red when the lives image's green channel is exactly 0, and white
        // otherwise.
        text.Append($"\ntime scale: {Time.timeScale}; lives icon: {(game.LIVESS.color.g == 0 ? "red" : "white")}");
        text.Append("\nroad pieces at z: " + string.Join(", ", Engine.Scripts().OfType<ROAD_PART>().Select(r => r.transform.position.z)));
        var traffic = Engine.Scripts().OfType<move_car>().Select(m => m.transform.position.z).ToList();
        // The traffic range is rounded to whole metres, and it is omitted when there are no cars.
        text.Append($"\ntraffic: {traffic.Count} cars" + (traffic.Count > 0 ? $", z {traffic.Min():0} to {traffic.Max():0}" : ""));
        // This throws if no active WEATHER script exists; the game scenes built in Scenes always
        // add one.
        var weather = Engine.Scripts().OfType<WEATHER>().First();
        var rain = weather.RAIN.GetComponent<ParticleEmitter>();
        text.Append($"\nsky: {weather.SKY.GetComponent<TOD_Weather>().Weather}, z {weather.SKY.transform.position.z}");
        text.Append($"\nrain: {(rain.emit ? "emitting " + rain.maxEmission : "none")}, sound {(weather.RAIN.GetComponent<AudioSource>().mute ? "muted" : "on")}");
        return text.ToString();
    }

    /// <summary>
    /// Only an exact match to one of these five colours gets a name. For example, (1, 0.5, 0)
    /// prints as "RGBA(1, 0.5, 0, 1)".
    /// </summary>
    static string ColorName(Color c) =>
        new[] { ("red", Color.red), ("green", Color.green), ("black", Color.black), ("white", Color.white), ("yellow", Color.yellow) }
            .Where(p => p.Item2.Equals(c)).Select(p => p.Item1).FirstOrDefault() ?? c.ToString();
}
