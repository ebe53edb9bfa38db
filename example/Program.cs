// Plays the engine's part: builds each scene loaded and plays a frame a line of input (see the README).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

var objects = new List<GameObject>();
string loaded = null;
UIManager ui = null;
GameObject player = null;
Light2D light = null;
SceneManager.sceneLoaded += scene => loaded = scene.name;
SceneManager.LoadScene("OpenScene");
Build();

string line;
while ((line = Console.ReadLine()) != null)
{
    // Empty entries are dropped, so repeated or trailing spaces in a line add no words.
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    // Each input line is one frame of a fixed 0.1 seconds, the same step the tests use.
    Time.deltaTime = 0.1f;
    // A word counts as a key only if it spells a KeyCode member exactly, such as "Space" or "D".
    // SetFrame compares with the previous line, so a key repeated on consecutive lines is down
    // only on the first of them.
    Input.SetFrame(words.Contains("click"), words.Where(w => Enum.IsDefined(typeof(KeyCode), w)).Select(Enum.Parse<KeyCode>).ToArray());
    // The words next, prev and start reach the UIManager handlers only while ui is set, which
    // Build does just for ExplainScene.
    foreach (var (word, handler) in new[] { ("next", "Next"), ("prev", "Prev"), ("start", "GameStart") })
    {
        if (ui != null && words.Contains(word))
        {
            ui.gameObject.SendMessage(handler);
        }
    }
    // A word naming an active object other than the player touches it. ToList takes the set of
    // touched objects before any handler runs, so one that hides an object does not change the
    // loop.
    foreach (var touched in objects.Where(o => player != null && o != player && o.activeSelf && words.Contains(o.name)).ToList())
    {
        // An object with a Collider2D (Cloud, flag, Bone) is a trigger for the player. Any other
        // object (Tel, Door) gets a collision on both sides, which is how the door's
        // StageController sees the player.
        if (touched.GetComponent<Collider2D>() is Collider2D trigger)
        {
            player.SendMessage("OnTriggerEnter2D", trigger);
        }
        else
        {
            player.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = touched });
            touched.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = player });
        }
    }
    // Updates run after the touches and before the bodies move. An inactive object gets nothing,
    // because SendMessage returns early for it.
    objects.ForEach(o => o.SendMessage("Update"));
    // Physics is done here: each body moves by velocity times deltaTime, so a velocity of (1, 0)
    // moves x by 0.1 per line.
    foreach (var body in objects.Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null))
    {
        body.transform.position = new Vector2(body.transform.position.x + body.velocity.x * Time.deltaTime, body.transform.position.y + body.velocity.y * Time.deltaTime);
    }
    // A scene loaded during this frame is built only now, after the frame. False means Build
    // printed a scene name it does not build, and input stops.
    if (!Build())
    {
        break;
    }
    // The state is empty without a player; light is read only alongside the player, and Build sets
    // both for every stage.
    var state = player == null ? "" : $" player {(Vector2)player.transform.position} velocity {player.GetComponent<Rigidbody2D>().velocity} facing {player.transform.localScale.x}"
        + $" walk {player.GetComponent<Animator>().GetBool("walk")}, audio played {player.GetComponent<AudioSource>().isPlaying}, light {light.intensity:0.00},";
    // An object counts as hidden when it is inactive or its Renderer is disabled. With no
    // Renderer, the ?. check yields null rather than false, so only activeSelf counts.
    Console.WriteLine($"{SceneManager.GetActiveScene().name}:{state} hidden: {string.Join(", ", objects.Where(o => !o.activeSelf || o.GetComponent<Renderer>()?.enabled == false).Select(o => o.name))}");
}

// Builds and starts the scene loaded last; false, after printing its name, for one it does not build.
bool Build()
{
    // With nothing loaded since the last Build, the current objects stay as they are.
    if (loaded == null)
    {
        return true;
    }
    var name = loaded;
    // loaded is cleared before building, so a scene loaded by a Start below is kept for the next
    // Build rather than lost.
    loaded = null;
    objects.Clear();
    ui = null;
    player = null;
    // Names match case as written: Stage1 gives 1 and stage4 gives 4. Any other name gives an
    // IndexOf of -1, which yields 0, so it is not a stage.
    int stage = Array.IndexOf(new[] { "Stage1", "stage2", "stage3", "stage4" }, name) + 1;
    if (name == "OpenScene")
    {
        Add("Director").AddComponent<OpenDirector>();
    }
    else if (name == "ExplainScene")
    {
        Add("Director").AddComponent<ExplainDirector>();
        ui = Add("Canvas").AddComponent<UIManager>();
        (ui.explain1, ui.explain2, ui.explain3, ui.explain4) = (Add("explain1"), Add("explain2"), Add("explain3"), Add("explain4"));
        (ui.next_btn, ui.prev_btn, ui.start_btn) = (Add("next").AddComponent<Button>(), Add("prev").AddComponent<Button>(), Add("start").AddComponent<Button>());
        ui.start_btn.gameObject.SetActive(false);
    }
    else if (stage > 0)
    {
        player = Add("Player", -3f, -3.2f);
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Animator>();
        player.AddComponent<AudioSource>();
        // The stage is set before Start is sent to every object at the end.
        player.AddComponent<PlayerController>().stage = stage;
        var cloud = Add("Cloud", -3f, -2.5f);
        cloud.AddComponent<Renderer>();
        cloud.AddComponent<Collider2D>();
        cloud.AddComponent<Diisappear_Cloud>().player = player;
        light = Add("Light").AddComponent<Light2D>();
        light.gameObject.AddComponent<LightBlink>();
        // flag and Bone get colliders so that touching them is a trigger; Tel gets none, so
        // touching it is a collision.
        Add("flag").AddComponent<Collider2D>();
        Add("Bone").AddComponent<Collider2D>();
        Add("Tel");
        var door = Add("Door").AddComponent<StageController>();
        (door.stage, door.player) = (stage, player);
    }
    else
    {
        // Scenes such as TileScene or ClearScene are not built here.
        Console.WriteLine(name);
        return false;
    }
    // Start goes out only once every object of the scene exists.
    objects.ForEach(o => o.SendMessage("Start"));
    return true;
}

GameObject Add(string name, float x = 0, float y = 0)
{
    var o = new GameObject(name);
    o.transform.position = new Vector2(x, y);
    objects.Add(o);
    return o;
}
