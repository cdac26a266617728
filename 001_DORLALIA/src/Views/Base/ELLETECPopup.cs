/*
 * Base for CommunityToolkit popups. It routes the Opened and Closed events to overridable hooks
 * and gives subclasses the shared messenger, the app's requested theme and a property-setter
 * helper.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

using CommunityToolkit.Maui.Views;

using Microsoft.Maui;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Layouts;
using Microsoft.Maui.Platform;

using Mopups.Pages;
using Mopups.Services;

using DORLALIA.Helpers;
using DORLALIA.Helpers.AppMessaging;
using DORLALIA.Helpers.AppMessaging.Messages.Display;
using DORLALIA.Helpers.Constants;
using DORLALIA.Helpers.Enums;
using DORLALIA.Helpers.ErrorLog;
using DORLALIA.Resources.Controls;
using DORLALIA.Resources.Controls.Native;
using DORLALIA.Resources.Localization;
using DORLALIA.Services.API;
using DORLALIA.ViewModels.Base;
using DORLALIA.Views.Common;

using ZXing.Net.Maui;

namespace DORLALIA.Views.Base
{
    public class ELLETECPopup : Popup, INotifyPropertyChanged
    {
        protected IAppMessenger? _messenger => AppMessenger.Shared;
        protected AppTheme _currentTheme => Application.Current.RequestedTheme;

        public ELLETECPopup()
        {
            // The constructor attaches these handlers itself, so subclasses override OnPopupOpened
            // and OnPopupClosed instead of subscribing. Both base hooks do nothing.
            Opened += (s, e) => { OnPopupOpened(); };
            Closed += (s, e) => { OnPopupClosed(); };
        }
        protected virtual void OnPopupOpened()
        { }
        protected virtual void OnPopupClosed()
        { }
        /// <summary>
        /// This always raises PropertyChanged, even when the value is unchanged, and the name
        /// defaults to the calling property.
        /// </summary>
        protected void SetValue<T>(ref T backingField, T value, [CallerMemberName] string propertyName = null)
        {
            backingField = value;
            this.OnPropertyChanged(propertyName);
        }
    }
}
