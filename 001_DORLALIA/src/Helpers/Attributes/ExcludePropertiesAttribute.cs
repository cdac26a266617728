/*
 * Marker attribute carrying no data, allowed only on classes.
 */
namespace DORLALIA.Helpers.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ExcludePropertiesAttribute : Attribute { }
}
