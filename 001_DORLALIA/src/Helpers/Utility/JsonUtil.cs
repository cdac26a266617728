using Newtonsoft.Json;
using DORLALIA.Helpers.ErrorLog;
using System.Net.Http;

namespace DORLALIA.Helpers.Utility
{
    /// <summary>
    /// JSON helpers for deep copies and comparing objects by value.
    /// </summary>
    public static class JsonUtil
    {
        /// <summary>
        /// The copy is made by a full serialize and deserialize round trip, so only members that
        /// serialize survive. The default settings preserve references so shared objects stay
        /// shared. Deserializing uses the same settings.
        /// </summary>
        public static T Clone<T>(T source, Formatting formatting = Formatting.Indented, JsonSerializerSettings jsonSettings = null) where T : class, new()
        {
            var settings = jsonSettings ??
                new JsonSerializerSettings { PreserveReferencesHandling = PreserveReferencesHandling.Objects };

            var savedJson = JsonConvert.SerializeObject(source, formatting, settings);
            return JsonConvert.DeserializeObject<T>(savedJson, settings);
        }

        /// <summary>
        /// Two references are equal if they are the same object, or if they have exactly the same
        /// runtime type and their JSON text is identical. The result depends on property order and
        /// formatting.
        /// </summary>
        public static bool IsEqual(object obj1, object obj2)
        {
            string x = string.Empty;
            string y = string.Empty;

            bool bEqual = true;
            if (obj1 == obj2)
            { bEqual = true; }
            else if (obj1 == null && obj2 == null)
            { bEqual = true; }
            else if (obj1 == null && obj2 != null)
            { bEqual = false; }
            else if (obj1 != null && obj2 == null)
            { bEqual = false; }
            else if (obj1.GetType() != obj2.GetType())
            { bEqual = false; }
            else
            {
                if (obj1 != null)
                { x = JsonConvert.SerializeObject(obj1); }
                if (obj2 != null)
                { y = JsonConvert.SerializeObject(obj2); }
                bEqual = x == y;
            }
            return bEqual;
        }
    }
}
