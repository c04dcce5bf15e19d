// LetterSound's scene: thirty words (each letter a fruit that grows in, no letter twice in a word), one speech
// clip a letter named as the letter, the relisten button, the lives, the good and bad effects.
using System.Linq;
using EduUtils.Visual;
using UnityEngine;

namespace Example {
    public static partial class Scenes {
        public static void LetterSound() {
            Scene.Camera();
            Transform prefabs = Scene.Prefabs();
            string[] words = ("fish frog duck bird goat lamb moth wolf crab bear mole seal toad worm lion "
                + "kite milk nest pear star cake lamp ship drum desk fork hand ring sock boat").Split(' ');

            LetterSoundScript game = Scene.Add<LetterSoundScript>("LetterSound");
            game.lifeHUD = Scene.Lives();
            game.goodFXSound = Scene.Clip("goodFX");
            game.badFXSound = Scene.Clip("badFX");
            game.speechFX = Scene.Clips("abcdefghijklmnopqrstuvwxyz".Select(c => c.ToString()).ToArray()).elements;
            game.GoodFx = Scene.Effect<ParticleSystemCleaner>("GoodEffect", prefabs);
            game.BadFx = Scene.Effect<ParticleSystemCleaner>("BadEffect", prefabs);
            game.relistenButton = Scene.Box("Relisten", null, 0, -3);
            game.Words = Scene.Sequence("Words", null, 0, 1, words);
            // The word's letters are its children: LetterInteract[0] is the word itself.
            game.Letters = game.Words.children;
            foreach (GameObject word in game.Letters)
                for (int i = 0; i < word.name.Length; i++) {
                    GameObject fruit = Scene.Make(word.name[i].ToString(), word.transform, -3 + 2 * i, 0);
                    fruit.transform.localScale = Vector3.zero;
                    fruit.AddComponent<Animator>().enabled = false;
                }
        }
    }
}
