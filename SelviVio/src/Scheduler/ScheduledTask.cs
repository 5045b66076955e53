/*
 * Defines the tasks a scheduled event can run. Each carries an integer command code and writes a
 * TaskType attribute that XmlDeserialize maps back to its class.
 */
using System;
using System.Xml;

namespace SelviVio.Scheduler
{
    [Serializable]
    public abstract class ScheduledTask
    {
        /// <summary>
        /// Command codes returned by CommandCode: ScheduledTestTask gives 1 and ScheduledBackupTask
        /// gives 2.
        /// </summary>
        public const int Test = 1;
        public const int Backup = 2;
        public abstract int CommandCode { get; }

        public abstract void XmlSerialize(XmlElement taskElement);

        /// <summary>
        /// Returns null for a null element or an unknown TaskType.
        /// </summary>
        public static ScheduledTask XmlDeserialize(XmlElement taskElement)
        {
            if (taskElement != null)
            {
                string taskType = taskElement.GetAttribute("TaskType");
                if (taskType == "ScheduledBackupTask")
                {
                    // The tasks hold no state, so a fresh instance fully restores one; only
                    // TaskType is read.
                    return new ScheduledBackupTask();
                }
                else if (taskType == "ScheduledTestTask")
                {
                    return new ScheduledTestTask();
                }
            }
            return null;
        }
    }

    [Serializable]
    public class ScheduledTestTask : ScheduledTask
    {
        public override int CommandCode
        {
            get
            {
                return Test;
            }
        }

        public override void XmlSerialize(XmlElement taskElement)
        {
            taskElement.SetAttribute("TaskType", "ScheduledTestTask");
        }
    }

    [Serializable]
    public class ScheduledBackupTask : ScheduledTask
    {
        public override int CommandCode
        {
            get
            {
                return Backup;
            }
        }

        public override void XmlSerialize(XmlElement taskElement)
        {
            taskElement.SetAttribute("TaskType", "ScheduledBackupTask");
        }
    }
}
