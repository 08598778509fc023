/*
 * Builds the game's two levels in code for Engine to load by index. Register pairs each entry of
 * Names with a build method, so the order of Names is the level number that Engine.Boot and
 * Application.loadedLevel use. Every build adds a camera and a loading screen. SceneOne then
 * creates Flashy, the shark, two spawners with their templates, the ground and the HUD, and fills
 * the scripts' fields with components made here and with assets that are bare objects carrying
 * only a name. Hud must run after Flashy, because it reads the GameLogics and GameOver components
 * that Flashy adds.
 */
using UnityEngine;
using UnityEngine.UI;

// The host's part: the two levels, built in code with blank, named placeholders for the art.
public static class Levels {
    public static readonly string[] Names = { "Menu", "SceneOne" };

    /// <summary>
    /// Menu sits at index 0 and SceneOne at 1: Program boots 0 and the tests boot 1 directly, so
    /// reordering Names changes both.
    /// </summary>
    public static void Register() => Engine.Register((Names[0], Menu), (Names[1], SceneOne));

    static void Menu() {
        Camera();
        Screen();
        new GameObject("Start").AddComponent<GoToLevel2>();
    }

    static void SceneOne() {
        Camera();
        Screen();
        GameObject flashy = Flashy();
        Shark(flashy);
        // The spawner gets a template that is out of the scene (see SmallFish), so only its copies
        // swim.
        new GameObject("SmallFishes").AddComponent<SmallFishesSpawn>().smallFish = SmallFish();
        new GameObject("BonusLights").AddComponent<SpawnLights>().bonusLight = Bulb();
        // The ground's box is 40 wide and 1 high around y = -5.5, so it covers y from -6 to -5 and
        // x from -20 to 20.
        Box(new GameObject("Ground") { tag = "Ground" }, 0, -5.5f, 40, 1);
        Hud(flashy);
    }

