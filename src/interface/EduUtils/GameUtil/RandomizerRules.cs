/*
 * Two range-aware rules for Randomizer. NoRepeat keeps a set of every blocked number, so a range
 * is used up after max − min + 1 picks, while SemiRandom remembers a single number and never runs
 * out. Both learn their range through IRangeRule.setRange, which Randomizer calls at construction;
 * until then min and max are both 0, so the counts look only at 0.
 */
using System.Collections.Generic;

namespace EduUtils.GameUtil {
    public static class RandomizerRules {

        // The default rule: every picked number stays blocked until all are used (or Reset).
        public class NoRepeat : IRandomizerRule<int>, IRangeRule {
            readonly HashSet<int> blocked = new HashSet<int>();
            int min, max, lastBlock;

            void IRangeRule.setRange(int min, int max) {
                this.min = min;
                this.max = max;
            }

            public bool IsBlocked(int arg) {
                return blocked.Contains(arg);
            }

            public void addBlock(int arg) {
                blocked.Add(arg);
                // lastBlock keeps the latest pick even after removeBlock or Reset.
                lastBlock = arg;
            }

            public void removeBlock(int arg) {
                blocked.Remove(arg);
            }

            public int getLastBlock() {
                return lastBlock;
            }

            public bool hasNumbersLeft() {
                return getNumbersLeft() > 0;
            }

            /// <summary>
            /// Counts by scanning the range, so blocked numbers outside min..max do not lower the
            /// count. Example: range 0..4 with 1 and 3 blocked gives 3 left.
            /// </summary>
            public int getNumbersLeft() {
                int left = 0;
                for (int i = min; i <= max; i++)
                    if (!blocked.Contains(i))
                        left++;
                return left;
            }

            public void Reset() {
                blocked.Clear();
            }
        }

        // Blocks only the last picked number: never the same twice in a row, never runs out.
        public class SemiRandom : IRandomizerRule<int>, IRangeRule {
            int min, max, lastBlock;
            bool hasBlock;

            void IRangeRule.setRange(int min, int max) {
                this.min = min;
                this.max = max;
            }

            // A range of one number is never blocked, so there is always one to pick.
            public bool IsBlocked(int arg) {
                return hasBlock && arg == lastBlock && min < max;
            }

            public void addBlock(int arg) {
                lastBlock = arg;
                hasBlock = true;
            }

            public void removeBlock(int arg) {
                // Removing any number other than the blocked one changes nothing, since it was
                // already free.
                if (arg == lastBlock)
                    hasBlock = false;
            }

            public int getLastBlock() {
                return lastBlock;
            }

            public bool hasNumbersLeft() {
                return true;
            }

            /// <summary>
            /// Example: range 0..4 after picking 2 gives 4 left; a range of one number always gives
            /// 1.
            /// </summary>
            public int getNumbersLeft() {
                int left = 0;
                for (int i = min; i <= max; i++)
                    if (!IsBlocked(i))
                        left++;
                return left;
            }

            public void Reset() {
                hasBlock = false;
            }
        }
    }
}
