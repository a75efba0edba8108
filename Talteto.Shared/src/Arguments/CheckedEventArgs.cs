/*
 * Event arguments carrying one settable checked flag, which is false until assigned.
 */
using System;

namespace Talteto.Shared.Arguments
{
    public class CheckedEventArgs : EventArgs
    {
        public bool IsChecked { get; set; }
        public CheckedEventArgs() { }
    }
}
