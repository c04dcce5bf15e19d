using System.Linq;
using Example;
using Xunit;

namespace Tests {
    /// <summary>
    /// Plays five rounds of the cream game. Each round picks the jar whose cream name starts with
    /// the letter last logged after "Litera". In the first round a wrong jar is clicked first and
    /// must cost a life.
    /// </summary>
    public class CreamSelectorGameTests {
        [Fact]
        public void A_wrong_jar_costs_a_life_and_the_jar_of_the_spoken_letter_each_round_wins() {
            Session s = Play.Start("CreamSelectorGame");
            CreamSelectorGame game = s.Get<CreamSelectorGame>("CreamSelectorGame");
            for (int round = 0; round < 5; round++) {
                s.Until(() => game.canClick);
                // Splits the jars by that test; Single then fails the test unless exactly one jar
                // matches.
                ILookup<bool, CreamScript> jars = game.creams.ToLookup(c => c.creems.CurrentChild.name.ToUpper().StartsWith(s.Last("Litera")));
                if (round == 0) {
                    s.Click(jars[false].First().jars.CurrentChild);
                    Assert.Equal(2, s.Lives());
                }
                s.Click(jars[true].Single().jars.CurrentChild);
            }
            s.Ends(1);
        }
    }
}
