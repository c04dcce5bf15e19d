// FindIntruss's scene: four signs that come down from above, each showing a picture of one of eight groups
// (a speech clip a picture, named as it), their relisten buttons, the sentence words that grow in, the lives,
// the good and bad effects.
using EduUtils.Visual;
using UnityEngine;

namespace Example {
    public static partial class Scenes {
        public static void FindIntruss() {
            Scene.Camera();
            Transform prefabs = Scene.Prefabs();
            string[] groups = { "fruits", "animals", "vehicles", "clothes", "colours", "tools", "birds", "furniture" };
            string[][] pictures = {
                new[] { "apple", "pear", "plum", "cherry" }, new[] { "cat", "dog", "cow", "horse" },
                new[] { "car", "bus", "train", "bike" }, new[] { "shirt", "hat", "sock", "coat" },
                new[] { "red", "blue", "green", "yellow" }, new[] { "hammer", "saw", "drill", "axe" },
                new[] { "owl", "duck", "crow", "swan" }, new[] { "chair", "table", "bed", "sofa" } };

            FindIntruss game = Scene.Add<FindIntruss>("FindIntruss");
            game.lifeHUD = Scene.Lives();
            game.goodFXsound = Scene.Clip("goodFX");
            game.badFXsound = Scene.Clip("badFX");
            game.sentenceFx = Scene.Clip("sentence", 2);
            game.goodFX = Scene.Effect<ParticleSystemCleaner>("GoodEffect", prefabs);
            game.badFX = Scene.Effect<ParticleSystemCleaner>("BadEffect", prefabs);
            game.speechFX = new MultiDimensionalAudioclipArray[groups.Length];
            for (int g = 0; g < groups.Length; g++)
                game.speechFX[g] = Scene.Clips(pictures[g]);

            game.signsSequence = new Transform[4];
            game.Signs = new GameObject[4];
            game.Words = new ObjectSequence[4];
            game.relistenButtons = new GameObject[4];
            for (int i = 0; i < 4; i++) {
                // Above the screen: the script brings each holder 6 down.
                Transform holder = Scene.Make("SignHolder" + i, null, -6 + 4 * i, 8).transform;
                game.signsSequence[i] = holder;
                game.Signs[i] = Scene.Box("Sign" + i, holder, 0, 0, 3, 3);
                GameObject word = Scene.Make("Picture" + i, game.Signs[i].transform);
                for (int g = 0; g < groups.Length; g++)
                    Scene.Sequence(groups[g], word.transform, 0, 0, pictures[g]);
                game.Words[i] = word.AddComponent<ObjectSequence>();
                game.relistenButtons[i] = Scene.Box("Relisten" + i, holder, 0, -2.2f);
            }

            // The sentence words grow in one a good click.
            string[] sentence = { "The", "girl", "reads", "a", "book" };
            game.SentenceWords = new GameObject[sentence.Length];
            for (int i = 0; i < sentence.Length; i++) {
                game.SentenceWords[i] = Scene.Make(sentence[i], null, -6 + 3 * i, -4);
                game.SentenceWords[i].transform.localScale = Vector3.zero;
            }
        }
    }
}
