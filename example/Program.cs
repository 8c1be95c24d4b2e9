// The host's part: lays out the scenes in code and runs frames on typed lines.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Start holds only the Canvas, so Show prints just the scene name until Main1 is loaded.
Load("Start");
for (string line; (line = Console.ReadLine()) != null; Console.WriteLine(Show()))
{
    // The first word carries the key letters and the last word the frame count: "rj 30" holds
    // right, presses jump and runs 30 frames, while "click Main1" passes Main1 to the buttons.
    var words = line.Split(' ');
    if (words[0] == "click")
    {
        GameObject.Find("Canvas").GetComponent<SceneC>().OnClick(words[^1]);
    }
    // A click runs no frame but loads its scene.
    int.TryParse(words[^1], out int frames);
    // A line with no number, such as "click Main1" or a bare "r", parses to 0 frames, so Run only
    // loads a requested scene.
    Run(words[0], frames);
}

public partial class Program
{
    public static string scene;

    // Jump is a press: the first frame only.
    public static void Run(string keys, int frames)
    {
        // l wins over r, so "lr" gives -1; a word with neither letter gives 0.
        Input.horizontal = keys.Contains('l') ? -1 : keys.Contains('r') ? 1 : 0;
        // Stops once a frame has requested a scene, so no later frame runs in the old scene.
        for (int i = 0; i < frames && SceneManager.requested == null; i++)
        {
            Input.jump = i == 0 && keys.Contains('j');
            Engine.Frame();
        }
        if (SceneManager.requested != null)
        {
            Load(SceneManager.requested);
        }
    }

    // What the scene files would hold.
    public static void Load(string name)
    {
        scene = name;
        // Cleared so the next Run does not load this scene again; the object list is emptied so
        // Find sees only the new scene.
        SceneManager.requested = null;
        GameObject.scene.Clear();
        new GameObject("Canvas").AddComponent<SceneC>();
        if (name != "Main1")
        {
            return;
        }
        // Centred at 47 with width 100, the ground spans x -3 to 97 with its top at 0.5, where
        // boxes placed at y 1 rest; layer 8 is the only bit in groundLayer's mask, 1 << 8.
        Box("Ground", 47, 0, 100).layer = 8;
        var player = Box("Charactor", 0, 1, 1);
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Animator>();
        player.AddComponent<SpriteRenderer>();
        var controller = player.AddComponent<PlayerController>();
        controller.txt = new GameObject("Time").AddComponent<Text>();
        controller.groundLayer = (LayerMask)(1 << 8);
        // A trigger, so the player passes through it and gets OnTriggerEnter2D instead of standing
        // on it.
        var enemy = Box("Enemy", 10, 1, 1);
        enemy.tag = "Enemy";
        enemy.GetComponent<BoxCollider2D>().isTrigger = true;
        enemy.AddComponent<Animator>();
        enemy.AddComponent<EnemyController>();
        Box("Goal", 18, 1, 1);
        var camera = new GameObject("Camera");
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<CameraController>().player = player;
    }

    static GameObject Box(string name, float x, float y, float width)
    {
        var box = new GameObject(name);
        box.transform.position = new Vector2(x, y);
        box.AddComponent<BoxCollider2D>().size = new Vector2(width, 1);
        return box;
    }

    static string Show()
    {
        var player = GameObject.Find("Charactor");
        if (player == null)
        {
            return scene;
        }
        var (p, c) = (player.transform.position, GameObject.Find("Camera").transform.position);
        var values = new[] { player, GameObject.Find("Enemy") }.SelectMany(o => o.GetComponent<Animator>().values);
        return $"{scene} player {p.x:f2} {p.y:f2} time {player.GetComponent<PlayerController>().txt.text} camera {c.x:f2} {c.y:f2}" + string.Concat(values.Select(v => $" {v.Key}={v.Value}"));
    }
}
