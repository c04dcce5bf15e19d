using System.Linq;
using Example;
using Xunit;

namespace Tests {
    public class ZooArenaTests {
        // Plays each round (after the bottom cards come up): first the cards whose spoken stat is below the top card's
        // when wrong is set, then the card the game logs as good.
        static Session PlayRounds(bool wrong) {
            Session s = Play.Start("ZooArena");
            ZooArenaNewGameScript game = s.Get<ZooArenaNewGameScript>("ZooArena");
            // The game decides the number of rounds, and the loop ends when the game-over line
            // appears.
            for (int round = 1; !s.Log.Any(line => line.StartsWith("Game over:")); round++) {
                s.Until(() => s.Count("Good index :") == round);
                s.Execute("wait 1");
                // The lives check stops the wrong clicks once none are left.
                for (int i = 0; i < 5 && wrong && s.Lives() > 0; i++)
                    if (game.cardsColliders[i].CurrentChild.GetComponent<ZooInformation>().zooInformation[game.indexRnd]
                        < game.index.zooInformation[game.indexRnd]) {
                        int lives = s.Lives();
                        s.Execute("click Card" + i);
                        s.Execute("wait 5");
                        // Each card with a lower stat must cost exactly one life.
                        Assert.Equal(lives - 1, s.Lives());
                    }
                s.Execute("click Card" + s.Last("Good index :"));
                s.Execute("wait 7"); // the round ends 6.5 s after the click
            }
            return s;
        }

        [Fact]
        public void Won_by_clicking_a_card_whose_stat_beats_the_top_card_each_round() {
            Session s = PlayRounds(false);
            s.Ends(1);
            // A win takes three rounds with one good click each.
            Assert.Equal(3, s.Count("Good Click"));
        }

        [Fact]
        public void Lost_when_cards_with_a_lower_stat_take_the_three_lives() {
            PlayRounds(true).Ends(0);
        }
    }
}
