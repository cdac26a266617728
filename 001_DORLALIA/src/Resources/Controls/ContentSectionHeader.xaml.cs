/*
 * Renders a section header as a Border that shows a name and an optional add icon, and turns taps
 * on it into two events. SectionName, CanAdd and IsExpanded are two-way bindable properties, so a
 * page can bind them while the inner XAML reads them from the control itself. Subscribing to
 * AddTapped or Tapped stores the delegate under a shared lock and attaches a tap recognizer, to
 * the add-icon grid or to the header itself. Removing the last subscriber detaches that recognizer
 * again. Recognizer taps pass through private handlers that forward them to subscribers, and
 * add-icon taps are forwarded only while CanAdd is true.
 */
namespace DORLALIA.Resources.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContentSectionHeader : Border
    {
        public static readonly BindableProperty SectionNameProperty =
            BindableProperty.Create(nameof(SectionName), typeof(string), typeof(ContentSectionHeader), default(string), BindingMode.TwoWay);

        public static readonly BindableProperty CanAddProperty =
            BindableProperty.Create(nameof(CanAdd), typeof(bool), typeof(ContentSectionHeader), default(bool), BindingMode.TwoWay,
                propertyChanged: OnCanAddPropertyChanged);

        /// <summary>
        /// IsExpanded defaults to true, so a header starts expanded unless a binding or setter says
        /// otherwise.
        /// </summary>
        public static readonly BindableProperty IsExpandedProperty =
            BindableProperty.Create(nameof(IsExpanded), typeof(bool), typeof(ContentSectionHeader), true, BindingMode.TwoWay,
                propertyChanged: OnIsExpandedPropertyChanged);

        /// <summary>
        /// Each recognizer is created once and reused; the constructor hooks its Tapped event, and
        /// the event accessors only attach it to or detach it from the visual tree.
        /// </summary>
        private TapGestureRecognizer _addTapped = new() { NumberOfTapsRequired = 1 };
        private TapGestureRecognizer _tapped = new() { NumberOfTapsRequired = 1 };
        /// <summary>
        /// Shared by the add and remove accessors of both events, so changing a delegate and
        /// attaching or detaching its recognizer happen as one step.
        /// </summary>
        private object _lockThis = new();

        public delegate void TapHandler(object sender, TappedEventArgs args);

        /// <summary>
        /// Combined subscriber delegates; null means the event has no subscriber.
        /// </summary>
        private TapHandler _addTappedHandler = null;
        private TapHandler _tappedHandler = null;

        public string SectionName
        {
            get { return (string)GetValue(SectionNameProperty); }
            set { SetValue(SectionNameProperty, value); }
        }

        public bool CanAdd
        {
            get { return (bool)GetValue(CanAddProperty); }
            set { SetValue(CanAddProperty, value); }
        }

        public bool IsExpanded
        {
            get { return (bool)GetValue(IsExpandedProperty); }
            set { SetValue(IsExpandedProperty, value); }
        }

        public event TapHandler AddTapped
        {
            add
            {
                lock (_lockThis)
                {
                    _addTappedHandler += value;
                    // Attaching again on every subscription leaves the grid with at most one
                    // recognizer, because CreateAddTappedGesture clears it first.
                    CreateAddTappedGesture();
                }
            }
            remove
            {
                lock (_lockThis)
                {
                    // Only the handler passed in is removed; the gesture is detached once no
                    // AddTapped subscriber is left.
                    _addTappedHandler -= value;
                    if (_addTappedHandler == null)
                        ClearAddTappedGesture();
                }
            }
        }

        public event TapHandler Tapped
        {
            add
            {
                lock (_lockThis)
                {
                    _tappedHandler += value;
                    CreateTappedGesture();
                }
            }
            remove
            {
                lock (_lockThis)
                {
                    // Only the handler passed in is removed; the gesture is detached from the
                    // header once no Tapped subscriber is left.
                    _tappedHandler -= value;
                    if (_tappedHandler == null)
                        ClearTappedGesture();
                }
            }
        }

        public ContentSectionHeader()
        {
            InitializeComponent();

            // The inner XAML bindings to SectionName, CanAdd and IsExpanded resolve against this
            // control, while the control's own properties keep the parent page's BindingContext.
            Content.BindingContext = this;

            _addTapped.Tapped += OnAddIconTapped;
            _tapped.Tapped += OnTapped;
        }

        private void OnAddIconTapped(object sender, TappedEventArgs e)
        {
            // A tap on the add icon while CanAdd is false is dropped, even if handlers are
            // subscribed.
            if (CanAdd && _addTappedHandler != null)
            {
                // The sender and arguments from the recognizer are passed on unchanged.
                _addTappedHandler(sender, e);
            }
        }

        private void OnTapped(object sender, TappedEventArgs e)
        {
            if (_tappedHandler != null)
            {
                _tappedHandler(sender, e);
            }
        }

        private static void OnCanAddPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // Writes a bool new value back through the CLR setter; a null or non-bool value is
            // ignored.
            if (newValue != null && newValue != oldValue &&
                newValue is bool canAdd)
            {
                (bindable as ContentSectionHeader).CanAdd = canAdd;
            }
        }

        private static void OnIsExpandedPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (newValue != null && newValue != oldValue &&
                newValue is bool isExpanded)
            {
                (bindable as ContentSectionHeader).IsExpanded = isExpanded;
            }
        }

        private void ClearAddTappedGesture()
        {
            // Clear removes every recognizer on AddIconGrid, not just _addTapped.
            AddIconGrid.GestureRecognizers.Clear();
        }

        private void CreateAddTappedGesture()
        {
            ClearAddTappedGesture();
            AddIconGrid.GestureRecognizers.Add(_addTapped);
        }

        private void ClearTappedGesture()
        {
            // Clear removes every recognizer on the header itself, not just _tapped.
            GestureRecognizers.Clear();
        }

        private void CreateTappedGesture()
        {
            ClearTappedGesture();
            // Clearing first keeps a single _tapped on the header, however many handlers
            // subscribe.
            GestureRecognizers.Add(_tapped);
        }
    }
}
