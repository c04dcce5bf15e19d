/*
 * Loading-screen contract: start fading in, fade out given an AsyncOperation, report a duration,
 * force visibility, and a FadeDone event carrying the screen and an int.
 */
using UnityEngine;
using EduUtils.GameUtil;
using EduUtils.Visual;

namespace EduUtils.Interface {
    public interface ILoadingScreen {

        event UnityEngine.Events.UnityAction<ILoadingScreen, int> FadeDone;

        void startFadeIn();
        void startFadeOut(AsyncOperation op);
        float getDuration();

        void forceVisible(bool visible);
    }
}
