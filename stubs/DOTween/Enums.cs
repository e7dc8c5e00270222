// Stand-in for DOTween's DG.Tweening enums and TweenCallback (headless tween library).
namespace DG.Tweening {
    public delegate void TweenCallback();

    // Only the eases the game uses; OutQuad is DOTween's default ease.
    public enum Ease {
        Linear,
        InSine,
        OutQuad,
        InOutQuad,
        OutQuart,
        InCirc,
        OutCirc,
        InOutCirc,
        InBack,
        InOutBack
    }

    public enum RotateMode {
        Fast,
        LocalAxisAdd
    }
}
