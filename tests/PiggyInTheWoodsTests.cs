using EduUtils.Visual;
using Example;
using Xunit;

namespace Tests {
    /// <summary>
    /// Plays five rounds of the missing letter game with two signs. The test clicks the sign whose
    /// letter matches the one logged after "good letter:", after one wrong sign costs a life.
    /// </summary>
    public class PiggyInTheWoodsTests {
        [Fact]
        public void A_wrong_sign_costs_a_life_and_the_missing_letter_each_round_wins() {
            Session s = Play.Start("PiggyInTheWoods");
            PiggyInTheWoods game = s.Get<PiggyInTheWoods>("PiggyInTheWoods");
            for (int round = 0; round < 5; round++) {
                s.Until(() => game.canClick);
                // good is 0 if Sign0 shows the logged letter, otherwise 1.
                int good = s.Get<ObjectSequence>("Sign0").CurrentChild.name == s.Last("good letter:") ? 0 : 1;
                if (round == 0) {
                    // 1 - good is the other sign.
                    s.Execute("click Sign" + (1 - good));
                    Assert.Equal(2, s.Lives());
                }
                s.Execute("click Sign" + good);
            }
            s.Ends(1);
        }
    }
}
