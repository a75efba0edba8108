/*
 * Attached properties that show or hide a Xamarin.Forms VisualElement according to the user's
 * permissions. Permission checks a single string. PermissionList checks a list, and OneOf sets the
 * flag passed with that list to the permission service. Every change handler ends in
 * UpdateElementVisibility, which sets IsVisible from one shared PermissionService instance.
 * Permission and PermissionList each replace the last result, so on one element the property set
 * last decides visibility.
 */
using Talteto.Shared.Services;
using Talteto.Shared.Services.Interfaces;
using System.Collections.Generic;
using Xamarin.Forms;

namespace Talteto.Shared.Behaviors
{
    public static class PermissionDependent
    {
        /// <summary>
        /// Created once in the static initializer and shared by every element that uses these
        /// properties.
        /// </summary>
        private static readonly IPermissionService _permissionService = new PermissionService();

        public static readonly BindableProperty PermissionProperty =
            BindableProperty.CreateAttached("Permission", typeof(string), typeof(PermissionDependent), string.Empty, propertyChanged: OnPermissionChanged, propertyChanging: null, defaultValueCreator: null);

        static void UpdateElementVisibility(BindableObject view, object permissions, bool oneOf = false)
        {
            // Bindables that are not VisualElements are ignored, so these properties only affect
            // visual elements.
            var element = view as VisualElement;
            if (element != null)
            {
                // A null value shows the element. A value that is not an IEnumerable<string>
                // reaches HasPermission as null through the as cast.
                var hasPermission = permissions == null || _permissionService.HasPermission(permissions as IEnumerable<string>, oneOf);
                element.IsVisible = hasPermission;
            }
        }
        public static string GetPermission(BindableObject view)
        {
            return (string)view.GetValue(PermissionProperty);
        }

        public static void SetPermission(BindableObject view, object value)
        {
            view.SetValue(PermissionProperty, value);
        }

        static void OnPermissionChanged(BindableObject view, object oldValue, object newValue)
        {
            // Wraps the string in a one-element array and passes oneOf as false, so OneOf never
            // applies here. Setting the property to null shows the element.
            UpdateElementVisibility(view, newValue == null ? null : new[] { (string)newValue });
        }

        public static readonly BindableProperty OneOfProperty =
            BindableProperty.CreateAttached("OneOf", typeof(bool), typeof(PermissionDependent), false, propertyChanged: OnOneOfChanged, propertyChanging: null, defaultValueCreator: null);

        public static bool GetOneOf(BindableObject view)
        {
            return (bool)view.GetValue(OneOfProperty);
        }

        public static void SetOneOf(BindableObject view, bool value)
        {
            view.SetValue(OneOfProperty, value);
        }

        static void OnOneOfChanged(BindableObject view, object oldValue, object newValue)
        {
            // Rechecks the element's current PermissionList with the new flag, so a visibility set
            // only through Permission is overwritten by this list check.
            if (newValue is bool)
            {
                var oneOf = (bool)newValue;
                UpdateElementVisibility(view, GetPermissionList(view), oneOf);
            }
        }

        /// <summary>
        /// The default empty list is one instance created here, and it is returned for every
        /// element that has no list of its own.
        /// </summary>
        public static readonly BindableProperty PermissionListProperty =
            BindableProperty.CreateAttached("PermissionList", typeof(List<string>), typeof(PermissionDependent), new List<string>(),
                                            propertyChanged: OnPermissionListChanged, propertyChanging: null, defaultValueCreator: null);

        public static List<string> GetPermissionList(BindableObject view)
        {
            return (List<string>)view.GetValue(PermissionListProperty);
        }

        public static void SetPermissionList(BindableObject view, object value)
        {
            view.SetValue(PermissionListProperty, value);
        }

        static void OnPermissionListChanged(BindableObject view, object oldValue, object newValue)
        {
            // Reads the element's current OneOf, so setting OneOf before or after the list ends
            // with the same flag applied.
            UpdateElementVisibility(view, newValue, GetOneOf(view));
        }
    }
}
