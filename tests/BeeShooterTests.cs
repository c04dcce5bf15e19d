/*
 * Plays the bee shooter scene through three cases. The first wins by aiming each loaded ball at
 * the lowest hex of its colour; colour index 4 matches any hex. The second checks a ball still in
 * flight when the hexes reach the line. The third loses when the hexes reach the line three times
 * without any shots.
 */
using System.Linq;
using EduUtils.Visual;
using Example;
using UnityEngine;
using Xunit;

namespace Tests {
    public class BeeShooterTests {
        [Fact]
        public void Won_by_shooting_each_ball_at_the_lowest_hex_of_its_colour() {
            Session s = Play.Start("BeeShooter");
            BeeShooter game = s.Get<BeeShooter>("BeeShooter");
            while (!s.Log.Contains("Game over: 1")) {
                s.Until(() => game.canShoot);
                // The loaded ball's colour is the index of the child its ObjectSequence shows.
                int colour = s.Get<ObjectSequence>("Ball(Clone)").CurrentChildIndex;
                BeeShooterHex hex = game.currentHolder.GetComponentsInChildren<BeeShooterHex>()
                    .Where(h => colour == 4 || h.beeColor == colour).OrderBy(h => h.transform.position.y).FirstOrDefault();
                // No hex of its colour: shoot it away to the left.
                Vector3 at = hex != null ? hex.transform.position : new Vector3(-8, 0, 0), cannon = game.inCannonBalltransform.position;
                // A hex still above the screen: click on the way to it, at the screen's top.
                if (at.y > 4.5f)
                    at = cannon + (at - cannon) * ((4.5f - cannon.y) / (at.y - cannon.y));
                // A target above y 4.5 is moved along the cannon-to-hex line to y 4.5. For
                // example, with the cannon at y -4 and a hex at (2, 8.5), the fraction is 8.5 /
                // 12.5 = 0.68, so the click lands 0.68 of the way to the hex.
                s.ClickAt(at.x, at.y);
            }
            s.Ends(1);
            // A win reached by aiming alone must cost no life.
            Assert.Equal(3, s.Lives());
            // The sounds, played at every shot, keep one AudioSource a clip (click, explode, bad) at most.
            Assert.InRange(Host.Roots().Single(go => go.name == "SoundManager").GetComponentsInChildren<AudioSource>().Length, 1, 3);
        }

        [Fact]
        public void A_ball_in_flight_when_the_hexes_reach_the_line_is_spent_and_the_next_one_is_loaded() {
            Session s = Play.Start("BeeShooter");
            BeeShooter game = s.Get<BeeShooter>("BeeShooter");
            // Waits until the lowest hex is within 0.7 of the line, so the shot fired next is
            // still flying when the line is reached.
            s.Until(() => game.currentHolder.getMinY() < game.line.position.y + 0.7f);
            s.ClickAt(-8, 0);
            s.Until(() => s.Log.Contains("end level bad!"));
            // After the bad end, shooting is allowed again and a new ball sits exactly at the
            // cannon's position.
            Assert.True(game.canShoot);
            Assert.Contains(Host.Roots(), go => go.name == "Ball(Clone)" && go.transform.position == game.inCannonBalltransform.position);
        }

        [Fact]
        public void Lost_when_the_hexes_reach_the_line_three_times() {
            Session s = Play.Start("BeeShooter");
            // With no shots fired, the hexes reach the line on their own, and the first time costs
            // one of the three lives.
            s.Until(() => s.Log.Contains("end level bad!"));
            Assert.Equal(2, s.Lives());
            s.Ends(0, 90);
            Assert.Equal(3, s.Count("end level bad!"));
        }
    }
}
