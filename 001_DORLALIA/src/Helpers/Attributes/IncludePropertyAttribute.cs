/*
 * Data-free marker attribute, applicable to properties alone.
 */
namespace DORLALIA.Helpers.Attributes
{
    [AttributeUsage(AttributeTargets.Property)]
    public class IncludePropertyAttribute : Attribute { }
}