    /// <summary>
    /// With the camera at x = y = 0, Camera.ScreenToWorldPoint maps the screen centre (640, 360) to
    /// world (0, 0).
    /// </summary>
    static void Camera() => new GameObject("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);

    static void Screen() {
        new GameObject("LoadingScreen").AddComponent<LoadingScreen>().texture = Art<Texture2D>("loading");
    }

    static GameObject Flashy() {
        var flashy = new GameObject("Flashy") { tag = "Player" };
        SpriteRenderer sprite = flashy.AddComponent<SpriteRenderer>();
        sprite.sprite = Art<Sprite>("flashy");
        Animator animator = flashy.AddComponent<Animator>();
        // Box also places Flashy at the origin, with a box 1.5 wide and 1 high.
        Box(flashy, 0, 0, 1.5f, 1);
        // Both sounds live on Flashy and differ only by name, which is what AudioSource.Play
        // prints, for example "play switch".
        AudioSource switchSound = Sound(flashy, "switch"), biteSound = Sound(flashy, "bite");
        flashy.AddComponent<MovementFlashy>();

        TurnLightOnOff lights = flashy.AddComponent<TurnLightOnOff>();
        // Children are indexed in the order they are attached: Light1 is 0, Light2 is 1, Aura is 2
        // and RightClick is 3. Program.Status and the tests read GetChild(2) as the aura and
        // GetChild(3) as the reminder, so keep these calls in this order.
        lights.firstLight = Child(flashy, "Light1").AddComponent<Light>();
        lights.secondLight = Child(flashy, "Light2").AddComponent<Light>();
        lights.anime = animator;
        lights.audioSource = switchSound;
        lights.flashyDark = Art<RuntimeAnimatorController>("dark");
        lights.flashyLight = Art<RuntimeAnimatorController>("light");
        lights.flashyBite = Art<RuntimeAnimatorController>("bite");
        // The aura and the right-click reminder start hidden.
        Child(flashy, "Aura").SetActive(false);
        Child(flashy, "RightClick").SetActive(false);

        CollidingOtherFishes eating = flashy.AddComponent<CollidingOtherFishes>();
        eating.bite = biteSound;
        eating.anime = animator;
        eating.flashyDead = Art<RuntimeAnimatorController>("dead");
        flashy.AddComponent<GameLogics>();
        GameOver over = flashy.AddComponent<GameOver>();
        over.sr = sprite;
        over.animator = animator;
        over.hungryDead = Art<Sprite>("hungry dead");
        return flashy;
    }

    static void Shark(GameObject flashy) {
        var shark = new GameObject("Shark") { tag = "Shark" };
        Box(shark, 0, 0, 2, 1);
        MovementShark movement = shark.AddComponent<MovementShark>();
        movement.flashy = flashy.transform;
        // SharkAlert is the shark's only child, index 0, whose z the tests read.
        movement.SharkAlert = Child(shark, "SharkAlert");
    }

    static GameObject SmallFish() {
        var fish = new GameObject("SmallFish") { tag = "SmallerFish" };
        Box(fish, 0, 0, 0.6f, 0.4f);
        fish.AddComponent<FishMovement>();
        // Taking the template out of Engine's object list keeps it from updating, colliding or
        // being found. Its scripts were queued for Awake and Start when they were added, but Frame
        // skips any whose object is not in the list, so they never start.
        fish.KeepOutOfScene();
        return fish;
    }

    static GameObject Bulb() {
        var bulb = new GameObject("Bulb");
        BonusLights bonus = bulb.AddComponent<BonusLights>();
        bonus.sr = bulb.AddComponent<SpriteRenderer>();
        bonus.sr.sprite = Art<Sprite>("bulb");
        bonus.broken = Art<Sprite>("broken bulb");
        bonus.rb = bulb.AddComponent<Rigidbody2D>();
        // This is a tenth of normal gravity: the bulb's downward speed grows by 0.981 units a
        // second, every second.
        bonus.rb.gravityScale = 0.1f;
        Box(bulb, 0, 0, 0.5f, 0.5f);
        // Glow is the bulb's child 0, and the tests expect it to be inactive once the bulb breaks.
        Child(bulb, "Glow");
        bulb.KeepOutOfScene();
        return bulb;
    }

    static void Hud(GameObject flashy) {
        GameLogics logic = flashy.GetComponent<GameLogics>();
        logic.scoreText = new GameObject("Score").AddComponent<GUIText>();
        logic.highScoreText = new GameObject("HighScore").AddComponent<GUIText>();
        logic.slider = new GameObject("Hunger").AddComponent<Slider>();
        logic.fill = new GameObject("Fill").AddComponent<Image>();
        GameOver over = flashy.GetComponent<GameOver>();
        over.RestartRenderer = new GameObject("Restart").AddComponent<SpriteRenderer>();
        // The restart sign stays hidden until the game ends.
        over.RestartRenderer.enabled = false;

        Ultimate ultimate = new GameObject("Ultimate").AddComponent<Ultimate>();
        ultimate.firstLight = HudBulb(1);
        ultimate.secondLight = HudBulb(2);
        ultimate.thirdLight = HudBulb(3);
        ultimate.fourthLight = HudBulb(4);
        ultimate.player = flashy;
        ultimate.lightened = Art<Sprite>("lightened");
        ultimate.unlightened = Art<Sprite>("unlightened");
        ultimate.EatBulb = Sound(ultimate.gameObject, "bulb");
    }

    /// <summary>
    /// A HUD bulb starts with an empty SpriteRenderer and no sprite.
    /// </summary>
    static GameObject HudBulb(int number) {
        var bulb = new GameObject("HudBulb" + number);
        bulb.AddComponent<SpriteRenderer>();
        return bulb;
    }

    /// <summary>
    /// The child is created at the world origin, because positions are not relative to a parent.
    /// Load skips parented objects, so a child is only killed through its parent.
    /// </summary>
    static GameObject Child(GameObject parent, string name) {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }

    /// <summary>
    /// Each call adds another Collider2D, and the engine uses only the first enabled one, so call
    /// Box once per object. The z of the size is not used.
    /// </summary>
    static void Box(GameObject g, float x, float y, float width, float height) {
        g.transform.position = new Vector3(x, y, 0);
        g.AddComponent<Collider2D>().size = new Vector3(width, height, 0);
    }

    /// <summary>
    /// The name given here is what Play prints.
    /// </summary>
    static AudioSource Sound(GameObject g, string name) {
        AudioSource source = g.AddComponent<AudioSource>();
        source.name = name;
        return source;
    }

    /// <summary>
    /// Assets are bare objects that carry only a name, which Program.Name prints and the tests
    /// compare.
    /// </summary>
    static T Art<T>(string name) where T : Object, new() => new T { name = name };
}
