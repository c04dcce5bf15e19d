// DecolorizeBear's scene: four bottles (a syllable and a colour sequence each, a BottleController) that move
// between their up and down positions just outside the view (they cross the screen and rest off it), eight dirt
// spots on the bear (one syllable a spot, as the script counts them), the bear's head, the relisten button, the lives
// and the good and bad effects.
using EduUtils.Visual;
using UnityEngine;

namespace Example {
    public static partial class Scenes {
        public static void DecolorizeBear() {
            Scene.Camera();
            Transform prefabs = Scene.Prefabs();
            string[] syllables = { "ma", "me", "mi", "mo", "pa", "pe", "pi", "po" };

            DecolorizeBear game = Scene.Add<DecolorizeBear>("DecolorizeBear");
            game.lifeHUD = Scene.Lives();
            game.goodFX = Scene.Clip("goodFX");
            game.badFX = Scene.Clip("badFX");
            game.clickFX = Scene.Clip("clickFX");
            game.speechFX = Scene.Clips(syllables).elements;
            game.goodEffectPrefab = Scene.Effect<ParticleSystemCleaner>("GoodEffect", prefabs);
            game.badEffectPrefab = Scene.Effect<ParticleSystemCleaner>("BadEffect", prefabs);
            game.relistenButton = Scene.Box("Relisten", null, 8, -4);

            Transform bear = Scene.Make("Bear", null, 4.5f, -0.5f).transform;
            game.bearHead = Scene.Sequence("BearHead", bear, 0, 3.5f, "DirtyHead", "HalfCleanHead", "CleanHead");
            game.bearHead.setCurrentChildIndex(0);
            game.spots = new GameObject[syllables.Length];
            for (int i = 0; i < game.spots.Length; i++)
                game.spots[i] = Scene.Make("Spot" + i, bear, -1.5f + (i % 4), 1 - 1.5f * (i / 4));

            int bottles = 4;
            game.bottles = new GameObject[bottles];
            game.upPositions = new Transform[bottles];
            game.downPositions = new Transform[bottles];
            Transform rails = Scene.Make("Rails").transform;
            for (int i = 0; i < bottles; i++) {
                float x = -7.5f + 2 * i;
                game.upPositions[i] = Scene.Make("Up" + i, rails, x, 6).transform;
                game.downPositions[i] = Scene.Make("Down" + i, rails, x, -6).transform;
                BottleController bottle = Scene.Box("Bottle" + i, null, x, -6, 1.2f, 2).AddComponent<BottleController>();
                bottle.mainScript = game;
                bottle.thisIndex = i;
                // Child 0 is the syllable: the script logs bottles[0].GetChild(0).GetChild(good).
                bottle.bottleSyllabe = Scene.Sequence("Syllable", bottle.transform, 0, 0, syllables);
                bottle.bottleSyllabe.setCurrentChildIndex(i);
                bottle.bottleColor = Scene.Sequence("Colour", bottle.transform, 0, 0, "Blue", "Green");
                game.bottles[i] = bottle.gameObject;
            }
        }
    }
}
