/*
 * Flies the drone by holding W or S for a computed time at set x positions. The first test flies a
 * route over rocks and under branches to a win, with all lives and both checkpoints. The second
 * flies into the ground three times after the checkpoint at x 30 and expects a loss.
 */
using System;
using System.Globalization;
using Example;
using Xunit;

namespace Tests {
    public class DroneTests {
        [Fact]
        public void Won_by_flying_over_the_rocks_and_under_the_branches_to_the_finish() {
            Session s = Play.Start("Drone");
            DroneMovement drone = s.Get<DroneMovement>("DRONE");
            // At each x, the height to fly to: over Rock1, under Branch1, over Rock2, under Branch2, through the gap at 58.
            float[] route = { -5, 2, 15, -2, 26, 2.5f, 37.5f, -2, 45, 0.3f };
            // route holds x and height pairs, so i steps by two.
            for (int i = 0; i < route.Length; i += 2) {
                s.Until(() => drone.transform.position.x >= route[i]);
                float dy = route[i + 1] - drone.transform.position.y;
                // The hold time is the height change divided by moveSpeed; for example, from y 0
                // to 2 at moveSpeed 4 it sends "hold W 0.5". The invariant culture keeps the
                // decimal point a dot.
                s.Execute((dy > 0 ? "hold W " : "hold S ") + (Math.Abs(dy) / drone.moveSpeed).ToString(CultureInfo.InvariantCulture));
            }
            s.Ends(1);
            Assert.Equal(3, s.Lives());
            Assert.Equal(2, s.Count("Enter in checkpoint"));
        }

        [Fact]
        public void Lost_by_flying_into_the_ground_and_revived_at_the_checkpoint_between() {
            Session s = Play.Start("Drone");
            DroneMovement drone = s.Get<DroneMovement>("DRONE");
            // A short climb, then a descent after x 15, brings the drone to the first checkpoint.
            s.Execute("hold W 0.4");
            s.Until(() => drone.transform.position.x >= 15);
            s.Execute("hold S 0.8");
            s.Until(() => s.Log.Contains("Enter in checkpoint"));
            for (int lives = 2; lives >= 0; lives--) {
                // Two seconds of descent fly into the ground, each time costing one life.
                s.Execute("hold S 2");
                Assert.Equal(lives, s.Lives());
                if (lives > 0) {
                    s.Until(() => drone.gameObject.activeSelf);
                    // After each revival the camera must sit back at the checkpoint, x 30, to one
                    // decimal place.
                    Assert.Equal(30, drone.cam.transform.position.x, 1);
                }
            }
            s.Ends(0);
        }
    }
}
