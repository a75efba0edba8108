/*
 * Shows a list of image sources in the XAML element named carousel and keeps a 1-based page
 * counter beside it. Setting Images resets CurrentIndex, TotalCount and IsLast. The Next and
 * Previous handlers move carousel.Position one step and recompute CurrentIndex and IsLast from the
 * new position.
 */
using System;
using System.Collections.Generic;
using Talteto.Shared.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Talteto.Shared.Controls
{
    public partial class ImageCarousel : Grid
    {
        public static readonly BindableProperty CloseCommandProperty =
            BindableProperty.Create(nameof(CloseCommand), typeof(Command), typeof(ImageCarousel), null, BindingMode.OneWay);

        /// <summary>
        /// The setter runs only for assignments from code; a XAML binding calls SetValue directly
        /// and skips the equality check and the extra notification.
        /// </summary>
        public Command CloseCommand
        {
            get => (Command)GetValue(CloseCommandProperty);
            set
            {
                if (Equals(CloseCommand, value))
                    return;

                SetValue(CloseCommandProperty, value);
                OnPropertyChanged();
            }
        }

        #region Images

        public static readonly BindableProperty ImagesProperty =
            BindableProperty.Create(nameof(Images), typeof(IList<string>), typeof(ImageCarousel), null, BindingMode.OneWay, propertyChanged: OnImagesPropertyChanged);

        /// <summary>
        /// A value that is null or not a list of strings leaves the counters as they were. For a
        /// list of 3, CurrentIndex becomes 1, TotalCount 3 and IsLast false; an empty or
        /// single-item list sets IsLast true.
        /// </summary>
        private static void OnImagesPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (newValue is null || !(newValue is IList<string> images))
                return;

            var imageCarousel = bindable as ImageCarousel;

            imageCarousel.CurrentIndex = 1;
            imageCarousel.TotalCount = images.Count;
            imageCarousel.IsLast = images.Count <= 1;
        }

        public IList<string> Images
        {
            get => (IList<string>)GetValue(ImagesProperty);
            set
            {
                if (Equals(Images, value))
                    return;

                SetValue(ImagesProperty, value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// After each button press this equals carousel.Position plus one, so Position 0 shows as
        /// 1.
        /// </summary>
        int _CurrentIndex = 1;
        public int CurrentIndex
        {
            get => _CurrentIndex;

            set
            {
                if (_CurrentIndex == value)
                    return;

                _CurrentIndex = value;
                OnPropertyChanged();
            }
        }

        int _TotalCount = 1;
        public int TotalCount
        {
            get => _TotalCount;

            set
            {
                if (_TotalCount == value)
                    return;

                _TotalCount = value;
                OnPropertyChanged();
            }
        }

        bool _IsLast;
        public bool IsLast
        {
            get => _IsLast;
            set
            {
                if (_IsLast == value)
                    return;

                _IsLast = value;

                OnPropertyChanged();
            }
        }

        #endregion

        public ImageCarousel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Stops at the last image. With 3 images and Position 1, a press moves Position to 2,
        /// CurrentIndex to 3 and IsLast to true; the next press sees 2 + 1 equal to 3 and does
        /// nothing. A null Images counts as zero.
        /// </summary>
        private void Next_Clicked(object sender, EventArgs e)
        {
            if (carousel.Position + 1 != (Images?.Count ?? 0))
            {
                carousel.Position += 1;
                CurrentIndex = carousel.Position + 1;

                IsLast = (carousel.Position + 1) == Images?.Count;
            }
        }

        /// <summary>
        /// Position 0 is the lower bound, and IsLast is recomputed so that stepping back from the
        /// final image clears it.
        /// </summary>
        private void Previous_Clicked(object sender, EventArgs e)
        {
            if (carousel.Position != 0)
            {
                carousel.Position -= 1;
                CurrentIndex = carousel.Position + 1;

                IsLast = (carousel.Position + 1) == Images?.Count;
            }
        }
    }
}
