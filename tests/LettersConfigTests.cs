using System.Linq;
using Example;
using Xunit;

namespace Tests {
    /// <summary>
    /// Plays the letter pairs game on 16 boxes named Box1 to Box16. The first test joins each big
    /// letter to its small one after one miss. The second repeats a wrong pair ten times and
    /// expects a loss.
    /// </summary>
    public class LettersConfigTests {
        // The letter a box shows, big or small.
        static string Letter(LettersConfig game, int box) {
            // A box shows one of two letter forms, and the form shown holds the letter's sequence.
            return game.letters[box].CurrentChild.GetComponent<EduUtils.Visual.ObjectSequence>().CurrentChild.name;
        }

        [Fact]
        public void Won_by_joining_each_big_letter_to_its_small_one_after_a_miss() {
            Session s = Play.Start("LettersConfig");
            LettersConfig game = s.Get<LettersConfig>("LettersConfig");
            // Sorting box indexes by upper-cased letter puts each big and small pair side by side:
            // boxes[0] and boxes[1] share a letter, and boxes[2] starts the next pair.
            int[] boxes = Enumerable.Range(0, 16).OrderBy(i => Letter(game, i).ToUpper()).ToArray();
            // Box names count from 1, so index i is clicked as Box(i + 1).
            s.Execute("click Box" + (boxes[0] + 1));
            // boxes[0] and boxes[2] hold different letters, so the game's last log line must be
            // BAD CLICK.
            s.Execute("click Box" + (boxes[2] + 1));
            Assert.Equal("BAD CLICK", s.Log.Last());
            for (int pair = 0; pair < 8; pair++) {
                s.Execute("click Box" + (boxes[2 * pair] + 1));
                s.Execute("click Box" + (boxes[2 * pair + 1] + 1));
            }
            s.Ends(1);
        }

        [Fact]
        public void Lost_when_wrong_pairs_use_up_the_rolls() {
            Session s = Play.Start("LettersConfig");
            LettersConfig game = s.Get<LettersConfig>("LettersConfig");
            // Finds the first box after box 0 whose letter differs from box 0's, so Box1 paired
            // with it is always wrong.
            int other = Enumerable.Range(1, 15).First(i => Letter(game, i).ToUpper() != Letter(game, 0).ToUpper());
            for (int miss = 0; miss < 10; miss++) {
                s.Execute("click Box1");
                s.Execute("click Box" + (other + 1));
            }
            s.Ends(0);
        }
    }
}
