// Drone's scene: the scrolling camera with the DRONE (DroneMovement) and the lives on it, the course (OnCamSetup):
// the ground, rocks from below and branches from above tagged "ground", two checkpoints, the finish.
using EduUtils.Visual;
using UnityEngine;

namespace Example {
    public static partial class Scenes {
        public static void Drone() {
            Transform cam = Scene.Camera().transform;
            Transform prefabs = Scene.Prefabs();
            LifeHUD lives = Scene.Lives();
            lives.transform.parent = cam;

            DroneMovement drone = Scene.Box("DRONE", cam, -5, 0, 1, 0.5f).AddComponent<DroneMovement>();
            drone.lifeHUD = lives;
            drone.badFX = Scene.Clip("bad");
            drone.ToonSmashFX = Scene.Effect<ParticleSystemCleaner>("ToonSmash", prefabs).gameObject;
            drone.acceleration = 4;
            drone.cam = cam.gameObject;

            OnCamSetup course = Scene.Add<OnCamSetup>("Course");
            course.dron = drone.gameObject;
            course.Cam = cam.gameObject;
            course.move = drone;
            course.checkPointPositions = new[] { Scene.Box("Checkpoint1", null, 30, 0, 1, 10), Scene.Box("Checkpoint2", null, 51, 0, 1, 10) };

            // Each obstacle: x, bottom, top.
            DroneObstacle("ground", "Ground", 50, -5, -4.5f, 120);
            float[] rocks = { 12, -5, 0.5f, 36, -5, 1.5f, 58, -5, -1 }, branches = { 22, -0.5f, 5, 44, -1.5f, 5, 58, 2, 5 };
            for (int i = 0; i < rocks.Length; i += 3) {
                DroneObstacle("ground", "Rock" + (i / 3 + 1), rocks[i], rocks[i + 1], rocks[i + 2]);
                DroneObstacle("ground", "Branch" + (i / 3 + 1), branches[i], branches[i + 1], branches[i + 2]);
            }
            DroneObstacle("finish", "Finish", 66, -5, 5);
        }

        static void DroneObstacle(string tag, string name, float x, float bottom, float top, float width = 1) {
            Scene.Box(name, null, x, (bottom + top) / 2, width, top - bottom).tag = tag;
        }
    }
}
