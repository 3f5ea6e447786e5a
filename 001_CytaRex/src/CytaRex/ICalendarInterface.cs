/*
 * Contract for adding calendar events from a list of Schedule items, up to an end date.
 */
using System;
using System.Collections.Generic;
using PELDADOR.Models;

namespace CytaRex
{
    public interface ICalendarInterface
    {
        void addEventWithScheduleItems(List<Schedule> scheduleItems, DateTime endDate);
    }
}
