/*
 * Walks the panda along arrow buttons, timing each click by the hedgehogs' positions, and answers
 * the picture questions at checkpoints. One walk is timed into hedgehog1 to lose a life, and one
 * checkpoint is answered wrongly first, leaving one life at the win.
 */
using System;
using Example;
using UnityEngine;
using Xunit;

namespace Tests {
    public class PandaAvoidHedgehogsTests {
        static void Walk(Session s, PandaAvoidHedgehogs game, string arrow, Func<bool> safe = null) {
            // Clicks only when the game accepts clicks, no question is shown, and the optional
            // safety test holds on that frame.
            s.Until(() => game.canClick && !game.isQuestionPanelUp && (safe == null || safe()));
            s.Execute("click " + arrow);
        }

        // At a checkpoint: maybe first a picture never asked for (a life), then the one the shown question asks for.
        static void Answer(Session s, PandaAvoidHedgehogs game, bool missFirst) {
            s.Until(() => game.isQuestionPanelUp && game.canClick);
            // panel is the shown question's index; the asked picture is 0 if that question's first
            // scheme is active, else 1.
            int panel = game.questionPanel.CurrentChildIndex, asked = game.questionPanelSchemes[panel][0].activeSelf ? 0 : 1;
            if (missFirst) {
                // Picture 2 is never the asked one, so it must log BAD CLICK.
                s.Execute("click " + game.questionPictures[panel][2].name);
                Assert.Equal("BAD CLICK", s.Log[s.Log.Count - 1]);
            }
            s.Execute("click " + game.questionPictures[panel][asked].name);
            Assert.Equal("GOOD CLICK", s.Log[s.Log.Count - 1]);
        }

        [Fact]
        public void Won_by_walking_every_arrow_past_the_hedgehogs_after_a_hit_and_a_wrong_picture() {
            Session s = Play.Start("PandaAvoidHedgehogs");
            PandaAvoidHedgehogs game = s.Get<PandaAvoidHedgehogs>("PandaAvoidHedgehogs");
            Transform h1 = s.Find("hedgehog1").transform, h2 = s.Find("hedgehog2").transform, h3 = s.Find("hedgehog3").transform;
            Walk(s, game, "arrow1");
            float last = h1.position.x;
            // The test keeps last between calls; it holds only when hedgehog1 is moving right and
            // is between x -5.2 and -4.6, so the panda walks into it.
            Walk(s, game, "arrow2", () => { bool coming = h1.position.x > last && h1.position.x > -5.2f && h1.position.x < -4.6f; last = h1.position.x; return coming; });
            // A hit hides the panda; once it is back it must stand at the start, (-7, -3.5).
            s.Until(() => !game.panda.activeSelf);
            Assert.Equal(2, s.Lives());
            s.Until(() => game.canClick);
            Assert.Equal(new Vector3(-7, -3.5f, 0), game.pandaTransform.position);
            Walk(s, game, "arrow1");
            // Waits until hedgehog1 is more than 1.8 from x -4.
            Walk(s, game, "arrow2", () => Math.Abs(h1.position.x + 4) > 1.8f);
            Walk(s, game, "arrow3-checkpoint");
            Answer(s, game, true);
            Assert.Equal(1, s.Lives());
            Walk(s, game, "arrow4");
            // Waits until hedgehog2 is below y 2.1 or above y 4.7.
            Walk(s, game, "arrow5", () => h2.position.y < 2.1f || h2.position.y > 4.7f);
            Walk(s, game, "arrow6-checkpoint");
            Answer(s, game, false);
            // Waits until hedgehog3 is more than 1.49 from y 0.
            Walk(s, game, "arrow7", () => Math.Abs(h3.position.y) > 1.49f);
            Walk(s, game, "arrow8");
            s.Ends(1);
            Assert.Equal(1, s.Lives());
        }
    }
}
