/*
 * A reusable XAML view for a menu entry that exposes an icon, its size, a label and a tap command
 * as bindable properties, so page markup or a view model can set them. Each property wrapper
 * stores its value through the bindable-property system and skips the write when the new value
 * equals the current one.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Talteto.Shared.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MenuIcon : ContentView
    {
		/// <summary>
		/// All four properties default to null, and the tap command is typed as Command, not
		/// ICommand, so a binding must supply a Command instance.
		/// </summary>
		public static BindableProperty IconProperty = 
			BindableProperty.Create(propertyName: "Icon",
				returnType: typeof(string),
				declaringType: typeof(MenuIcon),
				defaultValue: default(string));

		public static BindableProperty IconSizeProperty =
			BindableProperty.Create(propertyName: "IconSize",
				returnType: typeof(string),
				declaringType: typeof(MenuIcon),
				defaultValue: default(string));

		public static BindableProperty LabelProperty =
			BindableProperty.Create(propertyName: "Label",
				returnType: typeof(string),
				declaringType: typeof(MenuIcon),
				defaultValue: default(string));

		public static BindableProperty TapCommandProperty =
			BindableProperty.Create(propertyName: "TapCommand",
				returnType: typeof(Command),
				declaringType: typeof(MenuIcon),
				defaultValue: default(Command));

		public string Icon
		{
			set
			{
				// The comparison is ordinal, so values that differ only in case still count as a
				// change.
				if (string.Equals(Icon, value, StringComparison.Ordinal))
					return;

				SetValue(IconProperty, value);
				OnPropertyChanged("Icon");
			}
			get
			{
				return (string)GetValue(IconProperty);
			}
		}

		public string IconSize
		{
			set
			{
				if (string.Equals(IconSize, value, StringComparison.Ordinal))
					return;

				SetValue(IconSizeProperty, value);
				OnPropertyChanged("IconSize");
			}
			get
			{
				return (string)GetValue(IconSizeProperty);
			}
		}

		public string Label
		{
			set
			{
				if (string.Equals(Label, value, StringComparison.Ordinal))
					return;

				SetValue(LabelProperty, value);
				OnPropertyChanged("Label");
			}
			get
			{
				return (string)GetValue(LabelProperty);
			}
		}

		public Command TapCommand
        {
			set
			{
				// This static Equals treats two null commands as equal and otherwise uses the
				// command's own Equals.
				if (Equals(TapCommand, value))
					return;

				SetValue(TapCommandProperty, value);
				OnPropertyChanged("TapCommand");
			}
			get
			{
				return (Command)GetValue(TapCommandProperty);
			}
        }

		public MenuIcon()
        {
            // Builds the visual tree from the paired XAML, which the attribute above compiles at
            // build time.
            InitializeComponent();
        }
    }
}
