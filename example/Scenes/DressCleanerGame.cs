// DressCleanerGame's scene: the pictured words (named as their groups, "ba-na-na"), their speech, the group
// prefabs, four buttons (off and on states; the group shown on a button is its child 2), the powder stains,
// the vacuum's arm, the relisten button, the lives and the good and bad effects.
using EduUtils.Visual;
using UnityEngine;

namespace Example {
    public static partial class Scenes {
        public static void DressCleanerGame() {
            Scene.Camera();
            Transform prefabs = Scene.Prefabs();
            string[] words = { "ba-na-na", "to-ma-to", "pa-per", "ro-bot", "le-mon", "me-lon", "ti-ger" };
            string[] groups = { "ba", "na", "to", "ma", "pa", "per", "ro", "bot", "le", "mon", "me", "lon", "ti", "ger" };

            DressCleanerGame game = Scene.Add<DressCleanerGame>("DressCleanerGame");
            game.lifeHUD = Scene.Lives();
            game.goodFX = Scene.Clip("goodFX");
            game.badFX = Scene.Clip("badFX");
            game.speechFX = Scene.Clips(words).elements;
            game.goodEffectPrefab = Scene.Effect<ParticleSystemCleaner>("GoodEffect", prefabs);
            game.badEffectPrefab = Scene.Effect<ParticleSystemCleaner>("BadEffect", prefabs);
            game.relistenButton = Scene.Box("Relisten", null, 8, -4);
            game.items = Scene.Sequence("Picture", null, -5, 2, words);
            game.letterPrefabs = new GameObject[groups.Length];
            for (int i = 0; i < groups.Length; i++)
                game.letterPrefabs[i] = Scene.Make(groups[i], prefabs);

            game.buttons = new ObjectSequence[4];
            for (int i = 0; i < 4; i++) {
                game.buttons[i] = Scene.Sequence("Button" + i, null, -6 + 4 * i, -3.5f, "Off", "On");
                game.buttons[i].gameObject.AddComponent<BoxCollider2D>().size = new Vector2(3, 1.5f);
            }
            Transform dress = Scene.Make("Dress", null, 2, 1.5f).transform;
            game.powders = new GameObject[game.toAsk];
            for (int i = 0; i < game.powders.Length; i++)
                game.powders[i] = Scene.Make("Powder" + i, dress, -1 + i % 3, 1 - 1.5f * (i / 3));
            game.vacuumArm = Scene.Make("VacuumArm", null, 7.5f, 1.5f).transform;
        }
    }
}
