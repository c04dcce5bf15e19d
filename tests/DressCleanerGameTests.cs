using System.Linq;
using Example;
using Xunit;

namespace Tests {
    /// <summary>
    /// Plays the dress cleaner game by reading the word's groups from the log line after "asking
    /// for:" and clicking the buttons that show them. An opening click on a button showing none of
    /// those groups must cost a life.
    /// </summary>
    public class DressCleanerGameTests {
        // The first button whose group (its child 2) is named so, or with none of the word's groups for null.
        static string Button(Session s, string[] groups, string group) {
            return Enumerable.Range(0, 4).Select(i => "Button" + i).First(button => {
                // Button must find a matching button among Button0 to Button3, or First throws and
                // the test fails.
                string shown = s.Find(button).transform.GetChild(2).name;
                return group == null ? !groups.Contains(shown) : shown == group;
            });
        }

        [Fact]
        public void Won_by_clicking_each_words_groups_in_order_a_wrong_group_costs_a_life() {
            Session s = Play.Start("DressCleanerGame");
            DressCleanerGame game = s.Get<DressCleanerGame>("DressCleanerGame");
            string[] groups = s.Last("asking for:").Split('-');
            // A button showing none of the word's groups is a sure miss, leaving two of three
            // lives.
            s.Execute("click " + Button(s, groups, null));
            Assert.Equal(2, s.Lives());
            for (int word = 0; word < game.toAsk; word++) {
                s.Until(() => game.canClick);
                groups = s.Last("asking for:").Split('-');
                // The groups are clicked in the order the log line lists them, each word adding
                // one "word found!" line.
                foreach (string group in groups)
                    s.Execute("click " + Button(s, groups, group));
                Assert.Equal(word + 1, s.Count("word found!"));
            }
            s.Ends(1);
        }
    }
}
