// The console host: does the engine editor's part for the scripts in src/. It holds the build list,
// makes each scene from blank placeholder objects wired as the scene would be, starts scene 0 and
// plays the frames read from standard input (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Layer numbers for the floor and wall boxes; Player turns each into a one-bit mask, 1
    /// &lt;&lt; 8 = 256 and 1 &lt;&lt; 9 = 512, which Physics2D.OverlapArea tests against a
    /// collider's layer.
    /// </summary>
    const int FloorLayer = 8, WallLayer = 9;

    public static void Main()
    {
        Start();
        string line;
        // Runs until standard input ends or Play reports that the game has quit; lines after a
        // quit are never read.
        while ((line = Console.ReadLine()) != null && Play(line)) { }
    }

    public static void Start() => PlayerLoop.Start(Build);

    /// <summary>Plays one line of input; false once the game has quit.</summary>
    public static bool Play(string line)
    {
        // Empty entries are dropped, so a blank line gives no words and falls through to the last
        // branch: one frame with nothing held.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 2 && words[0] == "click")
        {
            // Calls the named method on every active script that has one, the way a UI button
            // would; Load then applies at once any scene change the call asked for, without
            // waiting for a frame.
            foreach (var behaviour in PlayerLoop.Active<MonoBehaviour>()) PlayerLoop.Send(behaviour, words[1]);
            PlayerLoop.Load();
        }
        else if (words.Length == 1 && words[0] == "show")
        {
            Console.WriteLine($"scene {PlayerLoop.scene}");
            // Positions print with two decimals in invariant culture, so the output does not
            // depend on the machine's locale.
            foreach (var o in PlayerLoop.objects.Where(o => o.activeInHierarchy))
                Console.WriteLine(FormattableString.Invariant($"{o.name} {o.transform.position.x:0.00} {o.transform.position.y:0.00}"));
        }
        else
        {
            int frames = 1;
            var keys = new HashSet<KeyCode>();
            var axes = new Dictionary<string, float>();
            for (int i = 0; i < words.Length; i++)
            {
                var axis = words[i].Split('=');
                // Only the first word may be a frame count; name=value sets an axis, and any other
                // word must be a KeyCode name. For example "9 Joy1_Horizontal=1" plays nine frames
                // with that axis at 1.
                if (i == 0 && int.TryParse(words[i], out var count)) frames = count;
                else if (axis.Length == 2) axes[axis[0]] = float.Parse(axis[1], CultureInfo.InvariantCulture);
                else if (Enum.TryParse(words[i], out KeyCode key)) keys.Add(key);
                else Console.WriteLine($"unknown key {words[i]}");
            }
            // The same key set goes to every frame of the line, so Input.GetKeyDown sees a key as
            // newly pressed only on the line's first frame, and holding it on the next line is no
            // new press unless a line without it came between. Stops early once a frame quits.
            for (int i = 0; i < frames && !PlayerLoop.quit; i++) PlayerLoop.Frame(keys, axes);
        }
        if (PlayerLoop.quit) Console.WriteLine("quit");
        return !PlayerLoop.quit;
    }

    /// <summary>The build list.</summary>
    static void Build(int index)
    {
        // Printed on every load, which is how the sequence of scenes shows in the output.
        Console.WriteLine($"scene {index}");
        // An index with no case gives an empty scene; 5 and 6 get the same level.
        switch (index)
        {
            case 0:
                Add<SplashScreenManager>("SplashScreenManager");
                break;
            case 1:
                var menu = Add<MenuManager>("MenuManager");
                menu.TitleText = new GameObject("TitleText");
                menu.OptionsMenu = new GameObject("OptionsMenu");
                break;
            case 2:
                var select = Add<SelectCharacterScropt>("SelectCharacterScropt");
                // Eight active slots two units apart, from Slot0 at x 0 to Slot7 at x 14.
                select.Positions = Row("Slot", 8, 2, null, true);
                select.Player1 = new GameObject("Player1");
                select.Player2 = new GameObject("Player2");
                select.P1image = new GameObject("P1image");
                select.SelectedP1 = new GameObject("SelectedP1");
                select.P2image = new GameObject("P2image");
                select.SelectedP2 = new GameObject("SelectedP2");
                break;
            case 3:
                // Eight inactive objects, Winner0 to Winner7, all at the origin.
                Add<GameOverScript>("GameOverScript").SelectWinner = Row("Winner", 8, 0, null, false);
                break;
            case 5:
            case 6:
                Level();
                break;
        }
    }

    /// <summary>
    /// The GameObject constructor registers the object in PlayerLoop.objects, so it joins the scene
    /// being built.
    /// </summary>
    static T Add<T>(string name) where T : MonoBehaviour, new() => new GameObject(name).AddComponent<T>();

    static List<GameObject> Row(string name, int count, float spacing, Transform parent, bool active)
    {
        var row = new List<GameObject>();
        for (int i = 0; i < count; i++)
        {
            var o = new GameObject(name + i);
            // Assigning parent does not move the object in these stubs, so the localPosition set
            // next is relative to the parent, or is the world position when parent is null.
            o.transform.parent = parent;
            o.transform.localPosition = new Vector3(spacing * i, 0, 0);
            o.SetActive(active);
            row.Add(o);
        }
        return row;
    }

    /// <summary>
    /// The collider box is centred on (x, y); a trigger box stops no body, but Physics2D sends
    /// OnTriggerEnter2D to the scripts on both objects when contact begins.
    /// </summary>
    static GameObject Box(string name, float x, float y, float width, float height, string tag = "Untagged", bool trigger = false)
    {
        var box = new GameObject(name) { tag = tag };
        box.transform.position = new Vector3(x, y, 0);
        var collider = box.AddComponent<Collider2D>();
        collider.size = new Vector2(width, height);
        collider.isTrigger = trigger;
        return box;
    }

    /// <summary>The level, one layout for build indexes 5 and 6: floor from x -8 to 8 with a drop past
    /// its right end, a wall on its left end and the finish hanging at jump height.</summary>
    static void Level()
    {
        var manager = Add<GameManager>("GameManager");
        // The floor spans x -8 to 8 with its top at y 0.5; the wall spans x -8 to -7 and y 0.5 to
        // 4.5, standing on the floor.
        Box("Floor", 0, 0, 16, 1).layer = FloorLayer;
        Box("Wall", -7.5f, 2.5f, 1, 4).layer = WallLayer;
        // The finish covers y 3 to 4 above x -5.
        Box("Finish", -5, 3.5f, 1, 1, "Finish", true);
        // Respawn spans x 8 to 16 and y -6 to -4, below and past the floor's right end, where a
        // falling player lands in it.
        Box("Respawn", 12, -5, 8, 2, "Respawn", true);
        var prefabs = new GameObject("Prefabs");
        // Templates parented under this inactive object stay out of the Active lists, so they get
        // no Start, Update or physics; Instantiate copies their own activeSelf, which is true,
        // with no parent, so the clones do run.
        prefabs.SetActive(false);
        manager.Player1 = Player<PlayerMove, BulletScript>("Player1", "Player", -2, 0.55f, "Bullet", prefabs.transform);
        manager.Player2 = Player<PlayerMove2, BulletP2Script>("Player2", "Player2", 2, -0.55f, "Bullet2", prefabs.transform);
        // Each player's Enemy is the other one, so both players must exist before these two lines.
        manager.Player1.GetComponent<PlayerMove>().Enemy = manager.Player2;
        manager.Player2.GetComponent<PlayerMove2>().Enemy = manager.Player1;
    }

    /// <summary>A player; front is the local x of its wall points, on the side it faces when moving.</summary>
    static GameObject Player<T, TBullet>(string name, string tag, float x, float front, string bulletTag, Transform prefabs)
        where T : MonoBehaviour, new() where TBullet : MonoBehaviour, new()
    {
        // A 1-by-1 box at y 1, its bottom at 0.5, resting on the floor's top.
        var player = Box(name, x, 1, 1, 1, tag);
        // A gravity scale of 3 takes 3 × 9.81 × 0.02 ≈ 0.59 off the vertical velocity each frame.
        player.AddComponent<Rigidbody2D>().gravityScale = 3;
        var script = player.AddComponent<T>();
        // Writes a public field of T by name through reflection, so T must declare every field
        // named below as public, with a type the value fits.
        void Set(string field, object value) => typeof(T).GetField(field).SetValue(script, value);
        void Point(string field, float px, float py)
        {
            var point = new GameObject(name + field);
            point.transform.parent = player.transform;
            point.transform.localPosition = new Vector3(px, py, 0);
            Set(field, point);
        }
        // Points 1 and 2 lie 0.05 below the bottom edge, one at each side; points 3 and 4 lie 0.05
        // past the facing side, near its top and bottom. As children they move with the player.
        Point("Point1", -0.4f, -0.55f);
        Point("Point2", 0.4f, -0.55f);
        Point("Point3", front, 0.4f);
        Point("Point4", front, -0.4f);
        Set("FloorMask", (LayerMask)(1 << FloorLayer));
        Set("WallMask", (LayerMask)(1 << WallLayer));
        // Eight inactive children, for example Player1Skin0 to Player1Skin7.
        var skins = Row(name + "Skin", 8, 0, player.transform, false);
        Set("Skins", skins);
        // Skin 0's Animator goes to the field Anim, and skin i's to Anim1 through Anim7.
        for (int i = 0; i < skins.Count; i++) Set(i == 0 ? "Anim" : "Anim" + i, skins[i].AddComponent<Animator>());
        Set("LifeCharacter", Row(name + "Life", 8, 0, null, false));
        Set("PrintLife", Row(name + "PrintLife", 3, 0, null, false));
        // The bullet template: a 0.3 trigger box carrying its own tag and a TBullet; the Bullet
        // field holds it for cloning.
        var bullet = Box(bulletTag, 0, 0, 0.3f, 0.3f, bulletTag, true);
        bullet.AddComponent<TBullet>();
        bullet.transform.parent = prefabs;
        Set("Bullet", bullet);
        return player;
    }
}
