/*
 * Carries a MessagePumpState to OnStateChanged handlers; it is fixed at construction.
 */
using System;

namespace Norvivia.C4.SimpleInterfaces
{
    public class MessagePumpStateChangedEventArgs : EventArgs
    {
        public MessagePumpStateChangedEventArgs(MessagePumpState state)
        {
            State = state;
        }

        public MessagePumpState State { get; }
    }
}
