/*
 * Event arguments carrying one settable string key, which is null until assigned.
 */
using System;

namespace Talteto.Shared.Arguments
{
    public class UomEventArgs : EventArgs
    {
        public string Key { get; set; }
        public UomEventArgs() { }
    }
}
