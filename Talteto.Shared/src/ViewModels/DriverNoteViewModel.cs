/*
 * Observable note with a reference id and a collection of image paths. It exposes the first image
 * as a thumbnail and a flag for having more than one image.
 */
using MvvmHelpers;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Talteto.Shared.ViewModels
{
    public class DriverNoteViewModel : ObservableObject
    {
        private string note;
        private Guid noteRefUuid;
        private ObservableCollection<string> images = new ObservableCollection<string>();

        public string Note
        {
            get => note;
            set
            {
                if (note == value)
                    return;
                note = value;
                OnPropertyChanged();
            }
        }

        public Guid NoteRefUuid
        {
            get => noteRefUuid;
            set
            {
                if (noteRefUuid == value)
                    return;
                noteRefUuid = value;
                OnPropertyChanged();
            }
        }

        public ObservableCollection<string> Images
        {
            get => images;
            set
            {
                // Only replacing the whole collection re-announces ThumbnailImage and
                // HasMultipleImages. Adding or removing images raises CollectionChanged on Images
                // but not these notifications.
                if (Equals(images, value))
                    return;
                images = value;
                OnPropertyChanged(nameof(ThumbnailImage));
                OnPropertyChanged(nameof(HasMultipleImages));
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Null when the collection is null or empty.
        /// </summary>
        public string ThumbnailImage => Images?.FirstOrDefault();

        /// <summary>
        /// Example: two images give true, one or none give false.
        /// </summary>
        public bool HasMultipleImages => Images != null && Images.Count > 1;
    }
}
