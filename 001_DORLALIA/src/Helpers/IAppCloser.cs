/*
 * Declares one parameterless Close method for implementations to provide.
 */
namespace DORLALIA.Helpers
{
    public interface IAppCloser
    {
        void Close();
    }
}
