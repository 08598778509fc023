/*
 * Plays SceneOne through Program.Command, the way the console does, and checks the scripts'
 * components, their static fields, the console text and PlayerPrefs. The constructor resets the
 * statics that Engine.Boot does not touch, and captures console output so that sounds can be
 * asserted as "play <name>" lines. It also gives PlayerPrefs a fresh temporary file, boots level 1
 * and runs half a second so that every script has started. Time moves only through "wait"
 * commands, at 60 frames a second, and Touch and Starve are small helpers built on them.
 */
using System.IO;
using UnityEngine;
using Xunit;

// The scripts keep static state, so every test starts from a fresh load with the statics a fresh process has.
public class GameTests {
    /// <summary>
    /// Collects everything the game prints, including the lines from AudioSource.Play.
    /// </summary>
    readonly StringWriter console = new StringWriter();

    public GameTests() {
        System.Console.SetOut(console);
        // GetTempFileName creates an empty file, so each test starts with no saved high score.
        PlayerPrefs.path = Path.GetTempFileName();
        GameOver.IsGameOver = false;
        TurnLightOnOff.IsLightOn = false;
        GameLogics.Score = 0;
        GameLogics.IsRightClicked = false;
        Ultimate.IsUltimateOn = false;
        Levels.Register();
        Engine.Boot(1);
        // Half a second is 30 frames, enough for every script's Awake and Start to have run.
        Run("wait 0.5");
    }

    /// <summary>
    /// Fails the test if a command is not recognised, instead of letting it do nothing.
    /// </summary>
    static void Run(string line) => Assert.True(Program.Command(line));

    static T[] All<T>() where T : Component => UnityEngine.Object.FindObjectsOfType<T>();

    /// <summary>
    /// Looked up again on each use, so after a restart it returns the new Flashy.
    /// </summary>
    static GameObject Flashy => All<GameLogics>()[0].gameObject;

    static Transform Shark => All<MovementShark>()[0].transform;

    static string Animation => Flashy.GetComponent<Animator>().runtimeAnimatorController.name;

    /// <summary>
    /// Putting both positions equal makes the boxes overlap. The one frame that follows (0.02 s is
    /// 1.2, rounded to 1 frame) lets Physics send OnTriggerStay2D to both objects.
    /// </summary>
    static void Touch(Component thing, GameObject other) {
        thing.transform.position = other.transform.position;
        Run("wait 0.02");
    }

    static void Starve() {
        // At the drain of 0.15 a frame that the hunger test checks, 0.5 runs out within four
        // frames, so the six frames here are enough.
        GameLogics.Hunger = 0.5f;
        Run("wait 0.1");
    }

    [Fact]
    public void Menu_click_shows_the_loading_screen_and_opens_SceneOne() {
        Engine.Boot(0);
        Run("wait 0.1");
        // The click only requests a load, and Frame performs it at its end, so the level is
        // already 1 when the command returns.
        Run("left 100 100");
        Assert.Equal(1, Application.loadedLevel);
        Assert.True(All<GUITexture>()[0].enabled);
        Run("wait 0.1");
        Assert.False(All<GUITexture>()[0].enabled);
    }

    [Fact]
    public void Left_click_steers_Flashy_toward_the_point_facing_it_and_kept_on_screen() {
        // Screen (352, 504) is world ((352 - 640) / 72, (504 - 360) / 72) = (-4, 2), which is up
        // and to the left of Flashy's start.
        Run("left 352 504");
        Run("wait 2");
        Vector3 at = Flashy.transform.position;
        Assert.InRange(at.x, -4.8f, -3.2f);
        Assert.InRange(at.y, 1.2f, 2.8f);
        Assert.Equal(180, Flashy.transform.rotation.eulerAngles.y, 1);
        // Screen (1280, 0) is world (8.89, -5), but Flashy must stay at x between 8 and 8.2 and at
        // y = -4.5.
        Run("left 1280 0");
        Run("wait 5");
        Assert.InRange(Flashy.transform.position.x, 8, 8.2f);
        Assert.Equal(-4.5f, Flashy.transform.position.y);
    }

