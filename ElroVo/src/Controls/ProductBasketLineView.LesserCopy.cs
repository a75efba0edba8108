/*
 * Declares the bindable surface of a basket line control: a quantity, two display flags, an order
 * flag, a step size and a set of commands that a parent binds in. Each CLR property wraps its
 * BindableProperty, so values set in code, in XAML or through bindings share one store and raise
 * the same change notifications. Quantity alone defaults to two-way binding, so a change made
 * inside the control flows back to its source, while the rest default to one-way and only receive
 * values.
 */
using Talteto.Shared.Controls;
using ElroVo.ViewModels;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace ElroVo.Controls
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ProductBasketLineView : ContentView
	{
		/// <summary>
		/// Two-way by default, so a quantity changed by the view writes back to the bound source
		/// without each binding having to ask for it; it reads 0 while nothing is bound.
		/// </summary>
		public static readonly BindableProperty QuantityProperty =
			BindableProperty.Create(nameof(Quantity), typeof(int),
				typeof(ProductBasketLineView),
				defaultBindingMode: BindingMode.TwoWay,
				defaultValue: 0);

		/// <summary>
		/// Every command property starts as null, so a line with no binding for a command has
		/// nothing to run for it.
		/// </summary>
		public static readonly BindableProperty ItemSelectedCommandProperty =
			BindableProperty.Create(nameof(ItemSelectedCommand), typeof(ICommand),
				typeof(ProductBasketLineView), null);

		public static readonly BindableProperty AddToBasketCommandProperty =
			BindableProperty.Create(nameof(AddToBasketCommand), typeof(ICommand),
				typeof(ProductBasketLineView), null);

		public static readonly BindableProperty RemoveFromBasketCommandProperty =
			BindableProperty.Create(nameof(RemoveFromBasketCommand), typeof(ICommand),
				typeof(ProductBasketLineView), null);

		public static readonly BindableProperty RemoveQuantityCommandProperty =
			BindableProperty.Create(nameof(RemoveQuantityCommand), typeof(ICommand),
				typeof(ProductBasketLineView), null);
		public static readonly BindableProperty AddQuantityCommandProperty =
			BindableProperty.Create(nameof(AddQuantityCommand), typeof(ICommand),
				typeof(ProductBasketLineView), null);

		public static readonly BindableProperty ToggleOverlayCommandProperty =
			BindableProperty.Create(nameof(ToggleOverlayCommand), typeof(ICommand),
				typeof(ProductBasketLineView), null);

		/// <summary>
		/// Both flags start false, so an unbound line has overlay and amount switched off.
		/// </summary>
		public static readonly BindableProperty ShowOverlayProperty =
			BindableProperty.Create(nameof(ShowOverlay), typeof(bool),
				typeof(ProductBasketLineView), false);

		public static readonly BindableProperty ShowAmountProperty =
			BindableProperty.Create(nameof(ShowAmount), typeof(bool),
				typeof(ProductBasketLineView), false);

		/// <summary>
		/// Nullable, so the default of null stays distinct from an explicit true or false.
		/// </summary>
		public static readonly BindableProperty CanBeOrderedProperty =
			BindableProperty.Create(nameof(CanBeOrdered), typeof(bool?),
				typeof(ProductBasketLineView), null);

		public static readonly BindableProperty ManualChangeCommandProperty =
			BindableProperty.Create(nameof(ManualChangeCommand), typeof(ICommand),
				typeof(ProductBasketLineView), defaultValue: null);


		/// <summary>
		/// Falls back to 10 only until a binding supplies a value.
		/// </summary>
		public static readonly BindableProperty StepSizeProperty =
			BindableProperty.Create(nameof(StepSize), typeof(int),
				typeof(ProductBasketLineView), 10);

		public static readonly BindableProperty ManualChangeFocusedCommandProperty =
			BindableProperty.Create(nameof(ManualChangeFocusedCommand), typeof(ICommand),
				typeof(ProductBasketLineView), null);

		/// <summary>
		/// Wrappers hold no backing fields and go through GetValue and SetValue, so bindings and
		/// code always see the same value; SetValue checks the value against the type given to
		/// BindableProperty.Create, which keeps the cast here valid.
		/// </summary>
		public int Quantity
		{
			get => (int)GetValue(QuantityProperty);
			set => SetValue(QuantityProperty, value);
		}

		public ICommand ItemSelectedCommand
		{
			get => (ICommand)GetValue(ItemSelectedCommandProperty);
			set => SetValue(ItemSelectedCommandProperty, value);
		}

		public ICommand AddToBasketCommand
		{
			get => (ICommand)GetValue(AddToBasketCommandProperty);
			set => SetValue(AddToBasketCommandProperty, value);
		}

		public ICommand RemoveFromBasketCommand
		{
			get => (ICommand)GetValue(RemoveFromBasketCommandProperty);
			set => SetValue(RemoveFromBasketCommandProperty, value);
		}

		public ICommand RemoveQuantityCommand
		{
			get => (ICommand)GetValue(RemoveQuantityCommandProperty);
			set => SetValue(RemoveQuantityCommandProperty, value);
		}

		public ICommand AddQuantityCommand
		{
			get => (ICommand)GetValue(AddQuantityCommandProperty);
			set => SetValue(AddQuantityCommandProperty, value);
		}

		public ICommand ToggleOverlayCommand
		{
			get => (ICommand)GetValue(ToggleOverlayCommandProperty);
			set => SetValue(ToggleOverlayCommandProperty, value);
		}

		public bool ShowOverlay
		{
			get => (bool)GetValue(ShowOverlayProperty);
			set => SetValue(ShowOverlayProperty, value);
		}

		public bool ShowAmount
		{
			get => (bool)GetValue(ShowAmountProperty);
			set => SetValue(ShowAmountProperty, value);
		}

		/// <summary>
		/// Casting to bool? lets the default null be read back, where a cast to bool would throw.
		/// </summary>
		public bool? CanBeOrdered
		{
			get => (bool?)GetValue(CanBeOrderedProperty);
			set => SetValue(CanBeOrderedProperty, value);
		}

		public ICommand ManualChangeCommand
		{
			get => (ICommand)GetValue(ManualChangeCommandProperty);
			set => SetValue(ManualChangeCommandProperty, value);
		}

		public int StepSize
		{
			get => (int)GetValue(StepSizeProperty);
			set => SetValue(StepSizeProperty, value);
		}

		public ICommand ManualChangeFocusedCommand
		{
			get => (ICommand)GetValue(ManualChangeFocusedCommandProperty);
			set => SetValue(ManualChangeFocusedCommandProperty, value);
		}
	}
}
