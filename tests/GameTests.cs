using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The stand-in's Input, Time and SceneManager are shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit makes a new instance for each test, so every test gets its own fresh player.
/// </summary>
public class GameTests
{
    readonly GameObject player = new GameObject("Player");

    public GameTests()
    {
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Animator>();
        player.AddComponent<AudioSource>();
        player.AddComponent<PlayerController>().stage = 1;
        // Start is sent only after all four components are present.
        player.SendMessage("Start");
    }

    Rigidbody2D Body => player.GetComponent<Rigidbody2D>();
    Animator Animator => player.GetComponent<Animator>();
    static string Scene => SceneManager.GetActiveScene().name;

    // One frame as the engine runs it: its input, then Update.
    static void Frame(GameObject gameObject, bool click = false, params KeyCode[] keys)
    {
        Time.deltaTime = 0.1f;
        // Keys not passed are released. A key passed on two Frame calls in a row is down only on
        // the first.
        Input.SetFrame(click, keys);
        gameObject.SendMessage("Update");
    }

    /// <summary>
    /// Only the name matters to the handlers under test, for example "flag" against "Ground".
    /// </summary>
    static Collider2D Collider(string name) => new GameObject(name).AddComponent<Collider2D>();

    [Fact]
    public void ClicksLeadFromTitleThroughInstructionsToStage1()
    {
        var director = new GameObject("Director");
        director.AddComponent<OpenDirector>();
        SceneManager.LoadScene("OpenScene");
        Frame(director);
        Assert.Equal("OpenScene", Scene);
        Frame(director, click: true);
        Assert.Equal("ExplainScene", Scene);

        // A new director stands in for the scene the host would build after the load, since
        // nothing here builds scenes.
        director = new GameObject("Director");
        director.AddComponent<ExplainDirector>();
        Frame(director, click: true);
        Assert.Equal("Stage1", Scene);
    }

    [Fact]
    public void PagesShowOnePanelAndTheirButtons()
    {
        var ui = new GameObject("Canvas").AddComponent<UIManager>();
        // Panels 1 to 4, then prev, next and start; each expected string below gives one digit per
        // object in this order.
        var shown = new[] { ui.explain1 = new GameObject("1"), ui.explain2 = new GameObject("2"), ui.explain3 = new GameObject("3"), ui.explain4 = new GameObject("4"),
            new GameObject("prev"), new GameObject("next"), new GameObject("start") };
        (ui.prev_btn, ui.next_btn, ui.start_btn) = (shown[4].AddComponent<Button>(), shown[5].AddComponent<Button>(), shown[6].AddComponent<Button>());
        // The start button starts hidden, as the example host also sets it.
        shown[6].SetActive(false);

        // Moves by steps pages, then checks which of panels 1 to 4, prev, next and start show.
        void Shows(int steps, string expected)
        {
            // Positive steps call Next and negative steps call Prev; the check comes after one
            // Update frame.
            for (; steps > 0; steps--) ui.Next();
            for (; steps < 0; steps++) ui.Prev();
            Frame(ui.gameObject);
            Assert.Equal(expected, string.Concat(System.Array.ConvertAll(shown, o => o.activeSelf ? "1" : "0")));
        }

        // First page: panel 1 and next only. After one Next: panel 2, prev and next. After two
        // more: panel 4, prev and start. A further Next changes nothing, and two Prevs then show
        // panel 3 with prev, next and start.
        Shows(0, "1000010");
        Shows(1, "0100110");
        Shows(2, "0001101");
        Shows(1, "0001101");
        Shows(-2, "0010111");

        ui.GameStart();
        Assert.Equal("Stage1", Scene);
    }

    [Fact]
    public void WalksUpToMaxSpeedFacingTheKeysWay()
    {
        // Starting from rest, one frame of D gives an x velocity of 1, walking, and facing +1. One
        // frame of the opposite arrow brings it back to 0 and flips the facing to -1.
        Frame(player, false, KeyCode.D);
        Assert.Equal((1f, true, 1f), (Body.velocity.x, Animator.GetBool("walk"), player.transform.localScale.x));
        Frame(player, false, KeyCode.LeftArrow);
        Assert.Equal((0f, -1f), (Body.velocity.x, player.transform.localScale.x));
        // Three frames of A take it to -1, then -2, then -2 again, which is the cap.
        for (int i = 0; i < 3; i++) Frame(player, false, KeyCode.A);
        Assert.Equal((-2f, 1f), (Body.velocity.x, Animator.speed));
        Frame(player);
        // With no key, walking stops but the facing stays -1.
        Assert.Equal((false, -1f), (Animator.GetBool("walk"), player.transform.localScale.x));
    }

