/*
 * Sets up the runtime for one run and turns each text command into a call on it. The constructor
 * resets the runtime, seeds Random if given a seed, and points PlayerPrefs at a file. It then
 * registers the three scene builders, loads scene 0 and runs one frame. Execute splits a line on
 * whitespace and dispatches on the first word; most commands return an empty string, while lookups
 * and error replies return text for Program to print. Show and Where read only objects active in
 * the hierarchy.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>Starts the game at scene 0 and carries out the typed commands: wait, press, release,
    /// click, send, answer, show, where and quit.</summary>
    public class Shell
    {
        public Shell(int? seed, string prefsFile = null)
        {
            Runtime.Reset();
            // The seed is set before scene 0 loads, so any random draws made while building it
            // already follow the seed.
            if (seed.HasValue) UnityEngine.Random.InitState(seed.Value);
            if (prefsFile != null) PlayerPrefs.UseFile(prefsFile);
            Runtime.RegisterScene(0, Scenes.Intro);
            Runtime.RegisterScene(1, Scenes.Select);
            Runtime.RegisterScene(2, Scenes.Game);
            Runtime.LoadLevelNow(0);
            Runtime.Frame();
        }

        public bool Quit => Runtime.HasQuit;

        public string Execute(string line)
        {
            // A null separator splits on any whitespace and drops empty entries, so extra spaces
            // do no harm; a blank line or one starting with # returns nothing.
            string[] p = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (p.Length == 0 || p[0].StartsWith("#")) return "";
            switch (p[0])
            {
                // The seconds are parsed in invariant culture, so 0.5 reads the same under any
                // locale.
                case "wait": Runtime.Run(float.Parse(p[1], CultureInfo.InvariantCulture)); return "";
                case "press": Input.SetKey(Enum.Parse<KeyCode>(p[1]), true); return "";
                case "release": Input.SetKey(Enum.Parse<KeyCode>(p[1]), false); return "";
                case "click": return Click(p[1]);
                case "send": return Send(p);
                case "answer":
                    if (AndroidDialog.Current == null) return "no dialog is open";
                    // The answer is upper-cased before parsing, so yes and YES both match.
                    AndroidDialog.Current.Answer(Enum.Parse<AndroidDialogResult>(p[1].ToUpperInvariant()));
                    return "";
                case "show": return Show();
                case "where": return Where(p[1]);
                case "quit":
                    // One frame runs after the quit request, and Program's loop stops once
                    // Runtime.HasQuit is true.
                    Application.Quit();
                    Runtime.Frame();
                    return "";
                default: return "unknown command: " + p[0];
            }
        }

        static string Click(string name)
        {
            GameObject go = GameObject.Find(name);
            // A missing object and an object without a Button get the same reply.
            Button button = go?.GetComponent<Button>();
            if (button == null) return "no button " + name;
            // A button that is not interactable or is disabled is reported instead of clicked;
            // otherwise its listeners run directly.
            if (!button.interactable || !button.enabled) return name + " is off";
            button.onClick.Invoke();
            return "";
        }

        static string Send(string[] p)
        {
            GameObject go = GameObject.Find(p[1]);
            if (go == null) return "no object " + p[1];
            // The argument type is tried in the order int, bool, float, so 10 goes as an int, true
            // as a bool and 1.5 as a float. With no fourth word the message is sent bare.
            if (p.Length < 4) go.SendMessage(p[2]);
            else if (int.TryParse(p[3], out int i)) go.SendMessage(p[2], i);
            else if (bool.TryParse(p[3], out bool b)) go.SendMessage(p[2], b);
            else go.SendMessage(p[2], float.Parse(p[3], CultureInfo.InvariantCulture));
            return "";
        }

        /// <summary>
        /// Each read filters Runtime.Objects again and copies the result, so the loops below walk a
        /// fixed list.
        /// </summary>
        static IEnumerable<GameObject> Active => Runtime.Objects.Where(g => g.activeInHierarchy).ToArray();

        /// <summary>Each active Text, each Button, each Image that isn't white, and an open dialog.</summary>
        public static string Show()
        {
            var lines = new List<string>();
            foreach (GameObject g in Active)
            {
                Text text = g.GetComponent<Text>();
                if (text != null && text.enabled) lines.Add(g.name + ": " + text.text.Replace("\n", " "));
                Button button = g.GetComponent<Button>();
                if (button != null) lines.Add("[" + g.name + "]" + (button.interactable ? "" : " off"));
                Image image = g.GetComponent<Image>();
                // White images are skipped, so only tinted ones are listed.
                if (image != null && image.color != Color.white) lines.Add("image " + g.name + " " + image.color);
            }
            if (AndroidDialog.Current != null)
                lines.Add("dialog " + AndroidDialog.Current.title + ": " + AndroidDialog.Current.message + " (answer YES or NO)");
            return string.Join(Environment.NewLine, lines);
        }

        /// <summary>Each active object whose name starts with name: position, scale, rotation, sprite, colour, and a
        /// light's intensity, an image's fill and a camera's size and background colour.</summary>
        public static string Where(string name)
        {
            var lines = new List<string>();
            // Names match by ordinal prefix, so Back matches Back0, Back1 and Back2.
            foreach (GameObject g in Active.Where(g => g.name.StartsWith(name, StringComparison.Ordinal)))
            {
                Transform t = g.transform;
                string line = $"{g.name} at {t.position} scale {t.localScale} rotation {t.rotation.eulerAngles}";
                SpriteRenderer r = g.GetComponent<SpriteRenderer>();
                // A renderer without a sprite prints none.
                if (r != null) line += $" sprite {r.sprite?.name ?? "none"} {r.color}";
                if (r != null && r.material.color != Color.white) line += " material " + r.material.color;
                Light light = g.GetComponent<Light>();
                if (light != null) line += $" light {light.intensity:0.00}";
                Image image = g.GetComponent<Image>();
                if (image != null) line += $" fill {image.fillAmount:0.00}";
                Camera camera = g.GetComponent<Camera>();
                if (camera != null) line += $" size {camera.orthographicSize:0.00} background {camera.backgroundColor}";
                lines.Add(line);
            }
            return lines.Count == 0 ? "nothing named " + name : string.Join(Environment.NewLine, lines);
        }
    }
}
