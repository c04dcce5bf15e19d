/*
 * Plays the image ordering game on four slots. Each click on a slot changes its image, and the
 * test waits two seconds after each click before reading which step the slot shows. The first test
 * sets every slot to its own step for three sets and wins; the second keeps a wrong first image
 * three times and loses.
 */
using EduUtils.Visual;
using Example;
using Xunit;

namespace Tests {
    public class ObjectCombinationSignTests {
        // The step (1-4, 0 for none) whose image the slot shows.
        static int Shown(ObjectCombinationSign game, int slot) {
            // The slot's current child is itself an ObjectSequence, and the index of its shown
            // child is the step.
            return game.Setts[slot].CurrentChild.GetComponent<ObjectSequence>().CurrentChildIndex;
        }

        [Fact]
        public void Won_by_clicking_each_slot_again_until_it_shows_its_step_then_the_next() {
            Session s = Play.Start("ObjectCombinationSign");
            ObjectCombinationSign game = s.Get<ObjectCombinationSign>("ObjectCombinationSign");
            for (int set = 0; set < 3; set++) {
                // The first set starts after 2 seconds; the later ones wait 7 seconds while the
                // story comes in.
                s.Execute(set == 0 ? "wait 2" : "wait 7"); // the story comes in
                for (int slot = 0; slot < 4; slot++)
                    do {
                        s.Execute("click Slot" + (slot + 1));
                        s.Execute("wait 2");
                    } while (Shown(game, slot) != slot + 1);
                // Asked must count the sets finished so far.
                Assert.Equal(set + 1, game.Asked);
            }
            s.Ends(1);
        }

        [Fact]
        public void Lost_when_a_wrong_first_image_is_kept_three_times() {
            Session s = Play.Start("ObjectCombinationSign");
            ObjectCombinationSign game = s.Get<ObjectCombinationSign>("ObjectCombinationSign");
            s.Execute("wait 2");
            for (int lives = 2; lives >= 0; lives--) {
                do {
                    s.Execute("click Slot1");
                    s.Execute("wait 2");
                } while (Shown(game, 0) == 1);
                // Moving on to Slot2 keeps the wrong image, and 2.5 seconds later a life must be
                // gone.
                s.Execute("click Slot2");
                s.Execute("wait 2.5");
                Assert.Equal(lives, s.Lives());
            }
            s.Ends(0);
        }
    }
}
