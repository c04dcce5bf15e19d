/*
 * Solves pipe levels by a depth-first search over the 4 by 4 grid. Lay enters a cell and clicks it
 * through four turns. At each turn whose ends include the entry side, it follows the other end
 * into the next cell, until the path reaches the tap below the bottom cell of column lastPipeIndex
 * or the level reports pathIsComplete. The second test makes the cell above the tap a straight
 * pipe and checks that no Exception line is logged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace Tests {
    public class WaterPlumbingTests {
        [Fact]
        public void Won_by_turning_pipes_from_each_flower_down_to_the_tap() {
            Session s = Play.Start("WaterPlumbing");
            for (int round = 1; round <= 3; round++) {
                Host.Step();
                PipeGameLevel level = s.Get<PipeGameLevel>("Level(Clone)");
                // The search starts in the top row, y 3, in the first pipe's column, entering from
                // above.
                Assert.True(Lay(s, level, level.firstPipeIndex, 3, (0, 1), new HashSet<PipeElement>()));
                Assert.True(level.pathIsComplete);
                s.Until(() => s.Count("Level good") == round);
            }
            s.Ends(1);
        }

        [Fact]
        public void A_level_whose_path_ends_in_a_straight_pipe_is_watered_to_its_end() {
            Session s = Play.Start("WaterPlumbing");
            Host.Step();
            PipeGameLevel level = s.Get<PipeGameLevel>("Level(Clone)");
            level.grid[level.lastPipeIndex][0].elementType = PipeElement.PipeElementType.STRAIT;
            Host.Step();
            Assert.True(Lay(s, level, level.firstPipeIndex, 3, (0, 1), new HashSet<PipeElement>()));
            s.Until(() => s.Count("Level good") == 1);
            Assert.DoesNotContain(s.Log, line => line.StartsWith("Exception"));
        }

        // Enters cell (x, y) from the side `from` and turns it, by clicks, to each way that has an end there, following
        // its other end; true once the path reaches the tap below column lastPipeIndex.
        static bool Lay(Session s, PipeGameLevel level, int x, int y, (int, int) from, HashSet<PipeElement> used) {
            // Off-grid cells and cells already on the current path end this branch; used.Add also
            // marks the cell as taken.
            if (x < 0 || x > 3 || y < 0 || y > 3 || !used.Add(level.grid[x][y]))
                return false;
            PipeElement cell = level.grid[x][y];
            for (int turn = 0; turn < 4; turn++) {
                (int, int)[] ends = cell.activePipe.colliders.SelectMany(p => new[] { Side(p.col1, cell), Side(p.col2, cell) }).ToArray();
                if (ends.Contains(from)) {
                    (int dx, int dy) to = ends.First(end => end != from);
                    // A down-pointing end in the bottom cell of the tap column finishes the path;
                    // otherwise the next cell is entered from the opposite side.
                    if ((x, y, to) == (level.lastPipeIndex, 0, (0, -1)) || Lay(s, level, x + to.dx, y + to.dy, (-to.dx, -to.dy), used))
                        return true;
                }
                s.Execute("click " + cell.name);
                if (level.pathIsComplete)
                    return true;
            }
            // Backtracking frees the cell so other branches can pass through it.
            used.Remove(cell);
            return false;
        }

        static (int, int) Side(Component end, Component cell) {
            Vector3 d = end.transform.position - cell.transform.position;
            return ((int)Math.Round(d.x), (int)Math.Round(d.y));
        }
    }
}
