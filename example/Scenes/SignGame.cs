// SignGame's scene: three signs (good and bad picture sequences) that fall in, their relisten buttons,
// the lives, the bar, the panda's head and its target, the good and bad effects.
using EduUtils.Events;
using EduUtils.Visual;
using UnityEngine;

namespace Example {
    public static partial class Scenes {
        public static void SignGame() {
            Scene.Camera();
            Transform prefabs = Scene.Prefabs();
            // Clip set 0 is built from good and set 1 from bad, in the same order as each sign's
            // good and bad sequences. An index into speechFX therefore matches the sign's picture
            // sequence.
            string[] good = { "apple", "pear", "plum", "cherry" }, bad = { "stone", "shoe", "cup", "key", "sock" };

            SignGame game = Scene.Add<SignGame>("SignGame");
            game.lifeHUD = Scene.Lives();
            game.goodFX = Scene.Clip("goodFX");
            game.badFX = Scene.Clip("badFX");
            game.speechFX = new[] { Scene.Clips(good), Scene.Clips(bad) };
            game.goodEffect = Scene.Effect<ParticleSystemCleaner>("GoodEffect", prefabs);
            game.badffect = Scene.Effect<ParticleSystemCleaner>("BadEffect", prefabs);
            game.signs = new ObjectSign[3];
            game.relistenButtons = new GameObject[3];
            for (int i = 0; i < 3; i++) {
                // For i = 0, 1, 2 the signs and their buttons sit at x -5, 0 and 5.
                float x = -5 + 5 * i;
                // The box is created at (x, 8), the same point as hiddentPosition. Each sign thus
                // starts at its hidden spot, 7 units above visiblePosition.
                ObjectSign sign = Scene.Box("Sign" + i, null, x, 8, 3, 3).AddComponent<ObjectSign>();
                sign.good = Scene.Sequence("good", sign.transform, 0, 0, good);
                sign.bad = Scene.Sequence("bad", sign.transform, 0, 0, bad);
                sign.hiddentPosition = new Vector3(x, 8, 0);
                sign.visiblePosition = new Vector3(x, 1, 0);
                game.signs[i] = sign;
                // Each relisten button shares its sign's x and sits at y -2.5, below the visible
                // sign at y 1.
                game.relistenButtons[i] = Scene.Box("Relisten" + i, null, x, -2.5f);
            }
            game.bar = Scene.Add<ScalingBar>("Bar", null, -4, -4.5f);
            game.head = Scene.Make("PandaHead", null, -8, -3.5f).transform;
            // The head and its target share y -3.5; the target is 2 units to the right of the
            // head.
            game.headTarget = Scene.Make("HeadTarget", null, -6, -3.5f).transform;
        }
    }
}
