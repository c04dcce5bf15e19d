// ArrowLooker's scene: an arrow low on the screen that turns to point where you click.
using UnityEngine;

namespace Example {
    public static partial class Scenes {
        public static void ArrowLooker() {
            Scene.Camera();
            Scene.Add<ArrowLooker>("Arrow", null, 0, -3);
        }
    }
}
