/*
 * Data shapes for error replies; HttpRequester reads Message from 400 bodies.
 */
namespace DORLALIA.Services
{
    public class HttpBadRequestData 
    { 
        public int status { get; set; }
        public int term_id { get; set; }
    }
    public class HttpBadRequestResponse
    {
        public string Message { get; set; }
    }

}
