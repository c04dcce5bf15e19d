// PiggyInTheWoods's scene: the words (each letter a sequence of the letter and "?"), two signs that can show
// every letter, the piggy and the points it walks to, the lives, the good and bad effects.
using System.Linq;
using EduUtils.Visual;
using UnityEngine;

namespace Example {
    public static partial class Scenes {
        public static void PiggyInTheWoods() {
            Scene.Camera();
            Transform prefabs = Scene.Prefabs();
            string[] words = { "PIG", "FOX", "OAK", "HEN", "MUD" };
            // This gathers every distinct letter of the five words and sorts them by char code.
            // The result is A D E F G H I K M N O P U X, fourteen letters, because O appears in
            // both FOX and OAK but is kept only once. Each sign's child index is therefore the
            // letter's rank in this list, e.g. G is 4 and P is 11.
            string[] letters = words.SelectMany(w => w).Distinct().OrderBy(c => c).Select(c => c.ToString()).ToArray();

            PiggyInTheWoods game = Scene.Add<PiggyInTheWoods>("PiggyInTheWoods");
            game.lifeHUD = Scene.Lives();
            game.goodFX = Scene.Clip("goodFX");
            game.badFX = Scene.Clip("badFX");
            game.goodEffectPrefab = Scene.Effect<ParticleSystemCleaner>("GoodEffect", prefabs);
            game.badEffectPrefab = Scene.Effect<ParticleSystemCleaner>("BadEffect", prefabs);
            // The Word sequence gets one child per word in array order. That is why
            // game.word.children[i] below is the parent for the letters of words[i].
            game.word = Scene.Sequence("Word", null, 0, 3, words);
            game.wordLetters = new MultiDimensionalSpriteArray[words.Length];
            for (int i = 0; i < words.Length; i++) {
                // Each word gets an array sized to its own length, so a longer word would get more
                // slots without other changes.
                game.wordLetters[i] = new MultiDimensionalSpriteArray(words[i].Length);
                for (int j = 0; j < words[i].Length; j++) {
                    // Letter j sits at x = j - 1, so a three-letter word's letters land at -1, 0
                    // and 1 around the word's centre. Child 0 is the letter and child 1 is "?".
                    ObjectSequence letter = Scene.Sequence("Letter" + (j + 1), game.word.children[i].transform, j - 1, 0, words[i][j].ToString(), "?");
                    // Index 0 shows the real letter first rather than the "?".
                    letter.setCurrentChildIndex(0);
                    game.wordLetters[i][j] = letter;
                }
            }
            game.signs = new ObjectSequence[2];
            for (int i = 0; i < 2; i++) {
                // For i = 0 and 1 this places the signs at x -3 and 3, each able to show any of
                // the fourteen letters.
                game.signs[i] = Scene.Sequence("Sign" + i, null, -3 + 6 * i, 0, letters);
                // The collider is what lets Session's click command reach a sign, since click
                // refuses objects without a Collider2D.
                game.signs[i].gameObject.AddComponent<BoxCollider2D>().size = new Vector2(2, 2);
            }
            // The piggy is placed at y -7, below PiggyStop at y -3. LeftPoint and RightPoint below
            // share the signs' x of -3 and 3.
            GameObject piggy = Scene.Make("Piggy", null, 0, -7);
            game.piggyTransform = piggy.transform;
            game.piggyAnimator = piggy.AddComponent<Animator>();
            game.piggyPositionToStop = Scene.Make("PiggyStop", null, 0, -3).transform;
            game.middlePointToWalk = Scene.Make("MiddlePoint", null, 0, -1.5f).transform;
            game.leftPointToWalk = Scene.Make("LeftPoint", null, -3, 1).transform;
            game.rightPointToWalk = Scene.Make("RightPoint", null, 3, 1).transform;
        }
    }
}
