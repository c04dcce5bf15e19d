// WoodpeckerGame's scene: six pictures, each with its word's letter slots (the letter, then its blank), five letter
// buttons of the alphabet, the highlight, the woodpecker with its head and exit spot, the lives and the effects.
using EduUtils.Visual;
using UnityEngine;

namespace Example {
    public static partial class Scenes {
        public static void WoodpeckerGame() {
            Scene.Camera();
            Transform prefabs = Scene.Prefabs();
            string[] words = { "CAT", "DOG", "FISH", "DUCK", "BEAR", "FROG" };
            string[] alphabet = new string[26];
            for (int i = 0; i < 26; i++)
                alphabet[i] = ((char)('A' + i)).ToString();

            WoodpeckerGame game = Scene.Add<WoodpeckerGame>("WoodpeckerGame");
            game.lifeHUD = Scene.Lives();
            game.goodFXsound = Scene.Clip("goodFX");
            game.badFXsound = Scene.Clip("badFX");
            game.ciocFx = Scene.Clip("cioc");
            game.goodFX = Scene.Effect<ParticleSystemCleaner>("GoodEffect", prefabs);
            game.badFX = Scene.Effect<ParticleSystemCleaner>("BadEffect", prefabs);
            game.warmFX = Scene.Effect<ParticleSystemCleaner>("Worm", prefabs);

            // A picture per word; its children are the word's letter slots, each the letter and the blank under it.
            game.Images = Scene.Make("Images", null, -1, 2).AddComponent<ObjectSequence>();
            game.Lett = new GameObject[words.Length];
            for (int w = 0; w < words.Length; w++) {
                GameObject picture = Scene.Make(words[w].ToLower(), game.Images.transform);
                for (int k = 0; k < words[w].Length; k++) {
                    string letter = words[w][k].ToString();
                    Transform slot = Scene.Make(letter, picture.transform, (k - (words[w].Length - 1) / 2f) * 1.2f, -2).transform;
                    Scene.Make(letter.ToLower(), slot);
                    Scene.Make("blank", slot, 0, -0.5f);
                }
                game.Lett[w] = picture;
            }

            game.LetterColliders = new GameObject[5];
            game.letterSequence = new ObjectSequence[5];
            for (int i = 0; i < 5; i++) {
                ObjectSequence button = Scene.Sequence("Button" + i, null, -6 + 3 * i, -3.5f, alphabet);
                button.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(2, 2);
                game.LetterColliders[i] = button.gameObject;
                game.letterSequence[i] = button;
            }

            game.highLight = Scene.Make("Highlight");
            game.wood = Scene.Make("Woodpecker", null, 7, 3);
            game.woodAnim = game.wood.AddComponent<Animator>();
            game.woodHeadPosition = Scene.Make("WoodpeckerHead", game.wood.transform, 0.3f, 0.5f);
            game.woodGOPosition = Scene.Make("WoodpeckerExit", null, 10, 6);
        }
    }
}
