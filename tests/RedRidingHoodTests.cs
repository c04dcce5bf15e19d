/*
 * Drives the RedRidingHood game through a Session: one wrong lily click costs a life, then five
 * rounds of clicking the good lily must end in the jump animation and s.Ends(1).
 */
using Example;
using Xunit;

namespace Tests {
    public class RedRidingHoodTests {
        [Fact]
        public void Won_by_clicking_the_waterlily_under_the_frogs_word_five_times_a_wrong_one_costs_a_life() {
            Session s = Play.Start("RedRidingHood");
            RedRidingHood game = s.Get<RedRidingHood>("RedRidingHood");
            // The frog's pair shows its good word; that word stands on the lily of the same index.
            System.Func<int> good = () => game.pairsChild[game.pairs.CurrentChildIndex].CurrentChildIndex;
            // (good + 1) % 3 always names a lily other than the good one among indexes 0 to 2; for
            // example, good 2 clicks Lily0.
            s.Execute("click Leaves0/Lily" + (good() + 1) % 3);
            Assert.Equal(2, s.Lives());
            for (int round = 0; round < 5; round++)
                s.Until(() => {
                    s.Execute("click Leaves" + round + "/Lily" + good());
                    return s.Count("Good Click") > round;
                });
            Assert.Equal("jump", game.RedRidingAnim.playing);
            s.Ends(1);
        }
    }
}
