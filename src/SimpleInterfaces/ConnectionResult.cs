namespace Norvivia.C4.SimpleInterfaces
{
    public enum ConnectionResult
    {
        Ok,
        /// <summary>
        /// The same value as Ok: a successful request reports Success, a successful login Ok.
        /// </summary>
        Success = Ok,
        Exception,
        Unauthorized,
        ServerIsNotRunning,
        OldServer,
        Forbidden
    }
}
