/*
 * Tests daily schedule timing and XML round trips of scheduled events. RundTur writes an event
 * under a fresh Events root and reads back the root's first child. Each round trip checks that the
 * id, description, schedule and task code survive serialization.
 */
using System;
using System.Xml;
using SelviVio.Scheduler;
using Xunit;

namespace Melrefen.Tests.SelviVioTests
{
    public class SchedulerTests
    {
        /// <summary>
        /// A time one minute in the past must roll over to tomorrow, and one two minutes ahead must
        /// fall today. Either way the next event lies within the coming day, with seconds set to
        /// zero.
        /// </summary>
        [Theory]
        [InlineData(-1)]
        [InlineData(2)]
        public void DailyEvent_gir_neste_gang_klokkeslettet_kommer(int minutterFraNå)
        {
            DateTime tid = DateTime.Now.AddMinutes(minutterFraNå);
            DateTime neste = new DailyEvent(tid.Hour, tid.Minute).NextEvent();

            Assert.True(neste > DateTime.Now && neste <= DateTime.Now.AddDays(1));
            Assert.Equal(new TimeSpan(tid.Hour, tid.Minute, 0), neste.TimeOfDay);
        }

        static ScheduledEvent RundTur(ScheduledEvent hendelse)
        {
            var doc = new XmlDocument();
            XmlElement rot = doc.CreateElement("Events");
            doc.AppendChild(rot);
            hendelse.XmlSerialize(doc, rot);
            return ScheduledEvent.XmlDeserialize((XmlElement)rot.FirstChild);
        }

        [Fact]
        public void ScheduledEvent_xml_rundtur()
        {
            var tid = new DateTime(2024, 3, 5, 23, 15, 0);
            ScheduledEvent lest = RundTur(new ScheduledEvent(7, new SingleEvent(tid), new ScheduledBackupTask(), "Nattlig backup"));

            Assert.Equal(7, lest.EventId);
            Assert.Equal("Nattlig backup", lest.Description);
            Assert.Equal(tid, ((SingleEvent)lest.Schedule).NextEvent());
            Assert.Equal(ScheduledTask.Backup, lest.Task.CommandCode);

            lest = RundTur(new ScheduledEvent(8, new DailyEvent(6, 45), new ScheduledTestTask()));
            // An event made without a description reads back with an empty string.
            Assert.Equal(string.Empty, lest.Description);
            Assert.Equal(45, ((DailyEvent)lest.Schedule).Minute);
            Assert.Equal(ScheduledTask.Test, lest.Task.CommandCode);

            // An event built without an id reads back as null.
            Assert.Null(RundTur(new ScheduledEvent(new DailyEvent(6, 45), new ScheduledTestTask())));
        }
    }
}
