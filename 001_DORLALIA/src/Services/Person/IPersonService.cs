using DORLALIA.Models.Person;

namespace DORLALIA.Services.Person
{
    /// <summary>
    /// Looks up people by ID and searches personnel by free text.
    /// </summary>
    public interface IPersonService
    {
        Task<PersonModel> GetPersonDetailsAsync(Guid personId);

        Task<string> GetUsernameFromPersonIDAsync(Guid personID);

        /// <summary>
        /// The parameter is named locationID, though this checks for a person.
        /// </summary>
        Task<bool> DoesPersonExist(string locationID);

        Task<IEnumerable<PersonSearchModel>> SearchPersonnel(string searchValue);
    }
}
