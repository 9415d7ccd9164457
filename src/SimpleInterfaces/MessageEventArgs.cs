/*
 * Carries one RawMessage to OnMessage handlers; it is set in the constructor and is read-only
 * after that.
 */
using System;
using Norvivia.C4.SimpleInterfaces.RawEntities;

namespace Norvivia.C4.SimpleInterfaces
{
    public class MessageEventArgs : EventArgs
    {
        public MessageEventArgs(RawMessage message)
        {
            Message = message;
        }

        public RawMessage Message { get; }
    }
}
