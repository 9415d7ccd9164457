namespace Norvivia.C4.SimpleInterfaces
{
    /// <summary>
    /// The body of a server error reply; Name is set when the reply names the error.
    /// </summary>
    public class Error
    {
        public string Name { get; set; }
    }
}
