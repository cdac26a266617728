/*
 * Defines a view model for person details whose constructor resolves the person service from the
 * app container and stores it, without exposing any bindable properties.
 */
using DORLALIA.DeviceSQL.Entities;
using DORLALIA.Helpers.Constants;
using DORLALIA.Helpers.ErrorLog;
using DORLALIA.Models.Person;
using DORLALIA.Services.Person;
using DORLALIA.Services.ReportIn;
using DORLALIA.Resources.Localization;
using DORLALIA.ViewModels.Base;

namespace DORLALIA.ViewModels.Entry
{
    public class PersonDetailsViewModel:BaseViewModel
    {
        IPersonService _personService;

        public PersonDetailsViewModel(string scannedClientCode, Guid scannedLocationID)
        {
            _personService = App.Resolve<IPersonService>();
        }
    }

}
