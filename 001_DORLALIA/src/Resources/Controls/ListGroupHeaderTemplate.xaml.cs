/*
 * Grid group header with an add icon whose visibility combines two bindable flags, plus a
 * TextAlign property and an AddIconTapped event. Each flag's setter raises a change notice for
 * AddIconIsVisible. The property-changed callbacks send bound values back through those setters,
 * so the notice also fires when a binding sets the value. OnAddIconTapped passes a tap on to the
 * handlers stored by the locked event accessors.
 */
using DORLALIA.Helpers.Constants;
using DORLALIA.Helpers.Converters;

namespace DORLALIA.Resources.Controls;
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ListGroupHeaderTemplate : Grid
{
	#region -- Public events --
	/// <summary>
	/// Add and remove lock _lockThis so handlers joining or leaving on different threads don't
	/// overwrite each other's change to the delegate.
	/// </summary>
	public event AddIconTappedHandler AddIconTapped
	{
		add
		{
			lock (_lockThis)
			{
				_addIconTapped += value;
			}
		}

		remove
		{
			lock (_lockThis)
			{
				_addIconTapped -= value;
			}
		}
	}
	#endregion

	#region -- Public delegates --
	public delegate void AddIconTappedHandler(object sender, EventArgs args);
	#endregion

	#region -- Public properties --
	/// <summary>
	/// With the defaults (ShowAddIcon true, CanAdd false) this is false, so the icon shows only
	/// once CanAdd is set to true.
	/// </summary>
	public bool AddIconIsVisible => CanAdd && ShowAddIcon;

	public bool ShowAddIcon
	{
		get => (bool)GetValue(ShowAddIconProperty);
		set
		{
			SetValue(ShowAddIconProperty, value);
			OnPropertyChanged(nameof(AddIconIsVisible));
		}
	}
	public bool CanAdd
	{
		get => (bool)GetValue(CanAddProperty);
		set
		{
			SetValue(CanAddProperty, value);
			OnPropertyChanged(nameof(AddIconIsVisible));
		}
	}
	public TextAlignment TextAlign
	{
		get => (TextAlignment)GetValue(TextAlignProperty);
		set => SetValue(TextAlignProperty, value);
	}
	#endregion

	#region -- Public properties --
	public static readonly BindableProperty ShowAddIconProperty = BindableProperty.Create(
		propertyName: "ShowAddIcon",
		returnType: typeof(bool),
		declaringType: typeof(ListGroupHeaderTemplate),
		defaultValue: true,
		defaultBindingMode: BindingMode.OneWay,
		propertyChanged: ShowAddIconPropertyChanged);

	/// <summary>
	/// Bindings call SetValue directly, so this repeats the value through the CLR setter to raise
	/// the AddIconIsVisible notice; the repeated SetValue stores an equal value.
	/// </summary>
	private static void ShowAddIconPropertyChanged(BindableObject bindable, object oldValue, object newValue)
	{
		if (bindable is ListGroupHeaderTemplate view && newValue is bool newValueAsBool)
		{
			view.ShowAddIcon = newValueAsBool;
		}
	}

	public static readonly BindableProperty CanAddProperty = BindableProperty.Create(
		propertyName: "CanAdd",
		returnType: typeof(bool),
		declaringType: typeof(ListGroupHeaderTemplate),
		defaultValue: false,
		defaultBindingMode: BindingMode.OneWay,
		propertyChanged: OnCanAddPropertyChanged);

	private static void OnCanAddPropertyChanged(BindableObject bindable, object oldValue, object newValue)
	{
		if (bindable is ListGroupHeaderTemplate view && newValue is bool newValueAsBool)
		{
			view.CanAdd = newValueAsBool;
		}
	}

	public static readonly BindableProperty TextAlignProperty = BindableProperty.Create(
		propertyName: nameof(TextAlign),
		returnType: typeof(TextAlignment),
		declaringType: typeof(ListGroupHeaderTemplate),
		defaultValue: TextAlignment.Center,
		defaultBindingMode: BindingMode.OneWay,
		propertyChanged: OnTextAlignPropertyChanged);

	private static void OnTextAlignPropertyChanged(BindableObject bindable, object oldValue, object newValue)
	{
		if (bindable is ListGroupHeaderTemplate view && newValue is TextAlignment newValueAsBool)
		{
			view.TextAlign = newValueAsBool;
		}
	}
	#endregion

	#region -- Private fields --
	/// <summary>
	/// Lock object shared by the AddIconTapped accessors.
	/// </summary>
	private object _lockThis = new();
	#endregion

	#region -- Private events --
	private AddIconTappedHandler _addIconTapped;
	#endregion

	#region -- Constructor --
	public ListGroupHeaderTemplate()
	{
		InitializeComponent();

		var context = BindingContext;
	}
	#endregion

	#region -- Private methods --
	private void OnAddIconTapped(object sender, EventArgs e)
	{
		// With no subscribers the tap is ignored.
		if (_addIconTapped != null)
		{
			_addIconTapped(sender, e);
		}
	}
	#endregion
}
