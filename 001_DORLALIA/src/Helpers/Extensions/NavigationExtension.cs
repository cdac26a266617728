/*
 * Empty class with only a parameterless constructor and no members.
 */
namespace DORLALIA.Helpers.Extensions
{
    public class NavigationExtension
    {
        public NavigationExtension() { }
    }
}
