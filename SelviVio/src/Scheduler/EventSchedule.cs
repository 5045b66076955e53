/*
 * Defines scheduled events: a schedule saying when, a task saying what, and an integer id, each
 * written to and read back from XML elements. Schedules and tasks write a type attribute that the
 * static XmlDeserialize methods dispatch on, so a new subclass must be added both to its own
 * XmlSerialize and to the matching chain of type checks. ScheduledEvent nests one Schedule child
 * and one Task child element. Reading it returns null unless both children come back along with a
 * nonzero EventId.
 */
using System;
using System.Xml;

namespace SelviVio.Scheduler
{
    [Serializable]
    public abstract class EventSchedule
    {
        public abstract DateTime NextEvent();

        public abstract void XmlSerialize(XmlElement scheduleElement);
        /// <summary>
        /// Picks the subclass from the ScheduleType attribute; a null element, a missing attribute
        /// or an unknown type returns null.
        /// </summary>
        public static EventSchedule XmlDeserialize(XmlElement scheduleElement)
        {
            if(scheduleElement != null)
            {
                string scheduleType = scheduleElement.GetAttribute("ScheduleType");
                if (scheduleType == "SingleEvent")
                {
                    return new SingleEvent(scheduleElement);
                }
                else if (scheduleType == "DailyEvent")
                {
                    return new DailyEvent(scheduleElement);
                }
            }
            return null;
        }
    }

    [Serializable]
    public class SingleEvent : EventSchedule
    {
        public readonly DateTime Time;

        public SingleEvent(DateTime Time)
        {
            this.Time = Time;
        }

        public SingleEvent (XmlElement scheduleElement)
        {
            // DateTime.Parse and the ToString in XmlSerialize both use the current culture, so
            // saved times read back correctly only under the same culture, and sub-second parts
            // are lost.
            Time = DateTime.Parse(scheduleElement.GetAttribute("Time"));
        }

        /// <summary>
        /// Returns the fixed time even after it has passed.
        /// </summary>
        public override DateTime NextEvent()
        {
            return Time;
        }

        public override void XmlSerialize(XmlElement scheduleElement)
        {
            scheduleElement.SetAttribute("ScheduleType", "SingleEvent");
            scheduleElement.SetAttribute("Time", Time.ToString());
        }
    }

    [Serializable]
    public class DailyEvent : EventSchedule
    {
        public readonly int Hour;
        public readonly int Minute;
        public DailyEvent(int Hour, int Minute)
        {
            this.Hour = Hour;
            this.Minute = Minute;
        }
        public DailyEvent (XmlElement scheduleElement)
        {
            // A missing Hour or Minute attribute yields an empty string, which int.Parse rejects
            // with an exception.
            Hour = int.Parse(scheduleElement.GetAttribute("Hour"));
            Minute = int.Parse(scheduleElement.GetAttribute("Minute"));
        }

        /// <summary>
        /// Returns today at Hour:Minute if that is strictly later than now, otherwise the same time
        /// tomorrow. At 09:00, a 08:30 schedule gives tomorrow 08:30, and a 09:00 schedule gives
        /// tomorrow 09:00. An Hour outside 0–23 or a Minute outside 0–59 makes the DateTime
        /// constructor throw.
        /// </summary>
        public override DateTime NextEvent()
        {
            DateTime Today = DateTime.Today;
            DateTime retValDate = new DateTime(Today.Year, Today.Month, Today.Day, Hour, Minute, 0);
            if (retValDate > DateTime.Now)
            {
                return retValDate;
            }
            Today = Today.AddDays(1);
            return new DateTime(Today.Year, Today.Month, Today.Day, Hour, Minute, 0);
        }

        public override void XmlSerialize(XmlElement scheduleElement)
        {
            scheduleElement.SetAttribute("ScheduleType", "DailyEvent");
            scheduleElement.SetAttribute("Hour", Hour.ToString());
            scheduleElement.SetAttribute("Minute", Minute.ToString());
        }
    }

    [Serializable]
    public struct ScheduledEventId
    {
        public readonly int EventId;

