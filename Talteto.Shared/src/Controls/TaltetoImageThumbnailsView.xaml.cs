/*
 * A ContentView for image thumbnails. It exposes three string image sources and a
 * TaltetoImageThumbnailsModel as bindable properties for the markup loaded in InitializeComponent.
 * No code here links the four properties; each one is stored and announced independently.
 */
using System;
using Talteto.Models;
using Xamarin.Forms;

namespace Talteto.Shared.Controls
{
    public partial class TaltetoImageThumbnailsView : ContentView
    {
        /// <summary>
        /// No binding mode or default is given, so it binds one-way and starts as null.
        /// </summary>
        public static readonly BindableProperty ImageSourceOneProperty = BindableProperty.Create(nameof(ImageSourceOne), typeof(string), typeof(TaltetoImageThumbnailsView));
        public string ImageSourceOne
        {
            get
            {
                return (string)GetValue(ImageSourceOneProperty);
            }
            set
            {
                // An ordinal comparison means sources that differ only in letter case count as
                // different and are stored.
                if (string.Equals(ImageSourceOne, value, StringComparison.Ordinal))
                    return;

                SetValue(ImageSourceOneProperty, value);
                OnPropertyChanged(nameof(ImageSourceOne));
            }
        }

        public static readonly BindableProperty ImageSourceTwoProperty = BindableProperty.Create(nameof(ImageSourceTwo), typeof(string), typeof(TaltetoImageThumbnailsView));
        public string ImageSourceTwo
        {
            get
            {
                return (string)GetValue(ImageSourceTwoProperty);
            }
            set
            {
                if (string.Equals(ImageSourceTwo, value, StringComparison.Ordinal))
                    return;

                SetValue(ImageSourceTwoProperty, value);
                OnPropertyChanged(nameof(ImageSourceTwo));
            }
        }

        public static readonly BindableProperty ImageSourceThreeProperty = BindableProperty.Create(nameof(ImageSourceThree), typeof(string), typeof(TaltetoImageThumbnailsView));
        public string ImageSourceThree
        {
            get
            {
                return (string)GetValue(ImageSourceThreeProperty);
            }
            set
            {
                if (string.Equals(ImageSourceThree, value, StringComparison.Ordinal))
                    return;

                SetValue(ImageSourceThreeProperty, value);
                OnPropertyChanged(nameof(ImageSourceThree));
            }
        }

        /// <summary>
        /// Holds the model form of the images alongside the three separate string sources; nothing
        /// here keeps the two in step.
        /// </summary>
        public static readonly BindableProperty ImagesProperty = BindableProperty.Create(nameof(Images), typeof(TaltetoImageThumbnailsModel), typeof(TaltetoImageThumbnailsView));
        public TaltetoImageThumbnailsModel Images
        {
            get
            {
                return (TaltetoImageThumbnailsModel)GetValue(ImagesProperty);
            }
            set
            {
                // Equals uses the model's own equality, which is reference identity unless
                // TaltetoImageThumbnailsModel overrides it.
                if (Equals(Images, value))
                    return;

                SetValue(ImagesProperty, value);
                OnPropertyChanged(nameof(Images));
            }
        }

        public TaltetoImageThumbnailsView()
        {
            InitializeComponent();
        }
    }
}
