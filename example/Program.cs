/*
 * Runs the game as a text console. Main registers the levels, boots level 0 and prints one status
 * line. Then, for every line read until input ends, it runs Command and prints either the new
 * status or a usage hint. Command turns each command into input state plus one or more
 * Engine.Frame calls, and clears that input again afterwards. Status reads whatever objects are
 * live: in the menu it reports only the level and the loading screen, and in SceneOne it adds
 * Flashy's game state, the shark, and the nearest fish and bulb.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

// The start: plays the levels from typed commands and prints what the screen would show.
public static class Program {
    public static void Main() {
        Levels.Register();
        Engine.Boot(0);
        Console.WriteLine(Status());
        string line;
        while ((line = Console.ReadLine()) != null)
            Console.WriteLine(Command(line) ? Status() : "unknown command '" + line + "': use left X Y, right, key R or wait S");
    }

    public static bool Command(string line) {
        // Empty entries are dropped, so repeated spaces between words are accepted.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float x, y;
        // X and Y are screen pixels; for example, the camera turns (352, 504) into world (-4, 2).
        if (words.Length == 3 && words[0] == "left" && Number(words[1], out x) && Number(words[2], out y)) {
            Input.mousePosition = new Vector3(x, y, 0);
            Press(0);
        } else if (words.Length == 1 && words[0] == "right") {
            Press(1);
        } else if (words.Length == 2 && words[0] == "key" && words[1] == "R") {
            // R counts as pressed for a single frame, so GetKeyDown sees it only once.
            Input.keysDown.Add(KeyCode.R);
            Engine.Frame();
            Input.keysDown.Clear();
        } else if (words.Length == 2 && words[0] == "wait" && Number(words[1], out x)) {
            // At 60 frames a second, S seconds is Math.Round(S * 60) frames. So wait 0.5 runs 30
            // frames, wait 0.02 runs 1 (1.2 rounds down), and a negative S runs none.
            for (int i = 0; i < Math.Round(x * 60); i++)
                Engine.Frame();
        } else {
            return false;
        }
        return true;
    }

    /// <summary>
    /// The button is down for one frame only, so a click is seen by that frame's scripts and by
    /// nothing after.
    /// </summary>
    static void Press(int button) {
        Input.mouseButtons[button] = true;
        Engine.Frame();
        Input.mouseButtons[button] = false;
    }

    /// <summary>
    /// Invariant culture makes "0.5" parse the same way whatever the machine's locale.
    /// </summary>
    static bool Number(string word, out float value) => float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);

    public static string Status() {
        string status = "level " + Levels.Names[Application.loadedLevel];
        // Only SceneOne has a GameLogics; without one, the report on Flashy and the other actors
        // is skipped.
        GameLogics logic = Find<GameLogics>().FirstOrDefault();
        if (logic != null) {
            GameObject flashy = logic.gameObject;
            GameOver over = flashy.GetComponent<GameOver>();
            Color fill = logic.fill.color;
            status += " | score " + GameLogics.Score + " | hunger " + Show(GameLogics.Hunger) + " | slider " + Show(logic.slider.value)
                + " | fill " + (!logic.fill.enabled ? "hidden" : fill == Color.green ? "green" : fill == Color.red ? "red" : fill == Color.black ? "black" : "none")
                + " | light " + flashy.GetComponent<TurnLightOnOff>().firstLight.intensity
                + " | animation " + Name(over.animator.runtimeAnimatorController) + (over.animator.enabled ? "" : " (stopped)")
                + " | sprite " + Name(over.sr.sprite) + " | game over " + OnOff(GameOver.IsGameOver)
                + " | restart sign " + OnOff(over.RestartRenderer.enabled) + " | '" + logic.highScoreText.text + "'"
                + " | bulbs " + Ultimate.BulbsCollected + " | aura " + OnOff(flashy.transform.GetChild(2).gameObject.activeSelf)
                + " | reminder " + OnOff(flashy.transform.GetChild(3).gameObject.activeSelf);
        }
        status += " | loading screen " + OnOff(Find<GUITexture>().Any(t => t.enabled));
        if (logic != null) {
            // This takes the first shark found, so the shark must be on an active object.
            status += " | flashy " + At(logic.transform) + " | shark " + At(Find<MovementShark>()[0].transform)
                + Nearest(Find<FishMovement>(), logic.transform, "fish") + Nearest(Find<BonusLights>(), logic.transform, "bulbs");
        }
        return status;
    }

    static T[] Find<T>() where T : Component => UnityEngine.Object.FindObjectsOfType<T>();

    static string Nearest(Component[] all, Transform from, string what) {
        // Distance is |dx| + |dy|: a fish at (3, -4) is 7 from a Flashy at the origin. An empty
        // list gives no nearest part, only the count.
        Component near = all.OrderBy(c => Math.Abs(c.transform.position.x - from.position.x) + Math.Abs(c.transform.position.y - from.position.y)).FirstOrDefault();
        return " | " + what + " " + all.Length + (near == null ? "" : " nearest " + At(near.transform));
    }

    static string At(Transform t) => "(" + Show(t.position.x) + ", " + Show(t.position.y) + ", " + Show(t.position.z) + ")";

    /// <summary>
    /// At most two decimals, and none for whole numbers: 3 prints "3", 2.5 prints "2.5" and 0.1234
    /// prints "0.12".
    /// </summary>
    static string Show(float value) => value.ToString("0.##", CultureInfo.InvariantCulture);

    static string Name(UnityEngine.Object asset) => asset == null ? "none" : asset.name;

    static string OnOff(bool value) => value ? "on" : "off";
}
