/*
 * Replaces the Android Editor's default background with a plain rectangular drawable, removing the
 * stock underline styling.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace ElroVo.Droid.Renderers
{
  public class TaltetoEditorRenderer : EditorRenderer
  {
    public TaltetoEditorRenderer(Context context) : base(context)
    {
    }

    private void UpdateDrawable()
    {
      GradientDrawable drawable = new GradientDrawable();
      drawable.SetShape(ShapeType.Rectangle);
      Control.SetBackground(drawable);
    }

    protected override void OnElementChanged(ElementChangedEventArgs<Editor> e)
    {
      base.OnElementChanged(e);

      // Skips the update while no native control exists or the element is detaching, since
      // UpdateDrawable dereferences Control.
      if (Control == null || e.NewElement == null)
        return;
      UpdateDrawable();
    }
  }
}
