/*
 * Declares a lone Logout operation, which ILoginService inherits as its base.
 */
namespace ELLETEC.Services
{
    public interface IBaseService
    {
        public void Logout();
    }
}
