// Playing a game's scene (the example's) frame by frame from a test, reading its log.
using System;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

// The tests share the engine's static world.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests {
    static class Play {
        public static Session Start(string game, int seed = 1) {
            // Game output is discarded; only the session's log is read.
            Session session = new Session(TextWriter.Null);
            session.Start(game, seed);
            return session;
        }

        // Lets time pass until the condition holds; fails after the limit.
        public static void Until(this Session session, Func<bool> condition, float seconds = 60) {
            // t counts game time in frames, not wall time; a condition that already holds steps no
            // frame.
            for (float t = 0; !condition(); t += Host.FrameTime) {
                // On timeout the whole log is printed to show where the game stopped.
                Assert.True(t < seconds, "timed out; the log:\n" + string.Join("\n", session.Log));
                Host.Step();
            }
        }

        // What follows the prefix in the newest log line that starts with it.
        public static string Last(this Session session, string prefix) {
            // Throws InvalidOperationException when no line has the prefix.
            return session.Log.Last(line => line.StartsWith(prefix)).Substring(prefix.Length).Trim();
        }

        // How many log lines start with the prefix.
        public static int Count(this Session session, string prefix) {
            return session.Log.Count(line => line.StartsWith(prefix));
        }

        public static T Get<T>(this Session session, string name) {
            // Throws when no object has the name or it lacks the component.
            return session.Find(name).GetComponent<T>();
        }

        // The lives left: the active icons of the scene's LifeHUD.
        public static int Lives(this Session session) {
            // Counts only the direct children of Lives.
            return session.Find("Lives").transform.Cast<Transform>().Count(life => life.gameObject.activeSelf);
        }

        // Plays on until the game is over with this result, with no exception on the way.
        public static void Ends(this Session session, int result, float seconds = 60) {
            // Waits for any result first, so a wrong result fails at once instead of timing out.
            session.Until(() => session.Log.Any(line => line.StartsWith("Game over:")), seconds);
            Assert.Contains("Game over: " + result, session.Log);
            Assert.DoesNotContain(session.Log, line => line.StartsWith("Exception"));
        }
    }
}
