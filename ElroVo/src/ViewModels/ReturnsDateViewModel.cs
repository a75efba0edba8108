/*
 * Plain pickup date with a selection flag, without change notification.
 */
using System;

namespace ElroVo.ViewModels
{
    public class ReturnsDateViewModel
    {
        public DateTime PickupDate { get; set; }

        public bool IsSelected { get; set; }
    }
}
