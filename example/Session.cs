// A game being played: its scene built, its log lines, and the player's commands (click, clickat, hold, wait, show).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using EduUtils.Visual;
using UnityEngine;

namespace Example {
    /// <summary>
    /// Games holds only public static methods of Scenes, so private helpers such as Cell, MakePipe
    /// and ZooDeck are never listed as games. Each listed method has to fit Action, and any name
    /// not in Games makes Start throw a KeyNotFoundException.
    /// </summary>
    public class Session {
        // One scene builder a game: each public method of Scenes, named as the game.
        public static readonly SortedDictionary<string, Action> Games = new SortedDictionary<string, Action>(
            typeof(Scenes).GetMethods(BindingFlags.Public | BindingFlags.Static).ToDictionary(m => m.Name, m => (Action)m.CreateDelegate(typeof(Action))),
            StringComparer.Ordinal);

        /// <summary>
        /// Log lines and command errors are both written to this one writer.
        /// </summary>
        readonly TextWriter output;
        public readonly List<string> Log = new List<string>();

        public Session(TextWriter output) { this.output = output; }

        /// <summary>
        /// The log is cleared before the handler is attached, so lines raised by Load and Step go
        /// into a fresh Log for this run.
        /// </summary>
        public void Start(string game, int seed = 0) {
            Host.Reset(seed);
            Log.Clear();
            Host.Logged += line => {
                Log.Add(line);
                output.WriteLine(line);
            };
            Host.Load(Games[game]);
            Host.Step();
        }

        public void Execute(string line) {
            // A null separator splits on whitespace, with at most two parts: the command and
            // everything after it. For example, "clickat 1.5   -2" gives "clickat" and "1.5   -2",
            // then args "1.5" and "-2".
            string[] words = line.Trim().Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries);
            // A blank or whitespace-only line does nothing.
            if (words.Length == 0)
                return;
            string rest = words.Length > 1 ? words[1].Trim() : "";
            string[] args = rest.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            float a, b;
            KeyCode key;
            // Command names are compared exactly, so "Click" falls to the unknown-command message.
            switch (words[0]) {
                case "click":
                    // The whole rest of the line is used as the name, so an object name containing
                    // spaces still works.
                    GameObject target = Find(rest);
                    // The checks run in order, and the first failure is the only message printed:
                    // object not found, then no collider, then off screen.
                    if (target == null)
                        output.WriteLine("no object " + rest);
                    else if (target.GetComponent<Collider2D>() == null)
                        output.WriteLine(rest + " has no collider");
                    else if (!Click(target))
                        output.WriteLine(rest + " is off the screen");
                    break;
                case "clickat":
                    // This needs exactly two numbers; a third argument prints the usage line.
                    if (args.Length == 2 && Number(args[0], out a) && Number(args[1], out b)) {
                        if (!ClickAt(a, b))
                            output.WriteLine(args[0] + " " + args[1] + " is off the screen");
                    } else
                        output.WriteLine("usage: clickat <x> <y>");
                    break;
                case "hold":
                    // The key name is parsed ignoring case, so "space" and "Space" both work.
                    if (args.Length == 2 && Enum.TryParse(args[0], true, out key) && Number(args[1], out a))
                        Hold(key, a);
                    else
                        output.WriteLine("usage: hold <key> <seconds>");
                    break;
                case "wait":
                    if (args.Length == 1 && Number(args[0], out a))
                        Host.Run(a);
                    else
                        output.WriteLine("usage: wait <seconds>");
                    break;
                case "show":
                    // Without a name, every visible root is printed; with a name, only that
                    // object's subtree is printed, or a message if it is missing.
                    GameObject top = rest.Length > 0 ? Find(rest) : null;
                    if (rest.Length > 0 && top == null)
                        output.WriteLine("no object " + rest);
                    else
                        foreach (GameObject go in top != null ? new[] { top } : Host.Roots().Where(Visible))
                            Show(go, "");
                    break;
                default:
                    output.WriteLine("unknown command " + words[0] + " (click, clickat, hold, wait, show)");
                    break;
            }
        }