    [Fact]
    public void JumpsAgainOnlyAfterATriggerOtherThanAFlag()
    {
        void Jumps(bool jumps)
        {
            // Falling at -5, the keyless frame releases any Space held before, so the next frame
            // sees Space as newly down. A jump then gives 26, checked to 3 decimals; otherwise the
            // velocity stays -5.
            Body.velocity = new Vector2(0, -5);
            Frame(player);
            Frame(player, false, KeyCode.Space);
            Assert.Equal(jumps ? 26f : -5f, Body.velocity.y, 3);
        }

        Jumps(true);
        Assert.Equal((true, 1f), (Animator.GetBool("jump"), Animator.speed));
        Jumps(false);
        player.SendMessage("OnTriggerEnter2D", Collider("flag"));
        Jumps(false);
        // A flag trigger does not allow another jump; a trigger named Ground does.
        player.SendMessage("OnTriggerEnter2D", Collider("Ground"));
        Jumps(true);
    }

    [Fact]
    public void RespawnsOnlyOutsideTheField()
    {
        // (3.9, -9.9) is still inside the field. Beyond 4 on either side in x, or below -10, the
        // player goes back to (-3, -3.2).
        player.transform.position = new Vector2(3.9f, -9.9f);
        Frame(player);
        Assert.Equal(3.9f, player.transform.position.x);

        foreach (var outside in new[] { new Vector2(0, -10.1f), new Vector2(4.1f, 0), new Vector2(-4.1f, 0) })
        {
            player.transform.position = outside;
            Frame(player);
            Assert.Equal((-3f, -3.2f), (player.transform.position.x, player.transform.position.y));
        }
        Assert.True(player.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void HoldingRReloadsTheScene()
    {
        // After these loads stage2 is the active scene. Holding R must load it again, which raises
        // sceneLoaded.
        SceneManager.LoadScene("Stage1");
        SceneManager.LoadScene("stage2");
        string reloaded = null;
        System.Action<Scene> loaded = scene => reloaded = scene.name;
        SceneManager.sceneLoaded += loaded;
        Frame(player, false, KeyCode.R);
        // The handler is removed because the event is static and would otherwise outlive this
        // test.
        SceneManager.sceneLoaded -= loaded;
        Assert.Equal("stage2", reloaded);
    }

    [Fact]
    public void FlagLeadsToTheNextStage()
    {
        // Stages 1 to 3 lead to the next stage, and stage 4 to ClearScene.
        foreach (var (stage, next) in new[] { (1, "stage2"), (2, "stage3"), (3, "stage4"), (4, "ClearScene") })
        {
            player.GetComponent<PlayerController>().stage = stage;
            player.SendMessage("OnTriggerEnter2D", Collider("flag"));
            Assert.Equal(next, Scene);
        }
    }

    [Fact]
    public void BoneHidesAndTeleporterMoves()
    {
        // A bone under a numbered copy name still hides on a trigger.
        var bone = Collider("Bone (2)");
        player.SendMessage("OnTriggerEnter2D", bone);
        Assert.False(bone.gameObject.activeSelf);

        // A collision with Tel1 moves the player to (0.7, -3.8).
        player.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = new GameObject("Tel1") });
        Assert.Equal((0.7f, -3.8f), (player.transform.position.x, player.transform.position.y));
    }

    [Fact]
    public void DoorLoadsTheStagesNextScene()
    {
        var door = new GameObject("Door");
        var controller = door.AddComponent<StageController>();
        controller.player = player;
        SceneManager.LoadScene("Stage1");
        // A collision with anything other than the player leaves the scene unchanged.
        door.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = new GameObject("Box") });
        Assert.Equal("Stage1", Scene);

        foreach (var (stage, next) in new[] { (1, "TileScene"), (2, "TileScene2"), (3, "ClearScene") })
        {
            controller.stage = stage;
            door.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = player });
            Assert.Equal(next, Scene);
        }
    }

    [Fact]
    public void CloudHidesWhileThePlayerIsAbove()
    {
        var cloud = new GameObject("Cloud");
        var (renderer, collider) = (cloud.AddComponent<Renderer>(), cloud.AddComponent<Collider2D>());
        cloud.AddComponent<Diisappear_Cloud>().player = player;
        // A player 0.1 above the cloud's y of 0 hides its renderer and collider; at equal height
        // both show again.
        player.transform.position = new Vector2(0, 0.1f);
        Frame(cloud);
        Assert.Equal((false, false), (renderer.enabled, collider.enabled));
        player.transform.position = new Vector2(0, 0);
        Frame(cloud);
        Assert.Equal((true, true), (renderer.enabled, collider.enabled));
    }

    [Fact]
    public void LightClimbsClampsAndTurns()
    {
        var lamp = new GameObject("Light");
        var light = lamp.AddComponent<Light2D>();
        lamp.AddComponent<LightBlink>().maxIntencity = 10;
        lamp.SendMessage("Start");

        light.intensity = 8;
        // Starting at 8 with a maximum of 10, the intensity rises by 1 up to 11, then drops to 9.
        // It falls by 1 down to -1 and then goes back to 1.
        foreach (var expected in new[] { 9f, 10f, 11f, 9f, 8f, 7f, 6f, 5f, 4f, 3f, 2f, 1f, 0f, -1f, 1f })
        {
            Frame(lamp);
            Assert.Equal(expected, light.intensity);
        }
    }
}
