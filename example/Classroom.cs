// The start: plays the engine's part for the game's scripts. It builds scene 0 in code, registers
// the placeholder prefabs, and runs frames and input from commands read on standard input.
using System;
using System.Collections;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public static class Classroom
{
    // Frames are paced to real time, since Questions and Teacher time themselves with a Stopwatch.
    public static bool Paced = true;

    static GameObject _block, _crumpledPaper;

    public static void Main()
    {
        Setup();
        string line;
        while ((line = Console.ReadLine()) != null)
            Run(line);
    }

    public static void Setup()
    {
        Engine.AddResource("Materials/MAT_Outline", new Material { name = "MAT_Outline" });
        Engine.MakePrefabs(() =>
        {
            var popup = new GameObject("ScoreIndicatorPopUp_1");
            var indicator = popup.AddComponent<ScoreIndicatorObject>();
            indicator.text = Child(popup, "Text", 0, 0, 0).AddComponent<TextMesh>();
            indicator.background = Child(popup, "Background", 0, 0, 0);
            Engine.AddResource("Prefabs/ScoreIndicatorPopUp_1", popup);
            foreach (var ammo in new[] { "Apple", "Globe", "InkBottle", "LunchBox", "Paper", "Pencil", "PencilCase" })
                Engine.AddResource("Prefabs/Ammo_" + ammo, Selectable("Ammo_" + ammo, 0, 0, 0, ammo == "Pencil" ? "Pen" : "Untagged", false));
            _block = new GameObject("Block");
            _block.AddComponent<TextMesh>();
            _crumpledPaper = new GameObject("CrumpledPaper");
        });
        Engine.Register(0, Build);
        Engine.Load(0);
    }

    static void Build()
    {
        var player = Obj("Player", 0, 0, 0);
        player.AddComponent<PlayerScript>();
        var camera = Child(player, "Camera", 0, 1.2f, 0);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<Pick>().PickLayerMask = 1 << 8;
        camera.AddComponent<FlatCamControls>();
        var shooting = camera.AddComponent<Shooting>();
        camera.AddComponent<Cardboard>();
        camera.AddComponent<StereoController>();
        camera.AddComponent<CardboardHead>();

        Selectable("Ball", 0, 1.2f, 1.5f, "Untagged", true);
        Selectable("Pencil", -0.55f, 1.2f, 1.5f, "Pen", true);
        Box("Target", 3, 1, 3).AddComponent<ScoreAbleObject>().Score = 10;
        var bin = Box("Bin", -3, 1, 3).AddComponent<ScoreAbleObject>();
        bin.Score = 5;
        bin.CanScoreMultiple = true;
        var score = Obj("Score", 0, 0, 0);
        score.AddComponent<Text>();
        score.AddComponent<Score>();
        var countdown = Obj("Countdown", 0, 0, 0);
        countdown.AddComponent<Text>();
        countdown.AddComponent<Countdown>();
        countdown.AddComponent<GameCounter>();

        Box("Teacher", 0, 0, 8).AddComponent<Teacher>()._moveSpeed = 0.02f;
        Box("LeftEnd", -4, 1, 10, true).tag = "LeftEnd";
        Box("RightEnd", 4, 1, 10, true).tag = "RightEnd";
        Obj("Confiscated", 0, 1, 9).tag = "Confiscated";
        foreach (var student in new[] { Box("Student1", 1, 0, -2), Box("Student2", -1, 0, 3) })
        {
            student.AddComponent<StudentsLookAt>();
            student.AddComponent<ThrowAtPlayer>();
        }
        Obj("StudentManager", 0, 0, 0).AddComponent<StudentManager>();

        var paper = Box("Paper", 0, 0.8f, 1);
        paper.tag = "Paper";
        paper.transform.localScale = new Vector3(0.6f, 0.02f, 0.4f);
        paper.AddComponent<MeshRenderer>().material = new Material { name = "Paper", mainTexture = new Texture2D(64, 64) { name = "Paper" } };
        paper.AddComponent<WriteText>().ScrammbedPaper = _crumpledPaper;
        var corner = Child(paper, "PaperCorner", 0.25f, 0.815f, 1.15f);
        corner.transform.localScale = new Vector3(0.1f, 0.02f, 0.1f);
        corner.AddComponent<Collider>();
        var board = Obj("Board", 0, 2, 6);
        board.tag = "Screen";
        board.AddComponent<TextMesh>();
        Set(board.AddComponent<Questions>(), "_QuestionBlocks", _block);

        Box("Locker", 2, 1, -1, true).AddComponent<OpenLocker>();
        var hoop = Box("Hoop", -2, 2, 5, true);
        hoop.AddComponent<Baskeball_Particle>();
        for (int i = 1; i <= 3; i++)
            Child(hoop, "Spark" + i, -2, 2, 5).AddComponent<ParticleSystem>();
        Box("PenStop", 0, 0.5f, -0.5f, true).AddComponent<ButtTrigger>();
        var surprise = Obj("Surprise", 3, 2, 0);
        surprise.SetActive(false);
        Box("Switch", 3, 1, 0).AddComponent<SetActiveOnCollision>().Objects.Add(surprise);
        var gravityTrigger = Box("GravityTrigger", -3, 1, 0, true).AddComponent<InvokeMethodTrigger>();
        Obj("GravitySwitch", 0, 0, 0).AddComponent<TestInvoke>().invokeTrigger = gravityTrigger;

        var beamer = Obj("Beamer", 0, 2.5f, 7);
        beamer.AddComponent<MeshRenderer>();
        beamer.AddComponent<FlipBookAnimation>().Frames.AddRange(Enumerable.Range(1, 3).Select(i => new Texture2D(1, 1) { name = "Slide" + i }));
        var beamerLight = Obj("BeamerLight", 0, 3, 4);
        beamerLight.AddComponent<MeshRenderer>();
        beamerLight.AddComponent<BeamerFlicker>();

        var button = Obj("CardboardButton", 0, 0, 0);
        var cardboard = button.AddComponent<EnableCardboard>();
        cardboard.CameraGO = camera;
        cardboard.CardboardButtonImage = button.AddComponent<Image>();
        cardboard.CardboardSprites = Enumerable.Range(0, 10).Select(i => new Sprite { name = "Cardboard" + i }).ToArray();
        Obj("VRHotfix", 0, 0, 0).AddComponent<VRHotfix>();
        Obj("ResetButton", 0, 0, 0).AddComponent<ResetScene>();

        shooting.TNTParent = Obj("TNT", 0, 0, 0);
        for (int i = 1; i <= 3; i++)
        {
            var tnt = Child(shooting.TNTParent, "TNT" + i, 0, 0, 0);
            tnt.AddComponent<Rigidbody>();
            tnt.AddComponent<Collider>();
            tnt.AddComponent<Bullet>();
        }
    }

    static GameObject Obj(string name, float x, float y, float z)
    {
        var go = new GameObject(name);
        go.transform.position = new Vector3(x, y, z);
        return go;
    }

    static GameObject Child(GameObject parent, string name, float x, float y, float z)
    {
        var go = Obj(name, x, y, z);
        go.transform.parent = parent.transform;
        return go;
    }

    static GameObject Box(string name, float x, float y, float z, bool trigger = false)
    {
        var go = Obj(name, x, y, z);
        go.AddComponent<Collider>().isTrigger = trigger;
        return go;
    }

    static GameObject Selectable(string name, float x, float y, float z, string tag, bool kinematic)
    {
        var go = Box(name, x, y, z);
        go.tag = tag;
        go.layer = 8;
        go.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
        go.AddComponent<MeshRenderer>().material = new Material { name = name };
        go.AddComponent<Rigidbody>().isKinematic = kinematic;
        go.AddComponent<BaseSelectable>();
        return go;
    }

    // What the inspector does for a [SerializeField] private field.
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    public static void Run(string command)
    {
        var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case "frames":
                var clock = Stopwatch.StartNew();
                for (int i = 1; i <= int.Parse(words[1]); i++)
                {
                    Engine.Frame();
                    if (Paced)
                        Thread.Sleep(Math.Max(0, (int)(i * 1000 / 60 - clock.ElapsedMilliseconds)));
                }
                break;
            case "down":
            case "up":
                Engine.Mouse(int.Parse(words[1]), words[0] == "down");
                break;
            case "mouse":
                Engine.MouseAt(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
                break;
            case "key":
                Engine.Key(Enum.Parse<KeyCode>(words[1]));
                break;
            case "hit":
                Engine.Hit(Engine.Find(words[1]), Engine.Find(words[2]));
                break;
            case "call":
                Engine.Find(words[1]).SendMessage(words[2]);
                break;
            case "show" when words.Length == 1:
                Console.WriteLine(FormattableString.Invariant($"time {Time.time:F2} gravity {Physics.gravity}"));
                break;
            case "show":
                Show(Engine.Find(words[1]), "");
                break;
            case null:
                break;
            default:
                Console.WriteLine("unknown command: " + command);
                break;
        }
    }

    static void Show(GameObject go, string indent)
    {
        var t = go.transform;
        Console.WriteLine($"{indent}{go.name} active {go.activeSelf} position {t.position} rotation {t.rotation.eulerAngles} scale {t.localScale}");
        foreach (var component in go.GetComponents<Component>().Skip(1))
            Console.WriteLine($"{indent}  {component.GetType().Name}: " + string.Join(", ",
                component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public).Where(f => f.DeclaringType != typeof(UnityEngine.Object)).Select(f => f.Name + " " + Format(f.GetValue(component)))));
        for (int i = 0; i < t.childCount; i++)
            Show(t.GetChild(i).gameObject, indent + "  ");
    }

    static string Format(object value) => value switch
    {
        Material m => $"{m.name} {m.color} {Format(m.mainTexture)}",
        LayerMask mask => mask.value.ToString(),
        Texture2D texture => $"{texture.name} ({texture.GetPixels().Count(c => c.r == 0 && c.g == 0 && c.b == 0)} black)",
        Component c => c == null ? "null" : c.gameObject.name,
        UnityEngine.Object o => o == null ? "null" : o.name,
        string s => '"' + s + '"',
        IEnumerable list => "[" + string.Join(", ", list.Cast<object>().Select(Format)) + "]",
        IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
        _ => value?.ToString() ?? "null",
    };
}
