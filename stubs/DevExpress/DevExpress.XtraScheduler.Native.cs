// Stand-in for the DevExpress.XtraScheduler.Native namespace.
using System;
using DevExpress.XtraTreeList.Columns;

namespace DevExpress.XtraScheduler.Native
{
    public static class DateTimeHelper
    {
        /// <summary>The latest start + n * span that is not after date.</summary>
        public static DateTime Floor(DateTime date, TimeSpan span, DateTime start)
        {
            if (span <= TimeSpan.Zero) return date;
            long steps = (long)Math.Floor((date - start).Ticks / (double)span.Ticks);
            return start + TimeSpan.FromTicks(steps * span.Ticks);
        }
    }

    public class ResourceTreeColumn : TreeListColumn
    {
    }

    public class ResourceTreeColumnCollection : TreeListColumnCollection
    {
    }
}
