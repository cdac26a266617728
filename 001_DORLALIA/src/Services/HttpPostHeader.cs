/*
 * Holds a single HTTP header as a key and value.
 */
namespace DORLALIA.Services
{
    public class HttpPostHeader
    {
        public string HeaderKey { get; set; }
        public string HeaderValue { get; set; }
    }
}
