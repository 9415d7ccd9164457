/*
 * The states IMessagePump reports through OnStateChanged; the example prints each one.
 */
namespace Norvivia.C4.SimpleInterfaces
{
    public enum MessagePumpState
    {
        Started,
        Connected,
        ConnectionLost,
        Reconnected
    }
}
