// Unity's part for the typed commands: the player's touches, tilt, back key and button presses go
// to the scripts, frames run for the time waited, and `show` prints the screen as text.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Turns one typed line into engine input and frames, and returns the text to print. A click that
/// reaches its button and a key press act, then run one frame. Touch and tilt only set input, which
/// takes effect in the frames that a later wait, click or key runs.
/// </summary>
public static class Host
{
    private const string Commands = "commands: click NAME, touch left|right|none, tilt X, key escape, wait SECONDS, show\n";

    public static void Start()
    {
        Scenes.Register();
        SceneManager.LoadScene("MainMenu");
        Engine.Frame(); // the first two frames, before a player could touch the screen
        Engine.Frame();
    }

    public static string Execute(string line)
    {
        // Splits the line into at most two trimmed parts, the command and its argument: "tilt
        // -0.5" gives "tilt" and "-0.5". A blank line gives no words, so the switch sees null and
        // prints nothing.
        string[] words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        string argument = words.Length > 1 ? words[1] : "";
        // The argument is parsed once with the invariant culture, so "0.5" reads the same under
        // any locale. Only tilt and wait use it, and their when-guards send a non-number to the
        // unknown-command reply.
        bool number = float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float value);
        switch (words.FirstOrDefault())
        {
            case null:
                return "";
            case "click":
                return Click(argument);
            case "touch" when argument == "left" || argument == "right" || argument == "none":
                // The touch is held a quarter or three quarters of the way across the screen (270
                // or 810 at the default width of 1080), at a fixed height of 500. It stays held
                // through every later frame until the next touch command, and none releases it.
                Input.SetTouch(argument == "none" ? null : new Vector2(Screen.width * (argument == "left" ? 0.25f : 0.75f), 500));
                return "";
            case "tilt" when number:
                Input.acceleration = new Vector3(value, 0, 0);
                return "";
            case "key" when argument == "escape":
                // GetKeyDown sees a pressed key only until Input.EndFrame clears it at the end of
                // the next frame, so that frame runs here.
                Input.PressKey(KeyCode.Escape);
                Engine.Frame();
                return "";
            case "wait" when number:
                // The number of frames is the seconds divided by the 0.02 s frame time, rounded.
                // Wait 1 runs 50 frames, while wait 0.005 and any negative wait run none.
                for (int i = 0; i < Math.Round(value / Engine.FrameTime); i++)
                    Engine.Frame();
                return "";
            case "show":
                return Show();
            default:
                return "unknown command: " + line + "\n" + Commands;
        }
    }

    // Presses the shown button of that name, then runs a frame, as a tap would.
    private static string Click(string name)
    {
        // Only buttons in active hierarchies are found, in the order their objects were made, and
        // the last one with the name wins. So if two open dialogs each have a Close, the one built
        // later is pressed.
        var button = Object.FindObjectsOfType<Button>().LastOrDefault(b => b.name == name);
        if (button == null)
            return name + " is not shown\n";
        if (!button.interactable || !button.enabled)
            return name + " is not interactable\n";
        try
        {
            button.onClick.Invoke();
        }
        catch (Exception e)
        {
            // Listeners that call by reflection, as Scenes.Call does, throw
            // TargetInvocationException, whose inner exception is the script's own. The frame
            // below still runs after a failure.
            Debug.LogException(e is TargetInvocationException t ? t.InnerException : e);
        }
        Engine.Frame();
        return "";
    }

    public static string Show()
    {
        var text = new StringBuilder();
        foreach (var root in Object.FindObjectsOfType<RectTransform>().Where(t => t.parent == null))
            Write(root, 0, text);
        var player = GameObject.Find("Player");
        if (player != null)
        {
            var material = player.GetComponent<Renderer>().material;
            var c = material.color;
            // Prints either the texture's name or the colour on a 0 to 255 scale; a red of 0.5
            // prints 128.
            text.AppendLine("Player at " + player.transform.position + ", " + (material.mainTexture != null ? "texture " + material.mainTexture.name
                : $"colour ({Math.Round(c.r * 255)}, {Math.Round(c.g * 255)}, {Math.Round(c.b * 255)})"));
            // The next five tiles beyond the ball, nearest first, and the gems still on them.
            var all = Object.FindObjectsOfType<Transform>();
            // Gems are matched to tiles by exact x and z. This holds for TileManager's gems, which
            // sit straight above their tile's position.
            var gems = all.Where(t => t.tag == "Pickup").Select(t => (t.position.x, t.position.z)).ToList();
            // Every Tile-tagged object counts, StartPlace, Slope and CurrentTile included. Fewer
            // than five are listed once the path runs out.
            var ahead = all.Where(t => t.tag == "Tile" && t.position.z > player.transform.position.z).OrderBy(t => t.position.z).Take(5);
            text.AppendLine("Path ahead: " + string.Join(", ", ahead.Select(t => FormattableString.Invariant($"({t.position.x}, {t.position.z})")
                + (gems.Contains((t.position.x, t.position.z)) ? " gem" : ""))));
        }
        return text.ToString();
    }

    private static void Write(Transform t, int depth, StringBuilder text)
    {
        var shown = Enumerable.Range(0, t.childCount).Select(t.GetChild).Where(c => c.gameObject.activeSelf).ToList();
        var image = t.GetComponent<RawImage>();
        var button = t.GetComponent<Button>();
        text.Append(' ', 2 * depth).Append(t.name);
        // The texture is named only when it differs from the object's name: the Play button prints
        // as Play, and the first mission button as Mission0 [mission].
        if (image != null && image.texture?.name != t.name)
            text.Append(" [" + image.texture?.name + "]");
        if (image != null && image.color.a < 1)
            text.Append(" alpha " + Math.Round(image.color.a * 255));
        if (t.localScale.x != 1)
            text.Append(" scale " + t.localScale.x.ToString(CultureInfo.InvariantCulture));
        if (button != null && !button.interactable)
            text.Append(" (not interactable)");
        // A row of digit images reads as the number that it shows.
        if (shown.Count > 0 && shown.All(c => c.childCount == 0 && c.GetComponent<RawImage>()?.texture.name.Length == 1))
        {
            text.AppendLine(": " + string.Concat(shown.Select(c => c.GetComponent<RawImage>().texture.name)));
            return;
        }
        text.AppendLine();
        foreach (var child in shown)
            Write(child, depth + 1, text);
    }
}
