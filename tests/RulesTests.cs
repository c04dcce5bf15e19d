// The framework rules the games rest on, where a fault would break a game and no game test shows it.
using System;
using System.Collections.Generic;
using System.Linq;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

namespace Tests {
    public class RandomizerTests {
        /// <summary>
        /// xUnit builds a new instance for each test, so Host.Reset runs before every test.
        /// </summary>
        public RandomizerTests() { Host.Reset(7); }

        [Fact]
        public void Gives_each_number_from_min_to_max_once_then_throws() {
            Randomizer randomizer = new Randomizer(2, 5);
            // Four sorted draws must be exactly 2 to 5, so both ends of the range are included and
            // no value repeats.
            Assert.Equal(new[] { 2, 3, 4, 5 }, Enumerable.Range(0, 4).Select(_ => randomizer.getRandom()).OrderBy(n => n));
            // A fifth draw, with all four values already given, must throw.
            Assert.Throws<InvalidOperationException>(() => randomizer.getRandom());
        }

        [Fact]
        public void Skips_an_added_block_and_with_autoReset_starts_again() {
            Randomizer randomizer = new Randomizer(new List<int> { 10, 20, 30 }, true);
            randomizer.randomRule.addBlock(1);
            // Draws are indexes into the list, not its values: with index 1 blocked, two draws
            // give 0 and 2.
            Assert.Equal(new[] { 0, 2 }, new[] { randomizer.getRandom(), randomizer.getRandom() }.OrderBy(n => n));
            // Once the pool is used up, autoReset refills it, and the next three draws include
            // index 1, so the block does not outlast the reset.
            Assert.Equal(new[] { 0, 1, 2 }, Enumerable.Range(0, 3).Select(_ => randomizer.getRandom()).OrderBy(n => n));
        }

        [Fact]
        public void SemiRandom_never_repeats_the_last_pick_and_never_runs_out() {
            // Fifty draws over three items check that SemiRandom refills rather than throws and
            // never gives the same index twice in a row.
            Randomizer randomizer = Randomizer.CreateRandomizer<RandomizerRules.SemiRandom>(new int[3]);
            int last = randomizer.getRandom();
            for (int i = 0; i < 50; i++) {
                int next = randomizer.getRandom();
                Assert.NotEqual(last, next);
                last = next;
            }
        }
    }

    public class VisualAndEventTests {
        public VisualAndEventTests() { Host.Reset(7); }

        [Fact]
        public void A_click_on_its_collider_gives_DOWN_UP_and_CLICK_with_its_target() {
            GameObject cam = new GameObject("Camera") { tag = "MainCamera" };
            cam.AddComponent<Camera>();
            ObjectSequence sequence = new GameObject("Button").AddComponent<ObjectSequence>();
            sequence.gameObject.AddComponent<BoxCollider2D>();
            List<(ObjectSequence, MouseEventType)> events = new List<(ObjectSequence, MouseEventType)>();
            sequence.gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += (target, type) => events.Add((target, type));
            // The click lands on the screen point of the world origin, where the new object's
            // collider sits; the handler must see DOWN, UP and CLICK in that order, each with the
            // sequence as its target.
            Host.Click(Camera.main.WorldToScreenPoint(Vector3.zero));
            Assert.Equal(new[] { (sequence, MouseEventType.DOWN), (sequence, MouseEventType.UP), (sequence, MouseEventType.CLICK) }, events);
        }
    }
}
