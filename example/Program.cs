// The start: loads the scene named by the first argument (default Loading), then reads actions,
// one a line, until the end of input or until the game quits. PlayerPrefs are kept in
// PlayerPrefs.txt in the working folder, so a later start sees earlier saves.
using System;
using System.Globalization;
using System.Linq;
using StandIn;
using UnityEngine;

Scenes.Register();
Host.PrefsFile = "PlayerPrefs.txt";
Host.Reset();
var start = args.Length > 0 ? args[0] : "Loading";
if (!Host.Scenes.ContainsKey(start))
{
    Console.WriteLine("scenes: " + string.Join(", ", Host.Scenes.Keys));
    return 1;
}
Host.Load(start);
string line;
while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    try
    {
        switch (words.FirstOrDefault())
        {
            case null: break;
            case "wait": Host.Run(Number(words[1])); break;
            // A key is down in the next frame and up in the one after; a tap acts in the next frame.
            case "key": Host.PressKey(Enum.Parse<KeyCode>(words[1])); Host.Run(2 * Host.Step); break;
            case "tap": Host.Tap(Number(words[1]), Number(words[2])); Host.Frame(); break;
            case "send":
                var target = Host.Find(words[1]);
                if (target == null) { Console.WriteLine("no object named " + words[1]); break; }
                if (words.Length > 3) target.SendMessage(words[2], Argument(string.Join(' ', words.Skip(3))));
                else target.SendMessage(words[2]);
                Host.Frame();
                break;
            case "slide":
                var slider = Host.Find(words[1])?.GetComponent<UISlider>();
                if (slider == null) { Console.WriteLine("no slider named " + words[1]); break; }
                slider.value = Number(words[2]);
                Host.Frame();
                break;
            case "show": Show(); break;
            default: Console.WriteLine("actions: wait S | key NAME | tap X Y | send OBJECT METHOD [ARG] | slide OBJECT VALUE | show"); break;
        }
    }
    catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
    {
        Console.WriteLine("cannot read: " + line);
    }
}

return 0;

static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

static string Invariant(float value) => value.ToString(CultureInfo.InvariantCulture);

static object Argument(string word) =>
    int.TryParse(word, out var i) ? i : float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : word;

static void Show()
{
    Console.WriteLine("scene " + Host.Scene + ", timeScale " + Invariant(Time.timeScale));
    foreach (var g in Host.Objects.Where(g => g.activeInHierarchy))
    {
        var text = g.GetComponent<UILabel>()?.text ?? g.GetComponent<UnityEngine.UI.Text>()?.text;
        var audio = g.GetComponent<AudioSource>();
        var slider = g.GetComponent<UISlider>();
        Console.WriteLine("  " + g.name + (text == null ? "" : ": " + text) + " at " + g.transform.position
            + (audio == null ? "" : ", audio " + (audio.isPlaying ? "playing" : "stopped") + (audio.mute ? ", muted" : "") + ", volume " + Invariant(audio.volume))
            + (slider == null ? "" : ", slider " + Invariant(slider.value)));
    }
    foreach (var drawn in Host.Drawn) Console.WriteLine("  drew " + drawn);
}
