/*
 * Contract a randomizer consults to block values, undo blocks, count the values left and reset.
 */
namespace EduUtils.GameUtil {

    public interface IRandomizerRule<T> {
        bool IsBlocked(T arg);
        void addBlock(T arg);
        void removeBlock(T arg);
        T getLastBlock();
        bool hasNumbersLeft();
        int getNumbersLeft();
        void Reset();
    }
}