    [Fact]
    public void Right_click_turns_both_lights_on_then_off_and_ends_the_reminder() {
        Run("wait 4");
        // Child 3 is the right-click reminder, shown after 4.5 s without a right click.
        Assert.True(Flashy.transform.GetChild(3).gameObject.activeSelf);
        Run("right");
        TurnLightOnOff lights = Flashy.GetComponent<TurnLightOnOff>();
        Assert.True(TurnLightOnOff.IsLightOn);
        Assert.Equal(10, lights.firstLight.intensity + lights.secondLight.intensity);
        Assert.Equal("light", Animation);
        Assert.Contains("play switch", console.ToString());
        Assert.False(Flashy.transform.GetChild(3).gameObject.activeSelf);
        Run("wait 0.5");
        Run("right");
        Assert.False(TurnLightOnOff.IsLightOn);
        Assert.Equal(0, lights.firstLight.intensity + lights.secondLight.intensity);
        Run("wait 0.02");
        Assert.Equal("dark", Animation);
    }

    [Fact]
    public void In_the_light_touching_a_small_fish_eats_it() {
        Run("right");
        FishMovement fish = All<FishMovement>()[0];
        float hunger = GameLogics.Hunger;
        Touch(fish, Flashy);
        Assert.Equal(1, GameLogics.Score);
        // A bite adds close to 15, less one frame's drain: 15 - 0.15 = 14.85 lies in the range.
        Assert.InRange(GameLogics.Hunger, hunger + 14.5f, hunger + 15);
        // A destroyed object converts to false through Object's bool operator.
        Assert.False(fish);
        Assert.Contains("play bite", console.ToString());
        Run("wait 0.02");
        Assert.Equal("bite", Animation);
    }

    [Fact]
    public void In_the_dark_nothing_is_eaten_and_the_shark_does_not_bite() {
        FishMovement fish = All<FishMovement>()[0];
        Touch(fish, Flashy);
        Assert.Equal(0, GameLogics.Score);
        Assert.True(fish);
        Touch(Shark, Flashy);
        Assert.False(GameOver.IsGameOver);
        Assert.DoesNotContain("play bite", console.ToString());
    }

    [Fact]
    public void Hunger_drains_into_the_slider_whose_fill_is_green_then_blinks_then_hides() {
        GameLogics logic = Flashy.GetComponent<GameLogics>();
        float hunger = GameLogics.Hunger;
        Run("wait 0.02");
        // The precision of 3 decimals absorbs float error in one frame's drain of 0.15.
        Assert.Equal(hunger - 0.15f, GameLogics.Hunger, 3);
        Assert.Equal(GameLogics.Hunger, logic.slider.value);
        Assert.Equal(Color.green, logic.fill.color);
        GameLogics.Score = 7;
        // Low hunger makes the fill alternate colours: black after 0.2 s, then red after another
        // 0.17 s.
        GameLogics.Hunger = 30;
        Run("wait 0.2");
        Assert.Equal(Color.black, logic.fill.color);
        Run("wait 0.17");
        Assert.Equal(Color.red, logic.fill.color);
        Assert.Equal("7", logic.scoreText.text);
        Assert.True(logic.fill.enabled);
        Starve();
        Assert.False(logic.fill.enabled);
    }

    [Fact]
    public void Starving_ends_the_game_and_shows_the_kept_high_score() {
        GameLogics.Score = 3;
        // Hunger starts at 100 and has drained to about 95.5 after the constructor's half second.
        // 14 s at 9 a second removes 126, so Flashy starves.
        Run("wait 14");
        GameOver over = Flashy.GetComponent<GameOver>();
        Assert.True(GameOver.IsGameOver);
        Assert.Equal("hungry dead", over.sr.sprite.name);
        Assert.False(over.animator.enabled);
        Assert.True(over.RestartRenderer.enabled);
        Assert.Equal("High Score: 3", Flashy.GetComponent<GameLogics>().highScoreText.text);
        Assert.Equal(3, PlayerPrefs.GetInt("highscore"));
        float y = Flashy.transform.position.y;
        Run("wait 0.5");
        // A starved Flashy rises after the game ends, while a bitten one sinks, as the shark test
        // shows.
        Assert.True(Flashy.transform.position.y > y);
    }

