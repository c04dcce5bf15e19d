/*
 * Builds the column arrays once, on the first access through grid, and then keeps them, so
 * hierarchy changes made after that are not seen. Each column is created by reflection as a TArray
 * of the right length, which needs TArray to have a public constructor taking an int. Enumeration,
 * the column indexer, neighbour lookup and position search all read through grid, so any of them
 * may trigger the build.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using EduUtils.Common;

namespace EduUtils.GameUtil {
    // A grid read from the hierarchy: child x holds column x, whose children carrying a T are the cells y = 0, 1, …
    public class GridRepGenereic<T, TArray> : MonoBehaviour, IEnumerable<T> where T : Component where TArray : MultiDimensionalArray<T> {
        TArray[] columns;

        TArray[] grid {
            get {
                if (columns == null)
                    build();
                return columns;
            }
        }

        void build() {
            columns = new TArray[transform.childCount];
            for (int x = 0; x < columns.Length; x++) {
                List<T> cells = new List<T>();
                foreach (Transform child in transform.GetChild(x)) {
                    T cell = child.GetComponent<T>();
                    // Children without a T are skipped, so a cell's y is its rank among the
                    // children that carry a T, not its sibling index.
                    if (cell != null)
                        cells.Add(cell);
                }
                TArray column = (TArray)Activator.CreateInstance(typeof(TArray), cells.Count);
                for (int y = 0; y < cells.Count; y++)
                    column[y] = cells[y];
                columns[x] = column;
            }
        }

        public TArray this[int x] {
            get { return grid[x]; }
        }

        public IEnumerator<T> GetEnumerator() {
            foreach (TArray column in grid)
                foreach (T cell in column.elements)
                    yield return cell;
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }

        public GridPoint[] getNeighbors(GridPoint p, bool diagonals) {
            List<GridPoint> found = new List<GridPoint>();
            for (int dx = -1; dx <= 1; dx++)
                for (int dy = -1; dy <= 1; dy++) {
                    // With diagonals up to eight neighbours are kept, without them only the four
                    // sharing an edge. Example: p = (0,0) without diagonals yields (0,1) and then
                    // (1,0), when both exist.
                    if ((dx == 0 && dy == 0) || (!diagonals && dx != 0 && dy != 0))
                        continue;
                    int x = p.x + dx, y = p.y + dy;
                    // Each column's own length bounds y, so columns of different lengths are
                    // handled.
                    if (x >= 0 && x < grid.Length && y >= 0 && y < grid[x].Length)
                        found.Add(new GridPoint(x, y));
                }
            return found.ToArray();
        }

        // Where the cell is in the grid, or null if it is not one of its cells.
        public GridPoint getPositionOfDirectChild(T cell) {
            for (int x = 0; x < grid.Length; x++)
                for (int y = 0; y < grid[x].Length; y++)
                    if (grid[x][y] == cell)
                        return new GridPoint(x, y);
            return null;
        }
    }
}
