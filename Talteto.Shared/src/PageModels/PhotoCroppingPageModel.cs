/*
 * Page model for a photo cropping page. Init decodes a bitmap from a string passed as init data.
 * While the page is visible it listens for a crop-success message carrying the cropped bitmap,
 * then pops back with that bitmap as the return data. Back pops with null instead, so the previous
 * page model receives null when nothing was cropped.
 */
using FreshMvvm;
using FormsToolkit;
using SkiaSharp;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace Talteto.Shared.PageModels
{
    public class PhotoCroppingPageModel : BasePageModel
    {
        #region Variables 
        private SKBitmap bitmap;
        private ICommand backCommand;
        #endregion

        #region Properties 
        public SKBitmap Bitmap
        {
            get { return bitmap; }
            set
            {
                if (object.Equals(bitmap, value))
                {
                    return;
                }

                bitmap = value;

                RaisePropertyChanged("Bitmap");
            }
        }
        #endregion

        #region Commands 
        /// <summary>
        /// Declares its own BackCommand and backing field, hiding the base class member of the same
        /// name.
        /// </summary>
        public ICommand BackCommand
        {
            get { return backCommand; }

            set
            {
                if (object.Equals(backCommand, value))
                {
                    return;
                }

                backCommand = value;

                RaisePropertyChanged("BackCommand");
            }
        }
        #endregion

        #region Constructor

        public PhotoCroppingPageModel()
        {
            BackCommand = new Command(async()=> await Back());
        }
        #endregion

        #region Lifecycle
        protected override void ViewIsDisappearing(object sender, EventArgs e)
        {
            base.ViewIsDisappearing(sender, e);
            // Unsubscribing here pairs with the subscribe in ViewIsAppearing, so repeated
            // appearances do not stack handlers.
            MessagingService.Current.Unsubscribe<SKBitmap>("PictureCropSuccess");
        }
        protected override void ViewIsAppearing(object sender, EventArgs e)
        {
            base.ViewIsAppearing(sender, e);

            MessagingService.Current.Subscribe<SKBitmap>("PictureCropSuccess", async (service, croppedBitmap) =>
            {
                // Pops without a modal and with animation, passing the cropped bitmap back as
                // return data.
                await CoreMethods.PopPageModel(croppedBitmap, false, true);
            });
        }
        public override void Init(object initData)
        {
            base.Init(initData);

            if(initData is string)
            {
                // SKBitmap.Decode treats the string as a file path and returns null if the file
                // cannot be decoded; init data that is not a string leaves Bitmap null.
                Bitmap = SKBitmap.Decode((string)initData);
            }
        }
        #endregion

        #region Logic methods

        public async Task Back()
        {
            await CoreMethods.PopPageModel(null, false, true);
        }

        #endregion

    }
}