        public ScheduledEventId(int TaskId)
        {
            EventId = TaskId;
        }

        /// <summary>
        /// Wraps the event number in a MelrefenObjectId tagged with TypeId.ScheduledEvent.
        /// </summary>
        public static MelrefenObjectId<ScheduledEventId> Create(int EventId)
        {
            return new MelrefenObjectId<ScheduledEventId>(TypeId.ScheduledEvent, new ScheduledEventId(EventId));
        }

        public static bool TryGetValues(MelrefenObjectId Id, ref ScheduledEventId IdValue)
        {
            return MelrefenObjectId<ScheduledEventId>.TryGetValues(Id, ref IdValue);
        }
    }

    [Serializable]
    public class ScheduledEvent : MelrefenObject
    {
        private string _description;
        public readonly EventSchedule Schedule;
        public readonly ScheduledTask Task;
        public override TypeId Type { get { return TypeId.ScheduledEvent; } }

        /// <summary>
        /// Builds the id from the current EventId, so it reflects any later SetId.
        /// </summary>
        public override MelrefenObjectId GetId()
        {
            return ScheduledEventId.Create(EventId);
        }

        /// <summary>
        /// Zero when the event is built without an id. XmlDeserialize refuses zero, so such an
        /// event needs SetId before it can be saved and read back.
        /// </summary>
        public int EventId { get; private set; }
        public void SetId(int Id)
        {
            EventId = Id;
        }
        public string Description
        {
            get
            {
                if (_description == null)
                {
                    return string.Empty;
                }
                return _description;
            }
        }

        /// <summary>
        /// Writes a ScheduledEvent element with EventId and Description attributes under
        /// parentNode. Schedule and Task child elements are added only for non-null members, and
        /// each member fills in its own element's attributes.
        /// </summary>
        public void XmlSerialize(XmlDocument xmlDoc, XmlNode parentNode)
        {
            XmlElement eventElement = xmlDoc.CreateElement("ScheduledEvent");
            parentNode.AppendChild(eventElement);
            eventElement.SetAttribute("EventId", EventId.ToString());
            eventElement.SetAttribute("Description", Description);
            if (Schedule != null)
            {
                XmlElement scheduleElement = xmlDoc.CreateElement("Schedule");
                eventElement.AppendChild(scheduleElement);
                Schedule.XmlSerialize(scheduleElement);
            }
            if (Task != null)
            {
                XmlElement taskElement = xmlDoc.CreateElement("Task");
                eventElement.AppendChild(taskElement);
                Task.XmlSerialize(taskElement);
            }
        }

        public static ScheduledEvent XmlDeserialize(XmlElement eventElement)
        {
            if (eventElement == null)
            {
                return null;
            }
            int Id = int.Parse(eventElement.GetAttribute("EventId"));
            string Description = eventElement.GetAttribute("Description");
            ScheduledTask Task = null;
            EventSchedule Schedule = null;
            // The loop casts each child node to XmlElement, so the element must hold only element
            // children; a repeated Task or Schedule child overwrites the earlier one.
            foreach (XmlElement child in eventElement.ChildNodes)
            {
                if (child.Name == "Task")
                {
                    Task = ScheduledTask.XmlDeserialize(child);
                }
                else if (child.Name == "Schedule")
                {
                    Schedule = EventSchedule.XmlDeserialize(child);
                }
            }
            // An event with id zero, or whose task or schedule type is unrecognised, is returned
            // as null rather than half-built.
            if (Id != 0 && Task != null && Schedule != null)
            {
                return new ScheduledEvent(Id, Schedule, Task, Description);
            }
            return null;
        }

        public ScheduledEvent(EventSchedule schedule, ScheduledTask task, string description=null)
        {
            Schedule = schedule;
            Task = task;
            _description = description;
        }

        public ScheduledEvent(int eventId, EventSchedule schedule, ScheduledTask task, string description = null)
        {
            EventId = eventId;
            Schedule = schedule;
            Task = task;
            _description = description;
        }
    }

 }
