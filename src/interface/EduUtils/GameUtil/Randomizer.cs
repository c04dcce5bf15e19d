/*
 * Each pick gathers the unblocked numbers of the range, chooses one uniformly and tells the rule
 * to block it, so the rule decides what may repeat. The public constructors use NoRepeat, and
 * CreateRandomizer takes any rule with a parameterless constructor. Rules that implement
 * IRangeRule are told the range once, when the Randomizer is built.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace EduUtils.GameUtil {
    // Picks numbers from min to max (inclusive) that its rule does not block.
    public class Randomizer {
        public IRandomizerRule<int> randomRule;

        readonly int min, max;
        readonly bool autoReset;

        public Randomizer(int min, int max, bool autoReset = false) : this(new RandomizerRules.NoRepeat(), min, max, autoReset) {}

        // Indexes 0 … Count - 1 of the items.
        public Randomizer(ICollection items, bool autoReset = false) : this(0, items.Count - 1, autoReset) {}

        Randomizer(IRandomizerRule<int> rule, int min, int max, bool autoReset) {
            this.min = min;
            this.max = max;
            this.autoReset = autoReset;
            randomRule = rule;
            IRangeRule ranged = rule as IRangeRule;
            if (ranged != null)
                ranged.setRange(min, max);
        }

        public static Randomizer CreateRandomizer<TRule>(ICollection items, bool autoReset = false) where TRule : IRandomizerRule<int>, new() {
            return new Randomizer(new TRule(), 0, items.Count - 1, autoReset);
        }

        public int getRandom(bool doNotUseRules = false) {
            // This path skips the rule entirely: the pick is neither checked nor blocked. Range
            // excludes its upper bound, hence max + 1.
            if (doNotUseRules)
                return UnityEngine.Random.Range(min, max + 1);
            // An exhausted rule is cleared when autoReset is set; otherwise the call throws
            // instead of picking.
            if (!randomRule.hasNumbersLeft()) {
                if (!autoReset)
                    throw new InvalidOperationException("Randomizer has no numbers left");
                randomRule.Reset();
            }
            List<int> free = new List<int>();
            for (int i = min; i <= max; i++)
                if (!randomRule.IsBlocked(i))
                    free.Add(i);
            // Example: range 1..3 with 2 blocked gives free = [1, 3], and Range(0, 2) picks index
            // 0 or 1.
            int pick = free[UnityEngine.Random.Range(0, free.Count)];
            randomRule.addBlock(pick);
            return pick;
        }
    }

    // A rule that needs to know the range it blocks numbers in.
    internal interface IRangeRule {
        void setRange(int min, int max);
    }
}
