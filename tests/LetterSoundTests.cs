/*
 * Plays the letter game, where the spoken letter is the log line logged right after the newest
 * "Good index:" line. The first test wins seven rounds after one wrong letter costs a life. The
 * second clicks every other letter of the shown word and expects a loss.
 */
using System.Linq;
using Example;
using Xunit;

namespace Tests {
    public class LetterSoundTests {
        // The spoken letter: the line the game logs after "Good index:".
        static string Spoken(Session s) {
            // FindLastIndex finds the newest "Good index:" line, and the next line holds the
            // letter.
            return s.Log[s.Log.FindLastIndex(line => line.StartsWith("Good index:")) + 1];
        }

        [Fact]
        public void Won_by_clicking_the_spoken_letter_seven_times_after_a_wrong_one_costs_a_life() {
            Session s = Play.Start("LetterSound");
            for (int round = 1; round <= 7; round++) {
                s.Until(() => s.Count("Good index:") == round);
                s.Execute("wait 2");
                if (round == 1) {
                    // The first letter of the shown word that differs from the spoken one is a
                    // sure miss.
                    s.Execute("click " + s.Get<LetterSoundScript>("LetterSound").Words.CurrentChild.name.First(c => c.ToString() != Spoken(s)));
                    Assert.Equal(2, s.Lives());
                }
                s.Execute("click " + Spoken(s));
            }
            s.Ends(1);
        }

        [Fact]
        public void Lost_when_three_wrong_letters_take_the_lives() {
            Session s = Play.Start("LetterSound");
            s.Execute("wait 2");
            // Each letter of the shown word other than the spoken one is clicked; the game must
            // end lost after these clicks.
            foreach (char letter in s.Get<LetterSoundScript>("LetterSound").Words.CurrentChild.name.Where(c => c.ToString() != Spoken(s)))
                s.Execute("click " + letter);
            s.Ends(0);
        }
    }
}