    [Fact]
    public void High_score_is_replaced_only_by_a_higher_one_and_outlives_a_reload() {
        PlayerPrefs.SetInt("highscore", 5);
        GameLogics.Score = 3;
        Starve();
        Assert.Equal(5, PlayerPrefs.GetInt("highscore"));
        Assert.Equal("High Score: 5", Flashy.GetComponent<GameLogics>().highScoreText.text);
        Run("key R");
        Run("wait 0.5");
        GameLogics.Score = 8;
        Starve();
        // Setting the path to itself drops the cached values, so GetInt reads the file again,
        // which proves that 8 was saved.
        PlayerPrefs.path = PlayerPrefs.path;
        Assert.Equal(8, PlayerPrefs.GetInt("highscore"));
    }

    [Fact]
    public void R_does_nothing_before_game_over_and_restarts_everything_after() {
        GameObject flashy = Flashy;
        Run("right");
        GameLogics.Score = 4;
        // Before the game is over, R is ignored: Flashy and the score survive.
        Run("key R");
        Assert.True(flashy);
        Assert.Equal(4, GameLogics.Score);
        Starve();
        Run("key R");
        // The restart reloads the level, which destroys the old Flashy and resets the statics to
        // their starting values.
        Assert.False(flashy);
        Assert.Equal(0, GameLogics.Score);
        Assert.Equal(100, GameLogics.Hunger);
        Assert.False(GameOver.IsGameOver || TurnLightOnOff.IsLightOn || GameLogics.IsRightClicked);
        Run("wait 4.5");
        Assert.True(Flashy.transform.GetChild(3).gameObject.activeSelf);
    }

    [Fact]
    public void Small_fish_spawn_at_the_edges_swim_across_pushed_back_in_the_dark_and_go_after_20_seconds() {
        Run("wait 3");
        FishMovement[] fish = All<FishMovement>();
        Assert.Equal(4, fish.Length);
        Vector3 first = fish[0].transform.position;
        // A rotation whose y is near 1 is a half turn about Y. Such a fish must start at x between
        // 4.7 and 4.85, and any other fish at the mirrored x.
        bool left = fish[0].transform.rotation.y >= .8f;
        Assert.InRange(left ? first.x : -first.x, 4.7f, 4.85f);
        // A fish sits at z = 10 in the dark and is brought to z = 0 once the light is on.
        Assert.Equal(10, first.z);
        Run("right");
        Assert.Equal(0, fish[0].transform.position.z);
        Run("wait 0.5");
        Run("right");
        // Counted from the spawn, the fish is still there just under 20 s later and gone just
        // after.
        Run("wait 15.9");
        Assert.True(fish[0]);
        Run("wait 0.2");
        Assert.False(fish[0]);
    }

    [Fact]
    public void Shark_chases_Flashy_in_the_light_once_a_fish_is_eaten_and_bites() {
        float side = Shark.position.x;
        // The shark starts far off screen, at x = 45 or -45.
        Assert.Equal(45, System.Math.Abs(side));
        Run("right");
        Run("wait 1");
        Assert.Equal(side, Shark.position.x);
        Touch(All<FishMovement>()[0], Flashy);
        Run("wait 1");
        // After a second of chase the shark is about 5 units nearer the middle, from 45 to about
        // 40 on its side, checked to one decimal.
        Assert.Equal(System.Math.Abs(side) - 5, System.Math.Abs(Shark.position.x), 1);
        // The alert child's z takes its sign from the side the shark is on, and it flips when the
        // shark is moved across.
        Assert.Equal(side > 0 ? 10 : -10, Shark.GetChild(0).localPosition.z);
        Shark.position = new Vector3(-Shark.position.x, 0, 0);
        Run("wait 0.05");
        Assert.Equal(side > 0 ? -10 : 10, Shark.GetChild(0).localPosition.z);
        Run("right");
        float x = Shark.position.x;
        Run("wait 1");
        Assert.Equal(x, Shark.position.x);
        // In the dark the shark stops chasing and is sent back to z = 10.
        Assert.Equal(10, Shark.position.z);
        Run("right");
        FishMovement fish = All<FishMovement>()[0];
        // A fish placed on the shark in the light disappears without adding to the score, so the
        // shark ate it, not Flashy.
        fish.transform.position = Shark.position;
        Run("wait 0.02");
        Assert.False(fish);
        Assert.Equal(1, GameLogics.Score);
        Touch(Shark, Flashy);
        Assert.True(GameOver.IsGameOver);
        Assert.Equal("dead", Animation);
        float y = Flashy.transform.position.y;
        Run("wait 0.5");
        Assert.True(Flashy.transform.position.y < y);
    }

