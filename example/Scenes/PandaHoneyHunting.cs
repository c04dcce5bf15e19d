// PandaHoneyHunting's scene: three hives that come down, each with a symbol (good or bad picture sequence),
// their relisten buttons, the panda (standing, scared, running), the lives, the good and bad effects.
using EduUtils.Visual;
using UnityEngine;

namespace Example {
    public static partial class Scenes {
        /// <summary>
        /// Session.Games finds this builder by its method name, so renaming the method renames the
        /// game. The two word arrays feed both the spoken clips and the pictures. speechFX[0] and
        /// each symbolSequences[i][0] are built from good, and index 1 from bad, so one index picks
        /// a matching clip and picture.
        /// </summary>
        public static void PandaHoneyHunting() {
            Scene.Camera();
            Transform prefabs = Scene.Prefabs();
            string[] good = { "honey", "flower", "bee", "pollen" }, bad = { "fish", "shoe", "car", "rock", "cup" };

            PandaHoneyHunting game = Scene.Add<PandaHoneyHunting>("PandaHoneyHunting");
            game.lifeHUD = Scene.Lives();
            game.goodFX = Scene.Clip("goodFX");
            game.badFX = Scene.Clip("badFX");
            game.speechFX = new[] { Scene.Clips(good), Scene.Clips(bad) };
            game.goodEffectPrefab = Scene.Effect<ParticleSystemCleaner>("GoodEffect", prefabs);
            game.badEffectPrefab = Scene.Effect<ParticleSystemCleaner>("BadEffect", prefabs);
            game.beehives = new GameObject[3];
            game.symbols = new ObjectSequence[3];
            game.symbolSequences = new MultiDimensionalSpriteArray[3];
            game.relistenButtons = new GameObject[3];
            for (int i = 0; i < 3; i++) {
                // For i = 0, 1, 2 this gives x = -4, 0, 4. The hive and its relisten button share
                // this x, so each button sits under its own hive.
                float x = -4 + 4 * i;
                // The hive is a 2 by 2 box placed at y 7, high above the panda at y -3.5.
                GameObject hive = Scene.Box("Hive" + i, null, x, 7, 2, 2);
                ObjectSequence symbol = Scene.Sequence("Symbol", hive.transform, 0, 0);
                // Each hive gets its own two-slot array: slot 0 is the good sequence and slot 1 is
                // the bad one, both parented to that hive's Symbol.
                game.symbolSequences[i] = new MultiDimensionalSpriteArray(2);
                game.symbolSequences[i][0] = Scene.Sequence("good", symbol.transform, 0, 0, good);
                game.symbolSequences[i][1] = Scene.Sequence("bad", symbol.transform, 0, 0, bad);
                game.beehives[i] = hive;
                game.symbols[i] = symbol;
                game.relistenButtons[i] = Scene.Box("Relisten" + i, null, x, -0.5f);
            }
            game.panda = Scene.Sequence("Panda", null, 0, -3.5f, "standing", "scared", "running");
            // Index 0 is "standing", the first name passed above, so the panda starts standing
            // rather than scared or running.
            game.panda.setCurrentChildIndex(0);
            // The panda's exits are placed symmetrically, 11 units to either side of its starting
            // x of 0.
            game.pandaRightOutOfScreenX = 11;
            game.pandaLeftOutOfScreenX = -11;
        }
    }
}
