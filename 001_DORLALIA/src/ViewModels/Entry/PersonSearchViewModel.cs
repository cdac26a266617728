using static DORLALIA.DeviceDB.LocalTables;
using DORLALIA.DeviceSQL.Entities;
using DORLALIA.Helpers.ErrorLog;
using DORLALIA.Helpers.Enums;
using DORLALIA.Models.Person;
using DORLALIA.Resources.Localization;
using DORLALIA.Services.Person;
using DORLALIA.ViewModels.Base;
using System.Collections.ObjectModel;

namespace DORLALIA.ViewModels.Entry
{
    /// <summary>
    /// ViewModel for the personnel search page.
    /// Handles server-side search, list display, and local check-in save.
    /// </summary>
    public class PersonSearchViewModel : BaseViewModel
    {
        #region Backing Fields

        private string _usersSearchBarText = null;
        private ObservableCollection<PersonSearchModel> _people = new ObservableCollection<PersonSearchModel>();
        private IPersonService _personService;
        private bool _isBusy = false;
        private string _noResultsText = "";
        private bool _isListRefreshing = false;

        #endregion

        #region Public Properties

        /// <summary>
        /// The text the user has typed into the search box.
        /// </summary>
        public string UsersSearchBarText
        {
            get => _usersSearchBarText;
            set => SetValue(ref _usersSearchBarText, value);
        }

        /// <summary>
        /// The list of people returned from the last server search.
        /// </summary>
        public ObservableCollection<PersonSearchModel> People
        {
            get => _people;
            set
            {
                SetValue(ref _people, value);
                OnPropertyChanged(nameof(HasPeople));
                OnPropertyChanged(nameof(NoPeople));
            }
        }

        /// <summary>Whether the list has any results to display.</summary>
        public bool HasPeople => People != null && People.Any();

        /// <summary>
        /// Whether the empty-results label should be shown.
        /// </summary>
        public bool NoPeople => !HasPeople;

        /// <summary>
        /// True while a search is in progress (drives the activity indicator).
        /// </summary>
        public bool IsBusy
        {
            get => _isBusy;
            set { SetValue(ref _isBusy, value); }
        }

        /// <summary>The message displayed when no results are found.</summary>
        public string NoResultsText
        {
            get => _noResultsText;
            set => SetValue(ref _noResultsText, value);
        }

        #endregion

        #region Constructor

        private string _scannedClientCode;
        private Guid _scannedLocationID;

        /// <summary>
        /// The client code and location come from the scan that opened this page and are stamped on
        /// every check-in made from it.
        /// </summary>
        public PersonSearchViewModel(string scannedClientCode, Guid scannedLocationID)
        {
            _personService = App.Resolve<IPersonService>();
            _scannedClientCode = scannedClientCode;
            _scannedLocationID = scannedLocationID;
        }

        public bool IsListRefreshing
        {
            get => _isListRefreshing;
            set => SetValue(ref _isListRefreshing, value);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Performs the server search using the current search text.
        /// </summary>
        public async Task SearchPeople()
        {
            // The bound collection is emptied before validation, so a rejected query also leaves
            // no stale results on screen.
            People.Clear();
            OnPropertyChanged(nameof(HasPeople));
            OnPropertyChanged(nameof(NoPeople));

            // Queries that are null, blank or under three characters once trimmed never reach the server and
            // show the minimum-length message instead.
            if (string.IsNullOrWhiteSpace(UsersSearchBarText) || UsersSearchBarText.Trim().Length < 3)
            {
                NoResultsText = AppStrings.Error_MinChars;
                return;
            }

            // The busy flag is raised only after validation, so rejected queries never show the
            // activity indicator.
            IsBusy = true;

            try
            {
                var results = await _personService.SearchPersonnel(UsersSearchBarText.Trim());
                if (results != null && results.Any())
                {
                    // The collection is replaced through the People setter rather than filled in
                    // place, because that setter is what raises HasPeople and NoPeople.
                    People = new ObservableCollection<PersonSearchModel>(results);
                    NoResultsText = AppStrings.Message_TapToCheckIn;
                }
                else
                {
                    // A null or empty result leaves People empty and blanks the message.
                    NoResultsText = "";
                }
            }
            catch (Exception ex)
            {
                ErrLog.Log(nameof(PersonSearchViewModel), nameof(SearchPeople), ex);
                // On failure People stays empty and the error text takes the place of the results.
                NoResultsText = AppStrings.Error_SearchFailed;
            }
            finally
            {
                // This runs on every path, including exceptions, so the indicator never stays on.
                IsBusy = false;
            }
        }

        /// <summary>
        /// Saves a person as a check-in record in the local SQL database.
        /// </summary>
        /// <param name="person">The person to check in.</param>
        /// <returns>True if saved successfully; otherwise, false.</returns>
        public bool CheckIn(PersonSearchModel person)
        {
            SaveStatus saveStatus = SaveStatus.Invalid;
            bool saveSuccess = false;
            string exceptionMessage = AppStrings.OK;

            try
            {
                ReportInItem reportInItem = new ReportInItem();
                reportInItem.ClientCode = _scannedClientCode;
                reportInItem.LocationID = _scannedLocationID;
                // BadgeID carries the person's PersonID as text.
                reportInItem.BadgeID = person.PersonID.ToString();
                reportInItem.ScanTime = DateTime.UtcNow;
                reportInItem.FName = person.FirstName;
                reportInItem.LName = person.LastName;
                // Fields the search result does not carry are stored as empty strings, not null.
                reportInItem.Organization = "";
                reportInItem.MobilePhone = "";
                reportInItem.Supervisor = "";
                reportInItem.Email = "";

                try
                {
                    int saved = ReportInItems.Save(reportInItem);
                    saveSuccess = saved > 0;
                    if (saveSuccess)
                    {
                        saveStatus = SaveStatus.SavedToCache;
                        // The search box is cleared only on a successful save, so a failed
                        // check-in keeps the query for a retry.
                        UsersSearchBarText = "";
                    }
                }
                catch (Exception ex)
                {
                    ErrLog.Log(nameof(PersonSearchViewModel), nameof(CheckIn), ex);
                    saveStatus = SaveStatus.LocalSaveException;
                    saveSuccess = false;
                    exceptionMessage = ex.Message;
                }

                // This sits outside the inner try, so an upload is requested even after a local
                // save exception; an exception here lands in the outer catch and makes the method
                // return false even if the row was saved.
                App.UploadManager.StartUpload();
            }
            catch (Exception ex)
            {
                ErrLog.Log(nameof(PersonSearchViewModel), nameof(CheckIn), ex);
                saveStatus = SaveStatus.GeneralException;
                saveSuccess = false;
                exceptionMessage = ex.Message;
            }

            return saveSuccess;
        }

        #endregion
    }
}
