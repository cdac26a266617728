/*
 * A list row that shows an upload icon, enabled only while the user is logged in and the device
 * has internet access. Connectivity is read when the row is built and read again on each
 * connectivity change. Setting IsConnected raises change notifications for both IsConnected and
 * UploadImageSource, so bindings pick up the new icon. The bindable ParentObject stores whatever
 * parent is bound, and keeps it in a static field when it is an UploadPage.
 */
using System.Runtime.CompilerServices;
using Microsoft.Maui.Networking;
using DORLALIA.Helpers.Constants;

namespace DORLALIA.Views.Upload {
    public partial class UploadSummaryListItemTemplate : StackLayout {
        /// <summary>
        /// Static, so every row sees the UploadPage most recently assigned by any row.
        /// </summary>
        private static UploadPage _parentPage;

        public static readonly BindableProperty ParentObjectProperty = BindableProperty.Create(
            "ParentObject",
            typeof(object),
            typeof(UploadSummaryListItemTemplate),
            null,
            BindingMode.OneWay,
            null,
            OnParentObjectPropertyChanged);

        private bool _isConnected = false;

        public UploadSummaryListItemTemplate() {
            InitializeComponent();

            // Read here so the icon is right before the row loads and the change handler is
            // attached.
            NetworkAccess networkAccess = Connectivity.NetworkAccess;
            IsConnected = networkAccess == NetworkAccess.Internet;

            // The handler is attached while the row is loaded, so each row follows network
            // changes while it is shown and a discarded row is not kept alive by the static event.
            Loaded += (s, e) => Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;
            Unloaded += (s, e) => Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
        }

        public ImageSource UploadImageSource {
            // Computed on each read. Login state is not watched, so bindings only re-read it when
            // IsConnected is set. For example, ConstrainedInternet gives UploadDisabled.
            get => Helpers.AppSettings.Settings.IsLoggedIn && IsConnected
                ? AppImages.Upload
                : AppImages.UploadDisabled;
        }

        public bool IsConnected {
            get => _isConnected;
            // Notifies even when the value is unchanged.
            set {
                _isConnected = value;
                OnPropertyChanged(nameof(IsConnected));
                OnPropertyChanged(nameof(UploadImageSource));
            }
        }

        public object ParentObject {
            get => GetValue(ParentObjectProperty);
            set => SetValue(ParentObjectProperty, value);
        }

        protected virtual void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e) {
            NetworkAccess networkAccess = Connectivity.NetworkAccess;
            IsConnected = networkAccess == NetworkAccess.Internet;
        }

        private static void OnParentObjectPropertyChanged(BindableObject bindable, object oldValue, object newValue) {
            // Null is ignored, so clearing the binding keeps the previous parent page.
            if (newValue != oldValue && newValue != null) {
                (bindable as UploadSummaryListItemTemplate).ParentObject = newValue;

                // Other object types stay in ParentObject but leave _parentPage as it was.
                if (newValue as UploadPage != null)
                    _parentPage = (UploadPage)newValue;
            }
        }

        private void DeleteItems_Tapped(object sender, EventArgs e) {
        }

        private void UploadItems_Tapped(object sender, EventArgs e) {
        }
    }
}
