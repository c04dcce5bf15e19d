// WaterPlumbing's scene: three flowers with words above a 4x4 grid of pipes (the level, a prefab), and the tap
// with a picture that moves to one of four spots below it. A pipe's ends are its children End1 and End2.
using EduUtils.Visual;
using UnityEngine;

namespace Example {
    public static partial class Scenes {
        public static void WaterPlumbing() {
            // A half-height of 6.5 keeps the flowers at y 5 and the tap at y -5 inside the view.
            Scene.Camera().orthographicSize = 6.5f;
            Transform prefabs = Scene.Prefabs();
            string[] words = { "cat", "dog", "sun", "fish", "ball" };
            string[] rows = { "CCCC", "SCCS", "CCCC", "SCCS" };   // from y = 0 (next to the tap): C a curve, S a straight

            PipeLevelManager game = Scene.Add<PipeLevelManager>("PipeLevelManager");
            game.goodFX = Scene.Clip("goodFX");
            game.clickFX = Scene.Clip("clickFX");

            PipeGameLevel level = Scene.Add<PipeGameLevel>("Level", prefabs);
            level.grid = Scene.Add<PipeElementGrid>("Grid", level.transform);
            // Cells are grouped under one Column object per x, and each cell is named Pipe_x_y.
            // That prefix is what MakePipe uses to mark a cell's pipes as interactive.
            for (int x = 0; x < 4; x++) {
                Transform column = Scene.Make("Column" + x, level.grid.transform).transform;
                for (int y = 0; y < 4; y++) {
                    // Both coordinates go through Cell, so the 4x4 grid spans -3 to 3 on each axis
                    // with 2 units between centres.
                    PipeElement cell = Element("Pipe_" + x + "_" + y, column, Cell(x), Cell(y));
                    // The collider is 1.5 square inside a 2-unit cell, leaving a gap between
                    // clickable areas.
                    cell.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(1.5f, 1.5f);
                    // Every cell builds both shapes. Straight runs from the top end (0, 1) to the
                    // bottom end (0, -1), and Curve from the left end (-1, 0) to the bottom end.
                    cell.pipes = new[] { MakePipe("Straight", cell, 0, 1, 0, -1), MakePipe("Curve", cell, -1, 0, 0, -1) };
                    // The lookup is rows[y][x], so each string is one row. For example, rows[1][0]
                    // is 'S', so cell Pipe_0_1 is straight.
                    cell.elementType = rows[y][x] == 'S' ? PipeElement.PipeElementType.STRAIT : PipeElement.PipeElementType.CURVE;
                    // This deactivates the pipe at index 1 minus the type's numeric value. If
                    // STRAIT is 0 and CURVE is 1, a straight cell hides Curve and a curved cell
                    // hides Straight.
                    cell.pipes[1 - (int)cell.elementType].gameObject.SetActive(false);
                }
            }
            // The manager is given a single level, the one built above under the prefabs root.
            game.levels = new[] { level };

            // This one count sizes all five flower arrays, so their indices stay aligned.
            int flowers = 3;
            game.endObjects = new GameObject[flowers];
            game.words = new ObjectSequence[flowers];
            game.endPointPipeElements = new PipeElement[flowers];
            game.endPointFlowerAnimators = new Animator[flowers];
            game.endWaterAnimators = new Animator[flowers];
            for (int i = 0; i < flowers; i++) {
                // Flowers sit at Cell(0..2), that is x -3, -1 and 1, above columns 0 to 2; column
                // 3 has no flower.
                GameObject flower = Scene.Make("Flower" + i, null, Cell(i), 5);
                game.endObjects[i] = flower;
                game.words[i] = Scene.Sequence("Word", flower.transform, 0, 0.5f, words);
                // Element names this "Inlet", which does not start with "Pipe_", so MakePipe
                // leaves its pipe non-interactive.
                game.endPointPipeElements[i] = Element("Inlet", flower.transform, 0, 0);
                // The inlet's pipe runs from (0, -1), the end facing the grid below, to (0, 1).
                game.endPointPipeElements[i].pipes = new[] { MakePipe("Pipe", game.endPointPipeElements[i], 0, -1, 0, 1) };
                game.endPointFlowerAnimators[i] = Stopped(flower);
                game.endWaterAnimators[i] = Stopped(Scene.Make("Stream", flower.transform));
            }

            // The tap starts at Cell(0), the same point as TapSpot0.
            GameObject tap = Scene.Make("Tap", null, Cell(0), -5);
            game.startObjectTransform = tap.transform;
            game.startObjectSequence = Scene.Sequence("Picture", tap.transform, 0, -0.5f, words);
            game.startObjectPipeElement = Element("Outlet", tap.transform, 0, 0);
            game.startObjectPipeElement.pipes = new[] { MakePipe("Pipe", game.startObjectPipeElement, 0, 1, 0, -1) };
            game.startWaterAnimator = Stopped(tap);
            game.startObjectPositions = new Transform[4];
            for (int x = 0; x < 4; x++)
                game.startObjectPositions[x] = Scene.Make("TapSpot" + x, null, Cell(x), -5).transform;
        }

        /// <summary>
        /// Maps a grid index to a coordinate: 0 to -3, 1 to -1, 2 to 1, 3 to 3.
        /// </summary>
        static float Cell(int i) { return -3 + 2 * i; }

        /// <summary>
        /// Adds a PipeElement typed STRAIT. Grid cells overwrite that type from rows, while the
        /// inlet and outlet keep it.
        /// </summary>
        static PipeElement Element(string name, Transform parent, float x, float y) {
            PipeElement element = Scene.Add<PipeElement>(name, parent, x, y);
            element.elementType = PipeElement.PipeElementType.STRAIT;
            return element;
        }

        // A pipe whose ends are at (x1, y1) and (x2, y2) from the cell's centre (the cell is 2 wide), its water inactive.
        static Pipe MakePipe(string name, PipeElement element, float x1, float y1, float x2, float y2) {
            // Each pipe points back to its element through parentElement. Whether it can be
            // clicked depends only on that element's name prefix.
            Pipe pipe = Scene.Add<Pipe>(name, element.transform);
            pipe.parentElement = element;
            pipe.interactive = element.name.StartsWith("Pipe_");
            // A pipe has one collider pair: a 0.4 square box at each end, named End1 and End2.
            pipe.colliders = new[] { new Pipe.ColliderPair {
                col1 = Scene.Box("End1", pipe.transform, x1, y1, 0.4f, 0.4f).GetComponent<BoxCollider2D>(),
                col2 = Scene.Box("End2", pipe.transform, x2, y2, 0.4f, 0.4f).GetComponent<BoxCollider2D>() } };
            Scene.Make("Water", pipe.transform).SetActive(false);
            return pipe;
        }

        /// <summary>
        /// Adds an Animator and switches it off, so the flowers, streams and tap start without
        /// playing.
        /// </summary>
        static Animator Stopped(GameObject go) {
            Animator animator = go.AddComponent<Animator>();
            animator.enabled = false;
            return animator;
        }
    }
}
