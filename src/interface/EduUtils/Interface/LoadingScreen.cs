using UnityEngine;
using EduUtils.Tween;
using EduUtils.GameUtil;
using EduUtils.Visual;
using UnityEngine.SocialPlatforms;
using EduUtils.kcp_UI;

namespace EduUtils.Interface {
    public interface ILoadingScreen {

        event UnityEngine.Events.UnityAction<ILoadingScreen, int> FadeDone;

        void startFadeIn();
        void startFadeOut(AsyncOperation op);
        float getDuration();

        void forceVisible(bool visible);
    }
}
