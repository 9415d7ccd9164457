/*
 * Holds only a Guid Id; ICalendarRepository passes these records.
 */
using System;

namespace Norvivia.C4.SimpleInterfaces.RawEntities
{
    public class RawCalendar
    {
        public Guid Id { get; set; }
    }
}
