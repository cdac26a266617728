/*
 * Plain holder of an id, a message and a result value; it does not derive from EventArgs.
 */
namespace DORLALIA.Helpers.Events
{
    public class ELLETECEventArgs
    {
        public int Id { get; set; }

        public string Message { get; set; }

        public ELLETECEventResults EventResults { get; set; }

        public ELLETECEventArgs() { }
    }
}
