// PandaAvoidHedgehogs' scene: eight arrows (two checkpoints) that walk the panda round the screen, three
// hedgehogs crossing its path (horizontal, vertical, circular), the panda's shadow that follows it, the lives,
// and the question panel (right): three panels of three pictures, each with its two questions.
using EduUtils.Visual;
using UnityEngine;

namespace Example {
    public static partial class Scenes {
        public static void PandaAvoidHedgehogs() {
            Scene.Camera();
            Transform prefabs = Scene.Prefabs();

            PandaAvoidHedgehogs game = Scene.Add<PandaAvoidHedgehogs>("PandaAvoidHedgehogs");
            game.lifeHUD = Scene.Lives();
            game.goodFX = Scene.Clip("goodFX");
            game.badFX = Scene.Clip("badFX");
            game.clickFX = Scene.Clip("clickFX");
            game.goodEffectPrefab = Scene.Effect<ParticleSystemCleaner>("GoodEffect", prefabs);
            game.badEffectPrefab = Scene.Effect<ParticleSystemCleaner>("BadEffect", prefabs);
            game.explodeEffectPrefab = Scene.Effect<ParticleSystemCleaner>("ExplodeEffect", prefabs, 1);

            // The panda starts at (-7, -3.5), on the same height as the first arrow at (-4, -3.5).
            game.panda = Scene.Make("Panda", null, -7, -3.5f);
            game.pandaTransform = game.panda.transform;
            game.pandaAnimator = game.panda.AddComponent<Animator>();
            game.pandaCollider = game.panda.AddComponent<CircleCollider2D>();
            game.pandaCollider.radius = 0.4f;
            // The shadow is given the panda's transform and a y offset of -0.5.
            FollowPanda shadow = Scene.Add<FollowPanda>("PandaShadow");
            shadow.objectToFollow = game.pandaTransform;
            shadow.yOffset = -0.5f;

            // Each row is an x, y pair, and consecutive points differ in one coordinate only. The
            // path runs up to (-4, 0), right to (-1, 0), up to (-1, 3.5), right to (2, 3.5), down
            // to (2, 0), right to (5, 0) and down to (5, -3.5).
            float[,] path = { { -4, -3.5f }, { -4, 0 }, { -1, 0 }, { -1, 3.5f }, { 2, 3.5f }, { 2, 0 }, { 5, 0 }, { 5, -3.5f } };
            game.arrows = new GameObject[8];
            game.arrowColliders = new BoxCollider2D[8];
            for (int i = 0; i < 8; i++) {
                // Only i = 2 and i = 5 get the checkpoint suffix, giving "arrow3-checkpoint" at
                // (-1, 0) and "arrow6-checkpoint" at (2, 0).
                game.arrows[i] = Scene.Box("arrow" + (i + 1) + (i == 2 || i == 5 ? "-checkpoint" : ""), null, path[i, 0], path[i, 1], 0.8f, 0.8f);
                // arrowColliders[i] is the collider that Box added to arrows[i], so both arrays
                // share their indexes.
                game.arrowColliders[i] = game.arrows[i].GetComponent<BoxCollider2D>();
            }

            // This hedgehog runs along y = -1.75 between x = -6 and -2, so it crosses the first
            // leg, x = -4, halfway up.
            HedgehogHorizontalMove across = Scene.Box("hedgehog1", null, -6, -1.75f, 0.8f, 0.8f).AddComponent<HedgehogHorizontalMove>();
            across.moveToXCoord = -2;
            // This one runs along x = 0.5 from y = 2 to 4.8. That crosses the leg at y = 3.5
            // between x = -1 and 2.
            HedgehogVerticalMove up = Scene.Box("hedgehog2", null, 0.5f, 2, 0.8f, 0.8f).AddComponent<HedgehogVerticalMove>();
            up.moveToYCoord = 4.8f;
            HedgehogCircularMove round = Scene.Box("hedgehog3", null, 3, 1.5f, 0.8f, 0.8f).AddComponent<HedgehogCircularMove>();
            // These are the corners of a 1 x 3 rectangle, starting at the hedgehog's own position.
            // Its sides at x = 3 and 4 cross the leg along y = 0.
            round.moveToCoords = new[] { new Vector3(3, 1.5f, 0), new Vector3(4, 1.5f, 0), new Vector3(4, -1.5f, 0), new Vector3(3, -1.5f, 0) };

            string[][] panels = { new[] { "apple", "pear", "plum" }, new[] { "cat", "dog", "cow" }, new[] { "ball", "doll", "kite" } };
            // The panel's children are named "fruit", "animals" and "toys", and child p holds the
            // pictures in panels[p].
            game.questionPanel = Scene.Sequence("QuestionPanel", null, 7.5f, 0, "fruit", "animals", "toys");
            game.questionPanelSchemes = new MultiDimensionalGameObjectArray[3];
            game.questionPictures = new MultiDimensionalGameObjectArray[3];
            for (int p = 0; p < 3; p++) {
                Transform panel = game.questionPanel.children[p].transform;
                game.questionPanelSchemes[p] = new MultiDimensionalGameObjectArray(2);
                game.questionPictures[p] = new MultiDimensionalGameObjectArray(3);
                // Only the first two pictures of each panel get a question. Both questions sit at
                // the same spot and start hidden.
                for (int i = 0; i < 2; i++) {
                    game.questionPanelSchemes[p][i] = Scene.Make("ask: click the " + panels[p][i], panel, 0, 3.6f);
                    game.questionPanelSchemes[p][i].SetActive(false);
                }
                for (int i = 0; i < 3; i++) {
                    // Pictures stack down by 1.6 from y = 2, at 2, 0.4 and -1.2. Each gets a
                    // "spot" child.
                    game.questionPictures[p][i] = Scene.Box(panels[p][i], panel, 0, 2 - 1.6f * i, 1.2f, 1.2f);
                    Scene.Make("spot", game.questionPictures[p][i].transform);
                }
            }
            // The whole panel starts hidden, after its children have been filled in.
            game.questionPanel.gameObject.SetActive(false);
        }
    }
}