        /// <summary>
        /// Using the invariant culture means "1.5" always reads as one and a half, whatever the
        /// machine's locale.
        /// </summary>
        static bool Number(string text, out float value) {
            return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }

        // An active object by name, or by a path of names ("Sign1/Relisten") starting at any object of the first name.
        public GameObject Find(string nameOrPath) {
            // The first name can match at any depth, searching visible trees depth-first. Each
            // later name must be a visible direct child of the previous one. For example,
            // "Hive0/Symbol/good" reaches the good sequence under the first hive.
            string[] names = nameOrPath.Split('/');
            foreach (GameObject root in Host.Roots())
                foreach (GameObject start in Tree(root))
                    if (start.name == names[0]) {
                        GameObject found = start;
                        // A failed step leaves found null and ends this walk, so the search moves
                        // on to the next object bearing the first name.
                        for (int i = 1; i < names.Length && found != null; i++)
                            found = Children(found).FirstOrDefault(c => c.name == names[i]);
                        if (found != null)
                            return found;
                    }
            return null;
        }

        /// <summary>
        /// This checks activeSelf rather than activeInHierarchy. Tree stops at any hidden object,
        /// though, so its descendants are skipped too.
        /// </summary>
        static bool Visible(GameObject go) { return go.activeSelf && (go.hideFlags & HideFlags.HideInHierarchy) == 0; }

        static IEnumerable<GameObject> Children(GameObject go) {
            foreach (Transform child in go.transform)
                if (Visible(child.gameObject))
                    yield return child.gameObject;
        }

        /// <summary>
        /// Visits objects parent-first, then each visible child's subtree in transform order.
        /// </summary>
        static IEnumerable<GameObject> Tree(GameObject go) {
            if (!Visible(go))
                yield break;
            yield return go;
            foreach (GameObject child in Children(go))
                foreach (GameObject below in Tree(child))
                    yield return below;
        }

        // A real click at the screen point over the object's collider; false, with no click, when that is off the screen.
        public bool Click(GameObject target) { return ClickOnScreen(target.GetComponent<Collider2D>().bounds.center); }

        /// <summary>
        /// x and y are world coordinates at z 0, not screen pixels.
        /// </summary>
        public bool ClickAt(float x, float y) { return ClickOnScreen(new Vector3(x, y, 0)); }

        /// <summary>
        /// The world point is converted through Camera.main, and Host.Click is only reached when
        /// that screen point is on the screen.
        /// </summary>
        static bool ClickOnScreen(Vector3 world) {
            Vector3 point = Camera.main.WorldToScreenPoint(world);
            if (!Host.OnScreen(point))
                return false;
            Host.Click(point);
            return true;
        }

        /// <summary>
        /// The key stays pressed for the whole Run and is released only afterwards, followed by one
        /// more Step.
        /// </summary>
        public void Hold(KeyCode key, float seconds) {
            Host.PressKey(key);
            Host.Run(seconds);
            Host.ReleaseKey(key);
            Host.Step();
        }

        void Show(GameObject go, string indent) {
            Vector3 p = go.transform.position;
            // Child lines are indented two more spaces per level. With "0.##", -4 prints as -4 and
            // 1.234 as 1.23; the z angle keeps at most one decimal.
            string line = string.Format(CultureInfo.InvariantCulture, "{0}{1} ({2:0.##}, {3:0.##}) z {4:0.#}", indent, go.name, p.x, p.y, go.transform.eulerAngles.z);
            ObjectSequence sequence = go.GetComponent<ObjectSequence>();
            // The length check means a sequence with no children prints no "showing" part.
            if (sequence != null && sequence.children.Length > 0)
                line += " showing " + sequence.CurrentChild.name;
            output.WriteLine(line);
            foreach (GameObject child in Children(go))
                Show(child, indent + "  ");
        }
    }
}
