using System.Linq;
using Example;
using Xunit;

namespace Tests {
    /// <summary>
    /// Plays the paper game: each round logs three "Good indexes :" lines naming the signs to click
    /// among four.
    /// </summary>
    public class PaperRecognitionTests {
        [Fact]
        public void Six_rounds_of_the_three_words_of_one_kind_end_the_game_after_a_wrong_word_restarts_a_round() {
            Session s = Play.Start("PaperRecognition");
            for (int round = 1; round <= 7; round++) {
                // Round n has begun once 3 * n such lines are logged.
                s.Until(() => s.Count("Good indexes :") == 3 * round);
                s.Execute("wait 1");
                // Substring(14) skips the 14-character prefix "Good indexes :" and leaves the sign
                // number.
                int[] good = s.Log.Where(line => line.StartsWith("Good indexes :")).TakeLast(3).Select(line => int.Parse(line.Substring(14))).ToArray();
                if (round == 1) {
                    // The one sign of the four that is not good is the wrong word.
                    s.Execute("click Sign" + Enumerable.Range(0, 4).Single(sign => !good.Contains(sign)));
                    Assert.Equal("BAD SELECTION", s.Log.Last());
                    // A wrong word restarts the round, so seven passes make six won rounds.
                    continue;
                }
                foreach (int sign in good)
                    s.Execute("click Sign" + sign);
                Assert.Equal("GOOD SELECTION", s.Log.Last());
            }
            s.Until(() => s.Log.Contains("END GAME GOOD"));
            // No exception may be logged on the way to the good end.
            Assert.DoesNotContain(s.Log, line => line.StartsWith("Exception"));
        }
    }
}
