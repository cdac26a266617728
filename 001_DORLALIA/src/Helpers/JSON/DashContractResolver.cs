/*
 * Makes Json.NET property names lower-case and dash-separated: "MaxValue" becomes "max-value", and
 * "UserID" becomes "user-i-d", since every capital after the first gets its own dash.
 */
using Newtonsoft.Json.Serialization;
using System;
using System.Linq;

namespace DORLALIA.Helpers.JSON
{
    internal class DashContractResolver : Newtonsoft.Json.Serialization.DefaultContractResolver
    {
        protected override string ResolvePropertyName(string propertyName)
        {
            int count = propertyName.Skip(1).Count(x => char.IsUpper(x));
            // One extra slot for each capital after the first sizes the buffer exactly; an empty
            // name fails at index 0.
            var res = new char[propertyName.Length + count];
            res[0] = char.ToLowerInvariant(propertyName[0]);
            int pos = 1;
            for (int i = 1; i < propertyName.Length; i++)
            {
                if (char.IsUpper(propertyName[i]))
                {
                    res[pos++] = '-';
                    res[pos++] = char.ToLowerInvariant(propertyName[i]);
                }
                else
                {
                    res[pos++] = propertyName[i];
                }
            }
            return new string(res, 0, pos);
        }
    }
}
