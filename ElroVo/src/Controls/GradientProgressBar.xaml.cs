/*
 * Draws a progress bar whose fill is the inner progressBar element, stretched horizontally by
 * Value divided by Total. Both properties register change callbacks that recompute this ratio and
 * animate ScaleX from its current value to the new ratio. Because these callbacks run on every
 * change, bindings that call SetValue directly still move the bar. Init sets the scale to zero
 * after the XAML loads, so the bar starts empty.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Controls
{
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class GradientProgressBar : ContentView
  {
    public GradientProgressBar()
    {
      InitializeComponent();
      Init();
    }

    private void Init()
    {
      progressBar.ScaleX = 0;
    }

    public static readonly BindableProperty TotalProperty = BindableProperty.Create("Total", typeof(Int32), typeof(GradientProgressBar), 0, BindingMode.TwoWay, null, TotalPropertyChanged);

    public static readonly BindableProperty ValueProperty = BindableProperty.Create("Value", typeof(Int32), typeof(GradientProgressBar), 0, BindingMode.TwoWay, null, ValuePropertyChanged);

    static void ValuePropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
    {
      GradientProgressBar pBar = (GradientProgressBar)bindable;
      float val = Convert.ToSingle(newvalue);
      float tot = Convert.ToSingle(pBar.Total);

      // A zero Total is skipped to avoid dividing by zero. For example, Value 30 over Total 120
      // gives 0.25, animated over 300 ms in 16 ms steps; the finish callback pins ScaleX at 0.25
      // and the animation does not repeat.
      if (tot != 0)
      {
        float Difference = ((val / tot));
        var animation = new Animation(v => pBar.progressBar.ScaleX = v, pBar.progressBar.ScaleX, Difference);
        animation.Commit(pBar, "SimpleAnimation", 16, 300, Easing.CubicInOut, (v, c) => pBar.progressBar.ScaleX = Difference, () => false);
      }
    }

    static void TotalPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
    {
      GradientProgressBar pBar = (GradientProgressBar)bindable;
      float val = Convert.ToSingle(pBar.Value);
      float tot = Convert.ToSingle(newvalue);

      // This is also skipped while Value is zero, so changing Total then leaves the bar where it
      // was.
      if (tot != 0 && val != 0)
      {
        float Difference = ((val / tot));
        var animation = new Animation(v => pBar.progressBar.ScaleX = v, pBar.progressBar.ScaleX, Difference);
        animation.Commit(pBar, "SimpleAnimation", 16, 300, Easing.CubicInOut, (v, c) => pBar.progressBar.ScaleX = Difference, () => false);
      }
    }

    public int Total
    {
      get
      {
        return (int)GetValue(TotalProperty);
      }
      set
      {
        // An equal value returns early, so no extra PropertyChanged is raised.
        if (Total == value)
          return;

        SetValue(TotalProperty, value);
        OnPropertyChanged(nameof(Total));
      }
    }

    public int Value
    {
      get
      {
        return (int)GetValue(ValueProperty);
      }
      set
      {
        if (Value == value)
          return;

        SetValue(ValueProperty, value);
        OnPropertyChanged(nameof(Value));
      }
    }
  }
}
