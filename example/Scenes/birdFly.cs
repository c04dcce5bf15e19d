// birdFly's scene: the bird on its sling with the launch arrow, the camera that follows it once launched, five lift
// arrow icons (three shown) and the green bar on the camera, "plus" items along the way, the nest at endX.
using EduUtils.Visual;
using UnityEngine;

namespace Example {
    public static partial class Scenes {
        public static void birdFly() {
            FollowerCam cam = Scene.Camera().gameObject.AddComponent<FollowerCam>();
            Transform prefabs = Scene.Prefabs();

            birdFly game = Scene.Add<birdFly>("birdFly");
            game.clickFX = Scene.Clip("click");
            game.collectFX = Scene.Clip("collect");
            game.lifesFX = Scene.Clip("lifes");
            game.endFX = Scene.Clip("end");
            game.birdSmashEffect = Scene.Effect<ParticleSystemCleaner>("BirdSmash", prefabs);
            game.jumpMaxForce = 480;
            game.birdMinYpos = -10;
            game.endX = 150;

            Transform sling = Scene.Make("Sling", null, -6, -2).transform;
            game.bird = Scene.Add<Rigidbody2D>("Bird", sling);
            game.bird.isKinematic = true;
            game.bird.gameObject.AddComponent<CircleCollider2D>().radius = 0.4f;
            game.arrow = Scene.Make("Arrow", sling).transform;
            game.arrowHead = Scene.Make("ArrowHead", game.arrow, 1, 1).transform;

            cam.target = game.bird.transform;
            cam.enabled = false;
            game.followerCam = cam;
            game.liftArrows = new GameObject[5];
            for (int i = 0; i < 5; i++) {
                game.liftArrows[i] = Scene.Make("LiftArrow" + (i + 1), cam.transform, -8 + 0.6f * i, 4.3f);
                game.liftArrows[i].SetActive(i < 3);
            }
            game.greenBar = Scene.Make("GreenBar", cam.transform, -4, -4.6f).transform;

            float[] plus = { 28, 0, 48, 2, 70, -1, 92, 3, 112, 1, 132, 0 };
            for (int i = 0; i < plus.Length; i += 2)
                Scene.Box("plus" + (i / 2 + 1), null, plus[i], plus[i + 1]);
            Scene.Make("Ground", null, 70, -4);
            Scene.Make("Nest", null, game.endX, 0);
        }
    }
}
