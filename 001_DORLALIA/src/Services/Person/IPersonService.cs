/*
 * Declares person queries: details and username by Guid, an existence check by search term, and a
 * personnel search by free text.
 */
using DORLALIA.Models.Person;

namespace DORLALIA.Services.Person
{
    public interface IPersonService
    {
        Task<PersonModel> GetPersonDetailsAsync(Guid personId);

        Task<string> GetUsernameFromPersonIDAsync(Guid personID);

        Task<bool> DoesPersonExist(string searchTerm);

        Task<IEnumerable<PersonSearchModel>> SearchPersonnel(string searchValue);
    }
}
