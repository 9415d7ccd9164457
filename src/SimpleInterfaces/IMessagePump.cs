/*
 * Live messages arrive through OnMessage and pump states through OnStateChanged. The example
 * attaches both handlers before Start and then calls Send.
 */
using System;
using System.Collections.Generic;
using Norvivia.C4.SimpleInterfaces.RawEntities;

namespace Norvivia.C4.SimpleInterfaces
{
    public interface IMessagePump
    {
        event EventHandler<MessageEventArgs> OnMessage;

        event EventHandler<MessagePumpStateChangedEventArgs> OnStateChanged;

        bool Send(RawMessage message);

        void Start();

        void Stop();

        void SetFilter(Guid filterId);

        void ClearFilter();

        List<RawMessage> GetMessages();

        void ProcessMessages();
    }
}
