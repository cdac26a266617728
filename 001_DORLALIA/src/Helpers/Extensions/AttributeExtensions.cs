/*
 * Reads the first constructor argument of a TAttribute applied to the object's runtime type and
 * converts it to TValue through dynamic. If several match, the last one wins. Any exception,
 * including a null input, a failed conversion or an attribute with no arguments, yields default.
 */
using System.Reflection;
using System.Runtime.CompilerServices;

namespace DORLALIA.Helpers.Extensions
{
    public static class AttributeExtensions
    {
        public static TValue? GetAttributeValue<TValue, TAttribute>(this object input) where TAttribute : Attribute
        {
            TValue? outputValue = default;
            try
            {
                var attributes = input.GetType().GetTypeInfo().CustomAttributes;
                if (attributes is not null || attributes.Count() == 0)
                {
                    foreach (var attributeData in attributes)
                    {
                        if (attributeData.AttributeType == typeof(TAttribute))
                            outputValue = (TValue)(dynamic)attributeData.ConstructorArguments[0].Value;
                    }
                }
            }
            catch (Exception)
            { }
            return outputValue;
        }
    }
}
