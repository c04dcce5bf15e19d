/*
 * Plays the intruder game, reading the intruder's sign number from the log line after "Intrus
 * position:". The first test wins five rounds after one wrong sign costs a life. The second clicks
 * the three other signs of one round and expects a loss.
 */
using System.Linq;
using Example;
using Xunit;

namespace Tests {
    public class FindIntrussTests {
        // Waits for the round's signs to come down and their words to be spoken; returns the intruder's sign.
        static int Round(Session s, int round) {
            // Round n has begun once n "Intrus position:" lines are logged.
            s.Until(() => s.Count("Intrus position:") == round);
            s.Execute("wait 5");
            return int.Parse(s.Last("Intrus position:"));
        }

        [Fact]
        public void Won_by_clicking_the_intruder_until_the_sentence_is_built_after_a_wrong_sign_costs_a_life() {
            Session s = Play.Start("FindIntruss");
            for (int round = 1; round <= 5; round++) {
                int intruder = Round(s, round);
                if (round == 1) {
                    // (intruder + 1) % 4 is always a different sign; for example, intruder 3 gives
                    // Sign0.
                    s.Execute("click Sign" + (intruder + 1) % 4);
                    Assert.Equal(2, s.Lives());
                }
                s.Execute("click Sign" + intruder);
            }
            s.Ends(1);
        }

        [Fact]
        public void Lost_when_the_three_signs_of_one_group_take_the_lives() {
            Session s = Play.Start("FindIntruss");
            int intruder = Round(s, 1);
            // The three signs other than the intruder each cost a life, taking all three.
            foreach (int sign in Enumerable.Range(0, 4).Where(sign => sign != intruder))
                s.Execute("click Sign" + sign);
            s.Ends(0);
        }
    }
}
