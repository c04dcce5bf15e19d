/*
 * Plays SignGame by reading the good sign's index from the log: the win clicks it in each of five
 * rounds once clicks are allowed, and the loss spends the lives on wrong signs.
 */
using Example;
using Xunit;

namespace Tests {
    public class SignGameTests {
        [Fact]
        public void Won_by_clicking_the_sign_with_a_good_picture_each_round() {
            Session s = Play.Start("SignGame");
            SignGame game = s.Get<SignGame>("SignGame");
            for (int round = 0; round < 5; round++) {
                s.Until(() => game.canClick);
                s.Execute("click Sign" + s.Last("Good sign is:"));
            }
            s.Ends(1);
        }

        [Fact]
        public void Lost_when_wrong_signs_take_the_three_lives() {
            Session s = Play.Start("SignGame");
            SignGame game = s.Get<SignGame>("SignGame");
            s.Until(() => game.canClick);
            // (good + 1) % 3 and (good + 2) % 3 are the two wrong signs out of three.
            int good = int.Parse(s.Last("Good sign is:")), bad = (good + 1) % 3;
            s.Execute("click Sign" + bad);
            s.Execute("click Sign" + bad);
            s.Execute("click Sign" + (good + 2) % 3);
            Assert.Equal(1, s.Lives());
            // The good click ends the round, and one wrong click in the next round then ends the
            // game at 0.
            s.Execute("click Sign" + good);
            s.Until(() => game.canClick);
            s.Execute("click Sign" + (int.Parse(s.Last("Good sign is:")) + 1) % 3);
            s.Ends(0);
        }
    }
}
