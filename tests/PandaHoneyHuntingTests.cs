using Example;
using Xunit;

namespace Tests {
    /// <summary>
    /// Plays five rounds of the hive game, clicking the hive whose number the game logs after "good
    /// index:", after one wrong hive costs a life.
    /// </summary>
    public class PandaHoneyHuntingTests {
        [Fact]
        public void A_wrong_hive_costs_a_life_and_the_good_hive_each_round_wins() {
            Session s = Play.Start("PandaHoneyHunting");
            PandaHoneyHunting game = s.Get<PandaHoneyHunting>("PandaHoneyHunting");
            s.Until(() => game.canClick);
            // (good + 1) % 3 is always another hive; for example, good index 2 gives Hive0.
            s.Execute("click Hive" + (int.Parse(s.Last("good index:")) + 1) % 3);
            Assert.Equal(2, s.Lives());
            for (int round = 0; round < 5; round++) {
                s.Until(() => game.canClick);
                s.Execute("click Hive" + s.Last("good index:"));
            }
            s.Ends(1);
        }
    }
}
