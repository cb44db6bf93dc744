/*
 * Reads commands one per line from a reader and drives the engine frame by frame, writing results
 * to a writer that the engine also uses as its output. Run loads either the counter scene or the
 * game scene and runs a single frame. Then, for each line, it echoes the line with a "> " prefix,
 * dispatches it in Command and flushes. Every command that changes the game advances frames
 * itself: a tap or a key press takes two frames, and wait takes sixty for each second asked for.
 * Frames stops as soon as the engine asks to quit, and that request also ends the reading loop.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using static Host.Parts;

namespace Host
{
    // The start: builds the game scene (or, with "counter", the counter scene that SceneEditor drives),
    // then runs frames while it reads the player's commands, one a line.
    public static class Program
    {
        public static void Main(string[] args) { Run(Console.In, Console.Out, args); }

        public static void Run(TextReader input, TextWriter output, string[] args)
        {
            Engine.Out = output;
            Engine.Load(args.Length > 0 && args[0] == "counter" ? CounterScene : GameScene.Build);
            Frames(1);
            string line;
            while (!Engine.QuitRequested && (line = input.ReadLine()) != null)
            {
                // RemoveEmptyEntries lets runs of spaces separate words, and a blank line gives no
                // words and is skipped without an echo.
                string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0) continue;
                // quit is tested before the echo, so it leaves the loop without being written.
                if (words[0] == "quit") break;
                output.WriteLine("> " + line.Trim());
                Command(words, output);
                output.Flush();
            }
            output.Flush();
        }

        static void Command(string[] words, TextWriter output)
        {
            switch (words[0])
            {
                // A tap or wait with the wrong word count, or a key name that does not parse,
                // falls through to the default help line.
                case "tap" when words.Length == 3:
                    Tap(new Vector2(Number(words[1]), Number(words[2])));
                    break;
                case "tap" when words.Length == 2:
                    // The first active object with that name, in Engine.Objects' order, is used;
                    // inactive objects of the same name are passed over.
                    GameObject target = Engine.Objects.FirstOrDefault(g => g.name == words[1] && g.activeInHierarchy);
                    if (target == null) output.WriteLine("No active object named " + words[1]);
                    else Tap(Camera.main.WorldToScreenPoint(target.transform.position));
                    break;
                // Enum.TryParse is case-sensitive here and also accepts a number, so "key 32"
                // parses as the KeyCode with that value.
                case "key" when words.Length == 2 && Enum.TryParse(words[1], out KeyCode key):
                    Engine.Key(key);
                    Frames(2);
                    break;
                case "wait" when words.Length == 2:
                    // Seconds become frames at 60 a second, rounded up: 0.5 gives 30 frames, 0.01
                    // gives 1, and 0 or less gives none.
                    Frames((int)Math.Ceiling(Number(words[1]) * 60));
                    break;
                case "screen":
                    Screen(output);
                    break;
                default:
                    output.WriteLine("Commands: tap X Y, tap NAME, key NAME, wait S, screen, quit");
                    break;
            }
        }

        /// <summary>
        /// The invariant culture makes a dot the decimal mark in any locale; a word that is not a
        /// number throws, and nothing here catches it.
        /// </summary>
        static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

        // A touch lasts two frames: it begins on one and ends on the next.
        static void Tap(Vector2 point)
        {
            Engine.Touch(point);
            Frames(2);
        }

        static void Frames(int count)
        {
            for (int i = 0; i < count && !Engine.QuitRequested; i++) Engine.Frame();
        }

        // What the screen shows: each active object with a text or a visible renderer, at its pixel.
        static void Screen(TextWriter output)
        {
            output.WriteLine("screen:");
            foreach (GameObject g in Engine.Objects)
            {
                if (!g.activeInHierarchy) continue;
                TextMesh text = g.GetComponent<TextMesh>();
                Renderer r = g.GetComponent<Renderer>();
                string shown;
                // A text takes precedence over a renderer on the same object.
                if (text != null) shown = "\"" + text.text + "\"";
                else if (r != null && r.sharedMaterial != null && r.sharedMaterial.color.a > 0.01f && r.sharedMaterial.mainTexture != null)
                    shown = "[" + r.sharedMaterial.mainTexture.name + "]";
                else continue;
                Vector3 p = Camera.main.WorldToScreenPoint(g.transform.position);
                output.WriteLine("  " + Path(g.transform) + " " + (int)Math.Round(p.x) + "," + (int)Math.Round(p.y) + " " + shown);
            }
            output.WriteLine("(end of screen)");
        }

        /// <summary>
        /// Walks up the parents recursively, giving names such as Root/Child/Leaf.
        /// </summary>
        static string Path(Transform t) { return t.parent == null ? t.name : Path(t.parent) + "/" + t.name; }

        // The counter scene: a counter with its digits, and the SceneEditor pointing at it.
        static void CounterScene()
        {
            GameObject camera = Obj("Main Camera", null);
            camera.transform.position = new Vector3(0, 0, -10);
            Add<Camera>(camera);
            GameObject editor = Obj("SceneEditor", null);
            Counter counter = Dialogs.Counter(editor.transform, "Counter", Dialogs.Font(editor.transform), 0, 0, 3);
            Add<SceneEditor>(editor).counter = counter;
        }
    }
}
