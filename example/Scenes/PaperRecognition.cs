// PaperRecognition's scene: a paper that slides in with four signs, each showing a word of one of nine kinds,
// the six sentences that fade in, the good and bad effects. The script sets three signs to one of the first
// eight kinds a round and leaves the fourth as it was: at the start every sign shows the ninth kind (toys).
using EduUtils.Visual;
using UnityEngine;

namespace Example {
    public static partial class Scenes {
        public static void PaperRecognition() {
            Scene.Camera();
            Transform prefabs = Scene.Prefabs();
            string[] kinds = { "fruits", "animals", "vehicles", "clothes", "colours", "tools", "birds", "furniture", "toys" };
            string[][] words = {
                new[] { "apple", "pear", "plum", "cherry" }, new[] { "cat", "dog", "cow", "horse" },
                new[] { "car", "bus", "train", "bike" }, new[] { "shirt", "hat", "sock", "coat" },
                new[] { "red", "blue", "green", "yellow" }, new[] { "hammer", "saw", "drill", "axe" },
                new[] { "owl", "duck", "crow", "swan" }, new[] { "chair", "table", "bed", "sofa" },
                new[] { "ball", "doll", "kite", "yoyo" } };

            PaperRecognition game = Scene.Add<PaperRecognition>("PaperRecognition");
            game.corectAnswerFX = Scene.Effect<ParticleSystemCleaner>("GoodEffect", prefabs);
            game.wrongAnswerFX = Scene.Effect<ParticleSystemCleaner>("BadEffect", prefabs);
            // The paper starts below the screen and slides to its place.
            GameObject paper = Scene.Make("Paper", null, 0, -9);
            game.paperPosition = new[] { paper, Scene.Make("PaperPlace", null, 0, 1) };
            game.blokSigns = new GameObject[4];
            game.Words = new ObjectSequence[4];
            for (int i = 0; i < 4; i++) {
                game.blokSigns[i] = Scene.Box("Sign" + i, paper.transform, -6 + 4 * i, 0, 3, 3);
                GameObject word = Scene.Make("Word" + i, game.blokSigns[i].transform);
                for (int k = 0; k < kinds.Length; k++)
                    Scene.Sequence(kinds[k], word.transform, 0, 0, words[k]).setCurrentChildIndex(i);
                game.Words[i] = word.AddComponent<ObjectSequence>();
                game.Words[i].setCurrentChildIndex(kinds.Length - 1);
            }

            // The sentences fade in one a good round.
            game.sentence = new GameObject[6];
            for (int i = 0; i < 6; i++) {
                game.sentence[i] = Scene.Make("Sentence" + (i + 1), null, -7.5f + 3 * i, -4);
                game.sentence[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
            }
        }
    }
}
