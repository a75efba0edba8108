// Stand-in for Lottie.Forms' AnimationView (package not served): it carries the animation it names
// and whether it is playing; the text screen shows that, no frame is drawn.
using Xamarin.Forms;

namespace Lottie.Forms
{
    public enum AnimationSource { AssetOrBundle, Url, Json, EmbeddedResource, Stream }

    public enum RepeatMode { Restart = 1, Reverse = 2 }

    public class AnimationView : View
    {
        public static readonly BindableProperty AnimationProperty =
            BindableProperty.Create(nameof(Animation), typeof(object), typeof(AnimationView),
                propertyChanged: (b, o, n) => ((AnimationView)b).OnAnimationChanged());
        public static readonly BindableProperty AnimationSourceProperty =
            BindableProperty.Create(nameof(AnimationSource), typeof(AnimationSource), typeof(AnimationView), AnimationSource.AssetOrBundle);
        public static readonly BindableProperty AutoPlayProperty =
            BindableProperty.Create(nameof(AutoPlay), typeof(bool), typeof(AnimationView), true,
                propertyChanged: (b, o, n) => ((AnimationView)b).OnAnimationChanged());
        public static readonly BindableProperty RepeatModeProperty =
            BindableProperty.Create(nameof(RepeatMode), typeof(RepeatMode), typeof(AnimationView), RepeatMode.Restart);
        public static readonly BindableProperty RepeatCountProperty =
            BindableProperty.Create(nameof(RepeatCount), typeof(int), typeof(AnimationView), 0);
        public static readonly BindableProperty IsAnimatingProperty =
            BindableProperty.Create(nameof(IsAnimating), typeof(bool), typeof(AnimationView), false);

        public object Animation { get => GetValue(AnimationProperty); set => SetValue(AnimationProperty, value); }
        public AnimationSource AnimationSource { get => (AnimationSource)GetValue(AnimationSourceProperty); set => SetValue(AnimationSourceProperty, value); }
        public bool AutoPlay { get => (bool)GetValue(AutoPlayProperty); set => SetValue(AutoPlayProperty, value); }
        public RepeatMode RepeatMode { get => (RepeatMode)GetValue(RepeatModeProperty); set => SetValue(RepeatModeProperty, value); }
        public int RepeatCount { get => (int)GetValue(RepeatCountProperty); set => SetValue(RepeatCountProperty, value); }
        public bool IsAnimating { get => (bool)GetValue(IsAnimatingProperty); private set => SetValue(IsAnimatingProperty, value); }

        public void PlayAnimation()
        {
            // Only the flag changes here, and RepeatMode and RepeatCount are never read, so
            // IsAnimating stays true until StopAnimation is called; in Lottie.Forms the renderer
            // plays the frames, and a finite animation ends by itself.
            IsAnimating = true;
        }

        public void StopAnimation()
        {
            IsAnimating = false;
        }

        void OnAnimationChanged()
        {
            if (AutoPlay && Animation != null && !IsAnimating)
                PlayAnimation();
        }
    }
}
