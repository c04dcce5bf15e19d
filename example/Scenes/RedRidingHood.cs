// RedRidingHood's scene: the frog that comes up showing one picture of a pair (16 pairs of three words), the
// words of each pair (inactive until asked) put on the three word spots, the river moving six sets of three
// waterlilies (PolygonCollider2D) into place one after the other, Red Riding Hood with her Animator, the marks
// the script moves things to, the lives and the good and bad effects.
using EduUtils.Visual;
using UnityEngine;

namespace Example {
    public static partial class Scenes {
        public static void RedRidingHood() {
            Scene.Camera();
            Transform prefabs = Scene.Prefabs();
            string[] words = { "cat", "dog", "sun", "hat", "cup", "pig", "bed", "fox", "egg",
                               "box", "bus", "hen", "map", "pen", "owl", "bee", "jam", "car" };

            RedRidingHood game = Scene.Add<RedRidingHood>("RedRidingHood");
            game.lifeHUD = Scene.Lives();
            game.goodFXsound = Scene.Clip("goodFX");
            game.badFXsound = Scene.Clip("badFX");
            game.goodFx = Scene.Effect<ParticleSystemCleaner>("GoodEffect", prefabs);
            game.badFx = Scene.Effect<ParticleSystemCleaner>("BadEffect", prefabs);
            game.RedRiding = Scene.Make("RedRiding", null, -7, 0);
            game.RedRidingAnim = game.RedRiding.AddComponent<Animator>();

            // Pair p: the words p, p + 6 and p + 12; the frog shows the picture of one of them.
            game.frog = Scene.Make("Frog", null, 6, -9);
            GameObject pairs = Scene.Make("Pairs", game.frog.transform);
            game.pairsChild = new ObjectSequence[16];
            game.prefabs = new GameObject[16];
            for (int p = 0; p < 16; p++) {
                string[] pair = { words[p], words[(p + 6) % 18], words[(p + 12) % 18] };
                game.pairsChild[p] = Scene.Sequence("Pair" + p, pairs.transform, 0, 0, pair);
                // No renderer on the root: the script reads the words' SpriteRenderers in order.
                game.prefabs[p] = new GameObject("Words" + p);
                foreach (string word in pair)
                    Scene.Make(word, game.prefabs[p].transform);
                game.prefabs[p].SetActive(false);
            }
            game.pairs = pairs.AddComponent<ObjectSequence>();

            Transform marks = Scene.Make("Marks").transform;
            game.wordPosition = new GameObject[3];
            for (int i = 0; i < 3; i++)
                game.wordPosition[i] = Scene.Make("WordSpot" + i, marks, -3 + 3 * i, 0.8f);
            game.bot = Scene.Make("RiverBottom", marks, 0, -7);
            game.frogGOPOsition = Scene.Make("FrogExit", marks, 12, -2.7f).transform;

            // Set k waits 8 units up the river; after k good answers the river stands at pos[k - 1]. A sixth set:
            // after the fifth answer the script starts one more round (DoStart) before OnFinish ends the game.
            game.leafCollObject = Scene.Make("River");
            game.leafsColliders = new GameObject[6];
            game.pos = new GameObject[5];
            for (int k = 0; k < 6; k++) {
                game.leafsColliders[k] = Scene.Make("Leaves" + k, game.leafCollObject.transform, 0, 8 * k);
                for (int i = 0; i < 3; i++)
                    Scene.Make("Lily" + i, game.leafsColliders[k].transform, -3 + 3 * i, 0).AddComponent<PolygonCollider2D>();
                if (k < 5)
                    game.pos[k] = Scene.Make("RiverStop" + k, marks, 0, -8 * (k + 1));
            }
        }
    }
}
