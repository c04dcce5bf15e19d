/*
 * Plays the bear game by reading the syllable the game logs and clicking bottles on screen. One
 * wrong bottle must cost a life, and seven right ones must each log GOOD CLICK and end in a win
 * with the clean head shown.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace Tests {
    public class DecolorizeBearTests {
        // Clicks a clickable bottle on the screen that shows (or, good = false, does not show) the syllable last spoken.
        static bool ClickBottle(Session s, bool good) {
            // Until no syllable has been logged there is nothing to compare, so Until keeps
            // stepping frames.
            if (!s.Log.Any(line => line.StartsWith("good syllabe:")))
                return false;
            // Only the first word after the prefix is the syllable.
            string syllable = s.Last("good syllabe:").Split(' ')[0];
            for (int i = 0; i < 4; i++) {
                GameObject bottle = s.Find("Bottle" + i);
                BottleController controller = bottle == null ? null : bottle.GetComponent<BottleController>();
                // Missing or unclickable bottles are skipped, and only a click that reports
                // success ends the search; otherwise Until retries on a later frame.
                if (controller != null && controller.canBeClicked && (controller.bottleSyllabe.CurrentChild.name == syllable) == good && s.Click(bottle))
                    return true;
            }
            return false;
        }

        [Fact]
        public void Won_by_clicking_the_bottle_with_the_spoken_syllable_on_every_spot_a_wrong_one_costs_a_life() {
            Session s = Play.Start("DecolorizeBear");
            s.Until(() => ClickBottle(s, false));
            Assert.Equal(2, s.Lives());
            for (int spot = 1; spot <= 7; spot++) {
                s.Until(() => ClickBottle(s, true));
                // Each right bottle adds exactly one GOOD CLICK line, so after spot n there are n.
                Assert.Equal(spot, s.Count("GOOD CLICK"));
            }
            s.Ends(1);
            Assert.Equal("CleanHead", s.Get<DecolorizeBear>("DecolorizeBear").bearHead.CurrentChild.name);
        }
    }
}
