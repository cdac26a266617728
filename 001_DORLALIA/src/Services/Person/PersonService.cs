using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DORLALIA.Helpers.Constants;
using DORLALIA.Helpers.Extensions;

using DORLALIA.Models.Person;

namespace DORLALIA.Services.Person
{
    /// <summary>
    /// Person lookups. Each method returns a default value instead of throwing when it is offline
    /// or the request fails.
    /// </summary>
    public class PersonService : BaseService, IPersonService
    {
        #region Person Details

        /// <summary>
        /// Retrieves the person details
        /// </summary>
        /// <param name="personId">Person Id</param>
        public async Task<DORLALIA.Models.Person.PersonModel> GetPersonDetailsAsync(Guid personId)
        {
            // While offline, or after an exception, this method returns an empty model rather than
            // null. Callers then read default fields, such as an empty PersonID.
            var model = new DORLALIA.Models.Person.PersonModel();
            try
            {
                if (_isConnected)
                {
                    var url = ServiceEndpointUrls.GetPersonFull.SetParam("serverID", personId).GetURL();
                    model = await _httpRequester.GetAsync<PersonModel>(url);
                }
            }
            catch (System.Exception ex)
            {
                DORLALIA.Helpers.ErrorLog.ErrLog.Log("PersonService", "GetPersonDetailsAsync", ex);
            }
            return model;
        }
        #endregion

        /// <summary>
        /// Retrieves the username that corresponds to the person ID
        /// </summary>
        /// <param name="personID">Persons Id</param>
        /// <returns>Returns the corresponding username</returns>
        public async Task<string> GetUsernameFromPersonIDAsync(Guid personID)
        {
            // The empty string is what callers get both offline and on error.
            string result = "";

            try
            {
                if (_isConnected)
                {
                    var url = ServiceEndpointUrls.GetUsernameFromPersonID.SetParam("personID", personID).GetURL();
                    result = await _httpRequester.GetAsync<string>(url);
                }
            }
            catch (System.Exception ex)
            {
                DORLALIA.Helpers.ErrorLog.ErrLog.Log("PersonService", "GetUsernameFromPersonIDAsync", ex);
            }

            return result;
        }

        /// <summary>
        /// Checks to see if a person exists
        /// </summary>
        /// <param name="searchTerm">Search term</param>
        /// <returns>True or False</returns>
        public async Task<bool> DoesPersonExist(string searchTerm)
        {
            var success = true;
            // This uses a fresh requester with no token, so the search works before sign-in.
            var requester = new HttpRequester(App.ClientCode, string.Empty);
            var url = ServiceEndpointUrls.PersonnelSearch.SetParam("searchString", searchTerm).GetURL();
            try
            {
                var result = await requester.GetAsync<List<PersonSearchModel>>(url);
                // Any person in the list counts as a match, so a network error and "not found"
                // both come back as false.
                success = result != null && result.Any();
            }
            catch (Exception ex)
            {
                DORLALIA.Helpers.ErrorLog.ErrLog.Log("PersonService", "DoesPersonExist", ex);
                success = false;
            }
            return success;
        }

        /// <summary>
        /// Searches for person based on search criteria
        /// </summary>
        /// <param name="searchValue">Search vaue one or more characters so long as they are in first or last name</param>
        /// <returns>List of results</returns>
        public async Task<IEnumerable<PersonSearchModel>> SearchPersonnel(string searchValue)
        {
            var retList = new List<PersonSearchModel>();
            // Terms shorter than three characters return an empty list without calling the server.
            // For example, "Al" yields no results while "Ali" is searched.
            if (String.IsNullOrWhiteSpace(searchValue) || searchValue.Length < 3)
            {
                return retList;
            }
            try
            {
                var requester = new HttpRequester(App.ClientCode, string.Empty);
                var url = ServiceEndpointUrls.PersonnelSearch.SetParam("searchString", searchValue).GetURL();
                // If the response is null, retList becomes null, so callers may need to handle
                // both null and an empty list.
                retList = await requester.GetAsync<List<PersonSearchModel>>(url);              
            }
            catch (System.Exception ex)
            {
                Helpers.ErrorLog.ErrLog.Log(ex);
            }
            return retList;
        }

    }
}
