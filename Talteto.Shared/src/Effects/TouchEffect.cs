/*
 * Defines a routing effect that relays touch input. Platform code resolved through the
 * constructor's id can call OnTouchAction, which raises TouchAction with the element and a
 * TouchActionEventArgs. The event arguments carry the touch id, the action type, the location and
 * whether contact is still held. Capture is a plain settable flag with no logic attached here.
 */
using System;
using Xamarin.Forms;

namespace Talteto.Shared.Effects
{
    public class TouchEffect : RoutingEffect
    {
		public bool Capture {
			set;
			get;
		}

        public TouchEffect() : base("Talteto.Shared.TouchEffect")
        {
			
        }

        public event TouchActionEventHandler TouchAction;

		public void OnTouchAction(Element element, TouchActionEventArgs args)
		{
            // When nothing subscribes to TouchAction, this call does nothing.
            TouchAction?.Invoke(element, args);
        }

        protected override void OnAttached()
        {
            base.OnAttached();
        }
    }

    public class TouchActionEventArgs : EventArgs
    {
        public TouchActionEventArgs(long id, TouchActionType type, Point location, bool isInContact)
        {
            Id = id;
            Type = type;
            Location = location;
            IsInContact = isInContact;
        }

        public long Id { private set; get; }

        public TouchActionType Type { private set; get; }

        public Point Location { private set; get; }

        public bool IsInContact { private set; get; }
    }
}