    [Fact]
    public void Bulbs_fall_are_collected_by_touch_or_break_on_the_seabed_and_go_after_9_seconds() {
        Collider2D body = Flashy.GetComponent<Collider2D>();
        // The engine uses only an enabled box, so disabling Flashy's box lets bulbs fall past it
        // without being collected.
        body.enabled = false;
        Run("wait 1.4");
        Assert.Empty(All<BonusLights>());
        Run("wait 4.2");
        BonusLights first = All<BonusLights>()[0];
        Assert.InRange(first.transform.position.y, -2.5f, 5.999f);
        body.enabled = true;
        Touch(first, Flashy);
        Assert.Equal(1, Ultimate.BulbsCollected);
        Assert.False(first);
        body.enabled = false;
        Run("wait 7.1");
        // [^1] takes the most recently spawned bulb.
        BonusLights bulb = All<BonusLights>()[^1];
        // The loop waits up to 60 times 0.1 s for the bulb to reach the seabed and break.
        for (int i = 0; i < 60 && bulb.sr.sprite.name == "bulb"; i++)
            Run("wait 0.1");
        Assert.Equal("broken bulb", bulb.sr.sprite.name);
        Assert.True(bulb.rb.isKinematic);
        Assert.False(bulb.transform.GetChild(0).gameObject.activeSelf);
        body.enabled = true;
        Touch(bulb, Flashy);
        Assert.Equal(1, Ultimate.BulbsCollected);
        // A broken bulb is not collected: the count stays at 1 and the bulb survives the touch.
        Assert.True(bulb);
        Run("wait 4.4");
        Assert.False(bulb);
    }

    [Fact]
    public void Four_bulbs_fire_the_ultimate_which_resets_about_a_second_later() {
        Run("wait 1.5");
        GameObject bulb = All<SpawnLights>()[0].bonusLight;
        Ultimate ultimate = All<Ultimate>()[0];
        // The shark is moved close; the ultimate is expected to send it back to x = ±45.
        Shark.position = new Vector3(3, 3, 0);
        GameObject[] hud = { ultimate.firstLight, ultimate.secondLight, ultimate.thirdLight, ultimate.fourthLight };
        for (int i = 0; i < 4; i++) {
            // Each copy appears on Flashy, and Instantiate points the copy's sr and rb fields at
            // its own components. Three frames later, the HUD bulb for that count is lit.
            UnityEngine.Object.Instantiate(bulb, Flashy.transform.position, Quaternion.identity);
            Run("wait 0.05");
            Assert.Equal("lightened", hud[i].GetComponent<SpriteRenderer>().sprite.name);
        }
        Assert.Contains("play bulb", console.ToString());
        Assert.True(TurnLightOnOff.IsLightOn);
        Assert.True(Flashy.transform.GetChild(2).gameObject.activeSelf);
        Assert.Equal(45, System.Math.Abs(Shark.position.x));
        // About a second after firing, the ultimate clears the count, the HUD bulbs and the aura.
        Run("wait 1");
        Assert.Equal(0, Ultimate.BulbsCollected);
        Assert.All(hud, light => Assert.Equal("unlightened", light.GetComponent<SpriteRenderer>().sprite.name));
        Assert.False(Flashy.transform.GetChild(2).gameObject.activeSelf);
    }
}
