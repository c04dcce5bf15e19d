/*
 * Plays WoodpeckerGame from the log's "Good Position:" line, which holds the button numbers of the
 * two missing letters. The win clicks the first letter, then the second, for six words. The loss
 * clicks every button from 0 to 4 that is neither.
 */
using System.Linq;
using Example;
using Xunit;

namespace Tests {
    public class WoodpeckerGameTests {
        [Fact]
        public void Won_by_clicking_the_first_then_the_second_missing_letter_of_six_words() {
            Session s = Play.Start("WoodpeckerGame");
            WoodpeckerGame game = s.Get<WoodpeckerGame>("WoodpeckerGame");
            for (int word = 1; word <= 6; word++) {
                s.Until(() => game.canClick && s.Count("Good Position:") == word);
                s.Execute("wait 1.5"); // the letter buttons grow back in
                string[] good = s.Last("Good Position:").Split(" and ");
                if (word == 1) {
                    // On the first word, clicking the second letter first is a wrong click that
                    // costs one life.
                    s.Execute("click Button" + good[1]);
                    Assert.Equal(2, s.Lives());
                }
                s.Execute("click Button" + good[0]);
                s.Until(() => game.canClick);
                s.Execute("click Button" + good[1]);
            }
            s.Ends(1);
            // Six words of two good clicks each, plus the one early wrong click, make 13 logged
            // clicks.
            Assert.Equal(13, s.Count("Good Click") + s.Count("Bad Click"));
        }

        [Fact]
        public void Lost_when_three_wrong_letters_take_the_lives() {
            Session s = Play.Start("WoodpeckerGame");
            string[] good = s.Last("Good Position:").Split(" and ");
            foreach (int wrong in Enumerable.Range(0, 5).Where(i => !good.Contains(i.ToString())))
                s.Execute("click Button" + wrong);
            s.Ends(0);
        }
    }
}
