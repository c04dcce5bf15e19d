/*
 * Plays birdFly with clicks: a first click at 0 0, then a click at the camera's centre whenever
 * ShouldJump says so, until the game is done. The losing test never clicks again and waits for the
 * bird to fall below -3.5 with two lift arrows still active.
 */
using System;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace Tests {
    public class birdFlyTests {
        [Fact]
        public void Won_by_jumping_through_the_plus_items_to_the_end() {
            Session s = Play.Start("birdFly");
            birdFly game = s.Get<birdFly>("birdFly");
            s.Execute("clickat 0 0");
            while (!game.done) {
                s.Until(() => game.done || ShouldJump(game.bird));
                // A click on the screen, which follows the bird.
                if (!game.done)
                    s.ClickAt(Camera.main.transform.position.x, Camera.main.transform.position.y);
            }
            s.Ends(1);
        }

        // Falling, jump when low or when a jump (up at 8, along at 11) would pass through the next plus.
        static bool ShouldJump(Rigidbody2D bird) {
            Vector3 b = bird.transform.position;
            // The bird never jumps while rising; below y -3 it jumps whenever it is falling.
            if (bird.velocity.y >= 0 || b.y < -3)
                return bird.velocity.y < 0;
            GameObject plus = Host.Roots().Where(go => go.name.StartsWith("plus") && go.transform.position.x > b.x)
                .OrderBy(go => go.transform.position.x).FirstOrDefault();
            float t = plus == null ? 0 : (plus.transform.position.x - b.x) / 11;
            // t is the time to reach the plus's x at speed 11. The jump height b.y + 8t - 4.905t²
            // must come within 0.5 of the plus; for example, a plus 5.5 ahead gives t 0.5 and a
            // rise of about 2.77.
            return plus != null && Math.Abs(b.y + 8 * t - 4.905f * t * t - plus.transform.position.y) < 0.5f;
        }

        [Fact]
        public void Lost_when_the_bird_falls_with_no_lift_arrow_left() {
            Session s = Play.Start("birdFly");
            birdFly game = s.Get<birdFly>("birdFly");
            s.Execute("clickat 0 0");
            s.Until(() => game.bird.transform.position.y < -3.5f);
            Assert.Equal(2, game.liftArrows.Count(arrow => arrow.activeSelf));
            s.Ends(0);
        }
    }
}
