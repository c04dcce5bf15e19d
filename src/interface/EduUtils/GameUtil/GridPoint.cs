/*
 * A mutable pair of integer grid coordinates, column x and row y.
 */
namespace EduUtils.GameUtil {
    public class GridPoint {
        public int x, y;

        public GridPoint(int x, int y) {
            this.x = x;
            this.y = y;
        }
    }
}
