// CreamSelectorGame's scene: the letters (one spoken a round) and their relisten button, four creams
// (CreamScript: a jar, the cream's word and a listen button, each a sequence), the lives, the good effect.
using EduUtils.Visual;
using UnityEngine;

namespace Example {
    public static partial class Scenes {
        public static void CreamSelectorGame() {
            Scene.Camera();
            Transform prefabs = Scene.Prefabs();
            string[] letters = { "A", "B", "C", "D", "E", "F" };
            string[] words = { "apple", "avocado", "banana", "berry", "cherry", "date", "egg", "fig" };
            string[] colours = { "Red", "Blue", "Green" };

            CreamSelectorGame game = Scene.Add<CreamSelectorGame>("CreamSelectorGame");
            game.lifeHUD = Scene.Lives();
            game.goodFXsound = Scene.Clip("goodFX");
            game.badFXsound = Scene.Clip("badFX");
            game.letterSpeechFX = Scene.Clips(letters).elements;
            game.jarSpeechFX = Scene.Clips(words).elements;
            game.goodEffectPrefab = Scene.Effect<ParticleSystemCleaner>("GoodEffect", prefabs);
            game.letters = Scene.Sequence("Letter", null, 0, 3.5f, letters);
            game.relistenLetterButton = Scene.Box("RelistenLetter", null, 2, 3.5f);
            game.creams = new CreamScript[4];
            for (int i = 0; i < 4; i++) {
                // The creams sit 4 apart in a row: i = 0..3 gives x = -6, -2, 2, 6.
                CreamScript cream = Scene.Add<CreamScript>("Cream" + i, null, -6 + 4 * i, 0);
                cream.jars = Scene.Sequence("Jar", cream.transform, 0, 0);
                cream.listenButtons = Scene.Sequence("Listen", cream.transform, 0, -2);
                // The jars and the listen buttons each get one child per colour, in the same
                // order. A colour's index is therefore the same in both sequences: Red 0, Blue 1,
                // Green 2.
                foreach (string colour in colours) {
                    Scene.Box(colour + "Jar", cream.jars.transform, 0, 0, 2, 2);
                    Scene.Box(colour + "Listen", cream.listenButtons.transform, 0, 0);
                }
                // The creems sequence holds all eight words as children, in the order of words,
                // which is also the order of jarSpeechFX.
                cream.creems = Scene.Sequence("Word", cream.transform, 0, 0, words);
                game.creams[i] = cream;
            }
        }
    }
}
