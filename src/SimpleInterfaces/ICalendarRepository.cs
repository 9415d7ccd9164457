/*
 * Calendar store behind IConnector.Calendars: list all, get one by Id, and create, update or
 * delete by passing the record.
 */
using System;
using System.Collections.Generic;
using Norvivia.C4.SimpleInterfaces.RawEntities;

namespace Norvivia.C4.SimpleInterfaces
{
    public interface ICalendarRepository
    {
        List<RawCalendar> GetAll();

        RawCalendar Get(Guid calendarId);

        void Create(RawCalendar calendar);

        void Update(RawCalendar calendar);

        void Delete(RawCalendar calendar);
    }
}
