// LettersConfig's scene: sixteen boxes (4 x 4), each with its highlight and a letter sequence (a big and a small
// letter sequence of eight letters), ten rolls of line colours, EDUCam on the main camera.
using EduUtils.Visual;
using UnityEngine;

namespace Example {
    public static partial class Scenes {
        public static void LettersConfig() {
            Scene.Camera().gameObject.AddComponent<EDUCam>();
            Transform prefabs = Scene.Prefabs();
            string[] big = { "A", "B", "C", "D", "E", "F", "G", "H" };

            LettersConfig game = Scene.Add<LettersConfig>("LettersConfig");
            game.goodFX = Scene.Clip("goodFX");
            game.badFX = Scene.Clip("badFX");
            game.clickFX = Scene.Clip("clickFX");
            game.goodEffectPrefab = Scene.Effect<ParticleSystemCleaner>("GoodEffect", prefabs);
            game.badEffectPrefab = Scene.Effect<ParticleSystemCleaner>("BadEffect", prefabs);
            game.lineRendererMaterial = new Material();
            // These five arrays run in parallel: index i is box i + 1 together with its highlight,
            // letter sequence and big and small letters.
            game.letterBoxes = new GameObject[16];
            game.letterBoxHighlights = new GameObject[16];
            game.letters = new ObjectSequence[16];
            game.bigLetters = new ObjectSequence[16];
            game.smallLetters = new ObjectSequence[16];
            for (int i = 0; i < 16; i++) {
                // Boxes form a 4 x 4 grid with a spacing of 2. For i = 5: column 1, row 1, so x =
                // -1 and y = 1. Each box is 1.6 wide, which leaves gaps of 0.4.
                GameObject box = Scene.Box("Box" + (i + 1), null, -3 + 2 * (i % 4), 3 - 2 * (i / 4), 1.6f, 1.6f);
                game.letterBoxes[i] = box;
                game.letterBoxHighlights[i] = Scene.Make("Highlight", box.transform);
                // Every highlight starts hidden.
                game.letterBoxHighlights[i].SetActive(false);
                // Letters has two children: Big at index 0 and Small at index 1. Small repeats the
                // big letters lowercased, in the same order, so index 2 is "C" in one and "c" in
                // the other.
                ObjectSequence letters = Scene.Sequence("Letters", box.transform, 0, 0);
                game.bigLetters[i] = Scene.Sequence("Big", letters.transform, 0, 0, big);
                game.smallLetters[i] = Scene.Sequence("Small", letters.transform, 0, 0, System.Array.ConvertAll(big, l => l.ToLower()));
                game.letters[i] = letters;
            }
            game.rolls = new GameObject[10];
            game.rollColors = new Color[10];
            // The rolls step down by 0.9 from y = 4, so roll 10 sits at y = -4.1. The colour moves
            // from green to red: i = 0 gives (0, 1, 0.5) and i = 9 gives (0.9, 0.1, 0.5).
            for (int i = 0; i < 10; i++) {
                game.rolls[i] = Scene.Make("Roll" + (i + 1), null, -7, 4 - 0.9f * i);
                game.rollColors[i] = new Color(i / 10f, 1 - i / 10f, 0.5f);
            }
        }
    }
}
