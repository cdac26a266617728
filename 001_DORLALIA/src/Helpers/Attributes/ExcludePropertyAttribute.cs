/*
 * Marker attribute carrying no data, allowed only on properties.
 */
namespace DORLALIA.Helpers.Attributes
{
    [AttributeUsage(AttributeTargets.Property)]
    public class ExcludePropertyAttribute : Attribute { }
}
