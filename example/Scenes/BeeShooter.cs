// BeeShooter's scene: the cannon (it turns to the click, its shoot target far ahead), the line above it, the goat's head,
// the lives; as prefabs the ball (five colours, the joker fifth), a hex of each colour, their effects and two bee holders.
using EduUtils.Visual;
using UnityEngine;

namespace Example {
    public static partial class Scenes {
        static readonly string[] beeColours = { "Yellow", "Red", "Blue", "Green" };

        public static void BeeShooter() {
            Scene.Camera();
            Transform prefabs = Scene.Prefabs();

            // Made before BeeShooter, so it turns to the click before the shot leaves.
            Transform cannon = Scene.Add<ArrowLooker>("Cannon", null, 0, -4).transform;
            BeeShooter game = Scene.Add<BeeShooter>("BeeShooter");
            game.lifeHUD = Scene.Lives();
            game.clickFX = Scene.Clip("click");
            game.explodeFX = Scene.Clip("explode");
            game.badFX = Scene.Clip("bad");
            game.shootTarget = Scene.Make("ShootTarget", cannon, 0, 14).transform;
            game.inCannonBalltransform = cannon;
            game.line = Scene.Box("Line", null, 0, -3, 18, 0.1f).transform;
            game.goatHead = Scene.Sequence("GoatHead", null, -6, -4, "normal", "lick", "sad");
            game.goatHead.setCurrentChildIndex(0);

            game.ballPrefab = Scene.Sequence("Ball", prefabs, 0, 0, "yellow", "red", "blue", "green", "joker");
            game.ballPrefab.gameObject.AddComponent<CircleCollider2D>().radius = 0.25f;
            game.hexPrefabs = new BeeShooterHex[4];
            game.goodEffects = new ParticleSystemCleaner[4];
            for (int i = 0; i < 4; i++) {
                game.hexPrefabs[i] = BeeHex(prefabs, i, 0, 0);
                game.goodEffects[i] = Scene.Effect<ParticleSystemCleaner>(beeColours[i] + "Burst", prefabs);
            }
            // A single lowest hex, so that one hex meets the line first. Level 1: a diamond of the four colours;
            // level 2: a V of five.
            game.beeHolders = new[] {
                BeeHolderPrefab("Level1", prefabs, new[] { 2, 0, 3, 1 }, new[] { 0, -1.2f, 1.2f, 0 }, new[] { 0, 0.8f, 0.8f, 1.6f }),
                BeeHolderPrefab("Level2", prefabs, new[] { 0, 3, 1, 2, 1 }, new[] { 0, -1.2f, 1.2f, -2.4f, 2.4f }, new[] { 0, 0.8f, 0.8f, 1.6f, 1.6f })
            };
        }

        static BeeHolder BeeHolderPrefab(string name, Transform prefabs, int[] colours, float[] x, float[] y) {
            BeeHolder holder = Scene.Add<BeeHolder>(name, prefabs, 0, 3.5f);
            for (int i = 0; i < colours.Length; i++)
                BeeHex(holder.transform, colours[i], x[i], y[i]);
            return holder;
        }

        static BeeShooterHex BeeHex(Transform parent, int colour, float x, float y) {
            GameObject hex = Scene.Box(beeColours[colour] + "Hex", parent, x, y, 1, 0.9f);
            hex.tag = "gemToDestroy";
            BeeShooterHex bee = hex.AddComponent<BeeShooterHex>();
            bee.beeColor = colour;
            return bee;
        }
    }
}
