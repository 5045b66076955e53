using System;
using DevExpress.XtraScheduler;
using DevExpress.Utils;
using System.ComponentModel;
using DevExpress.XtraScheduler.Native;



namespace Melrefen.CustomForms.Scheduler {
	public class SchedulerTimescaleSetup {
		public int stdId;
		public string Description;
		public int unitwdt;
		public DateTime StdWorkStart;
		public DateTime StdWorkEnd;
		public DateTime CompressedBefore;
		public DateTime CompressedAfter;
		public TimescaleDetailLevel scaleType;
		public bool hideHolidays = false;
		public bool hideWeekends = false;

		public SchedulerTimescaleSetup(TimescaleDetailLevel scaleType)
		{
			this.scaleType = scaleType;
		}
	}

	public enum TimescaleDetailLevel {
		Aar,
		Mnd,
		Uke,
		Dag,
		Time,
		HalvTime,
		Kvarter
	}

	/// <summary>
	/// Hour, day and minute steps that can skip the hours outside the working day and also skip
	/// Saturdays and Sundays.
	/// </summary>
	public class SchedulerTimescale : TimeScaleFixedInterval {

		/// <summary>
		/// These settings are static, so every instance shares them, and the constructor that was
		/// called last decides them for all scales.
		/// </summary>
		private static TimeSpan StartTime = TimeSpan.FromHours(00);
		private static TimeSpan EndTime = TimeSpan.FromHours(24);
		private static bool HideBeforeStartTime = false;
		private static bool HideAfterEndTime = false;
		private static bool SkipHolidays = false;
		private static bool SkipWeekends = false;
		private static int UnitWidthConfig = 0;
		protected SchedulerTimescaleSetup timeScaleSetup;

		private TimescaleDetailLevel timeScaleType;

		#region #ctor
		/// <summary>
		/// This constructor leaves the static settings untouched, so it inherits whatever an
		/// earlier setup constructor stored.
		/// </summary>
		public SchedulerTimescale(TimescaleDetailLevel scaleType, TimeSpan timeSpan) : base()
		{
			this.timeScaleType = scaleType;
			this.Width = 20;
			// With a zero or negative span, Value keeps the default from the base class.
			if (timeSpan > TimeSpan.Zero)
				this.Value = timeSpan;
		}
		public SchedulerTimescale(TimescaleDetailLevel scaleType,
									SchedulerTimescaleSetup scaleSetup,
									TimeSpan timeSpan)
			:base()
		{
			this.timeScaleType = scaleType;
			this.timeScaleSetup = scaleSetup;

			DateTime start = this.timeScaleSetup.CompressedBefore;
			StartTime = this.timeScaleSetup.CompressedBefore.TimeOfDay;
			// Only the hour is checked, so a start of 00:30 still shows the hours before it.
			if (this.timeScaleSetup.CompressedBefore.Hour > 0)
				HideBeforeStartTime = true;

			DateTime stop = this.timeScaleSetup.CompressedAfter;
			// Hour 0 means no limit at the end of the day. For example, 17:00 hides the hours
			// after 17, but 00:00 keeps the full 24 hours.
			if (this.timeScaleSetup.CompressedAfter.Hour > 0) {
				EndTime = this.timeScaleSetup.CompressedAfter.TimeOfDay;
				HideAfterEndTime = true;
			} else {
				EndTime = TimeSpan.FromHours(24);
			}

			if (timeSpan > TimeSpan.Zero)
				this.Value = timeSpan;

			SkipHolidays = this.timeScaleSetup.hideHolidays;
			SkipWeekends = this.timeScaleSetup.hideWeekends;
			SchedulerTimescale.UnitWidthConfig = scaleSetup.unitwdt;
			this.Width = 20;
		}
		#endregion #ctor

		protected override TimeSpan SortingWeight { get { return Value; } }

		/// <summary>
		/// Snaps a date to the start of its slot and moves any time outside the working hours back
		/// into the previous visible slot.
		/// </summary>
		public override DateTime Floor(DateTime date) {
			if (date == DateTime.MinValue || date == DateTime.MaxValue)
				return date;

			// Vi runder av til siste hel time.
			date = DateTimeHelper.Floor(date, this.Value, RoundToHour(date, StartTime));

			// Standard avvik fra timeplanen vil føre til at dato settes til forrige dag.
			// Da blir timeplanen for aktuelle dato blank da den viser 'tomme' tilbake i tid
			// frem til den ene timen står oppført. Vi vil i stedet opp til fortsatt dagen.
			// ---------- Typisk ----------
			// Dato blir en time for sent fordi FLOOR er 18:00 og normal arbeidstid er til 18.
			// Da settes dato til 'i går' kl 18 i stedet for i morra kl 7.
			// ----------------------------

			TimeSpan loose = date.TimeOfDay;
			// A time before the start of the working day moves to the end of the day before. For
			// example, 06:00 with a 07:00 start becomes yesterday at EndTime.
			if (HideBeforeStartTime && loose < StartTime) {
				date = EndOfDay(date.AddDays(-1));
			} else if (loose > EndTime) {
				date = RoundToHour(date, EndTime);
			}

			#region Kvitte seg med helg og helligdager
			// A negative step moves a skipped Saturday or Sunday back to Friday, and the date then
			// lands at the end of the working day.
			DateTime newdate = SkipSomeDays(date,-1);
			if (newdate!=date) {
				date = EndOfDay(newdate);
			}
			#endregion Kvitte seg med helg og helligdager

			// Vi runder av til siste hel time.
			date = DateTimeHelper.Floor(date, this.Value, RoundToHour(date, StartTime));

			return date;
		}


		/// <summary>
		/// Moves forward one Value, then pushes the result past hidden hours and skipped days to
		/// the next visible start.
		/// </summary>
		public override DateTime GetNextDate(DateTime date)
		{
			date = this.HasNextDate(date) ? date + this.Value : date;

			TimeSpan loose = date.TimeOfDay;
			if (HideBeforeStartTime && loose < StartTime) {
				date = RoundToHour(date, StartTime);
			} else if (HideAfterEndTime && loose > EndTime) {
				// A time after the end of the working day moves to the start of the next day. For
				// example, 18:00 with a 17:00 end becomes tomorrow at StartTime.
				date = RoundToHour(date.AddDays(1), StartTime);
			}

			#region Kvitte seg med helg og helligdager
			DateTime newdate = SkipSomeDays(date, 1);
			if (newdate != date)
				date = RoundToHour(newdate, StartTime);
			#endregion Kvitte seg med helg og helligdager

			return date;
		}


		/// <summary>
		/// Always true, so the scale never stops when moving forward.
		/// </summary>
		protected override bool HasNextDate(DateTime date) {
			return true;
		}

		/// <summary>
		/// Keeps the calendar date and replaces the time with the given time of day. A value of 24
		/// hours gives midnight of the next day.
		/// </summary>
		protected DateTime RoundToHour(DateTime date, TimeSpan timeOfDay) {
			return date.Date + timeOfDay;
		}

		/// <summary>
		/// End of the working day on the given date; with no end limit, the last tick of that day.
		/// </summary>
		private DateTime EndOfDay(DateTime day) {
			return EndTime >= TimeSpan.FromDays(1) ? day.Date.AddDays(1).AddTicks(-1) : RoundToHour(day, EndTime);
		}

		/// <summary>
		/// Only Saturday and Sunday are handled. SkipHolidays controls Sunday and SkipWeekends
		/// controls Saturday, and each stepping order jumps over both days.
		/// </summary>
		protected DateTime SkipSomeDays(DateTime date, int add)
		{
			if (date.DayOfWeek == DayOfWeek.Sunday && SkipHolidays) {
				date = date.AddDays(add);
				if (date.DayOfWeek == DayOfWeek.Saturday && SkipWeekends) {
					date = date.AddDays(add);
				}
			} else if (date.DayOfWeek == DayOfWeek.Saturday && SkipWeekends) {
				date = date.AddDays(add);
				if (date.DayOfWeek == DayOfWeek.Sunday && SkipHolidays) {
					date = date.AddDays(add);
				}
			}

			return date;
		}

		public TimescaleDetailLevel TimeScaleDetailLevelType
		{
			get { return this.timeScaleType; }
			set { this.timeScaleType = value; }
		}
	}


	public class SchedulerTimescaleMinutes : SchedulerTimescale
	{
		private int scaleNumMinutes = 0;
		public SchedulerTimescaleMinutes(TimescaleDetailLevel scaleType, int numUnits)
			: base(scaleType, TimeSpan.FromMinutes(numUnits))
		{
			SetDefaultProps(numUnits);
		}

		public SchedulerTimescaleMinutes(SchedulerTimescaleSetup scaleSetup, int numUnits)
			: base(numUnits == 30 ? TimescaleDetailLevel.HalvTime : TimescaleDetailLevel.Kvarter, 
											scaleSetup, TimeSpan.FromMinutes(numUnits))
		{
			// Any value other than 30 counts as Kvarter.
			this.TimeScaleDetailLevelType = numUnits == 30 ? TimescaleDetailLevel.HalvTime : TimescaleDetailLevel.Kvarter;
			SetDefaultProps(numUnits);
		}

		/// <summary>
		/// Uses the configured unit width when it is positive, otherwise 10, and hooks the width
		/// reset that runs on visibility changes.
		/// </summary>
		private void SetDefaultProps(int numUnits)
		{
			this.scaleNumMinutes = numUnits;
			if (this.timeScaleSetup != null && this.timeScaleSetup.unitwdt > 0)
			{
				this.Width = this.timeScaleSetup.unitwdt;
			}
			else
			{
				this.Width = 10;
			}
			this.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.SchedulerTimescale_PropertyChanged); 
		}

		void SchedulerTimescale_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "Visible")
			{
				if (this.timeScaleSetup != null && this.timeScaleSetup.unitwdt > 0)
				{
					this.Width = this.timeScaleSetup.unitwdt;
				}
				else
				{
					this.Width = 10;
				}
				if (this.Visible)
				{
					// A visible minute scale is never narrower than 20, so the default of 10
					// applies only while it is hidden.
					if (this.Width <= 10)
					{
						this.Width = 20;
					}
				}

			}
		}

		protected override string DefaultDisplayFormat
		{
			get { return "mm";}
		}

		public override string MenuCaption
		{
			get { return string.Format("{0} Minutt", this.scaleNumMinutes); }
		}
	}

	public class SchedulerTimescaleHour : SchedulerTimescale
	{
		/// <summary>
		/// Value is always set to one hour, whatever numHours is.
		/// </summary>
		public SchedulerTimescaleHour(TimescaleDetailLevel scaleType, int numHours=1)
			: base(scaleType, TimeSpan.FromHours(numHours))
		{
			this.Value = TimeSpan.FromHours(1);
		}

		public SchedulerTimescaleHour(SchedulerTimescaleSetup scaleSetup,int numHours=1) 
			: base(TimescaleDetailLevel.Time, scaleSetup, TimeSpan.FromHours(numHours))
		{
			this.Value = TimeSpan.FromHours(1);
			if (this.timeScaleSetup.unitwdt > 0)
			{
				this.Width = this.timeScaleSetup.unitwdt;
			}
			else
			{
				this.Width = 20;
			}
		}

		protected override string DefaultDisplayFormat
		{
			get { return "HH"; }
		}

		protected override string DefaultMenuCaption {
			get { return "Timer";  }
		}
	}

	public class SchedulerTimescaleDay : SchedulerTimescale
	{

		public SchedulerTimescaleDay(TimescaleDetailLevel scaleType)
			: base(scaleType, TimeSpan.FromDays(1))
		{
			this.Width = 60;
		}

		public SchedulerTimescaleDay(SchedulerTimescaleSetup scaleSetup)
			: base(TimescaleDetailLevel.Dag, scaleSetup, TimeSpan.FromDays(1))
		{
			if (this.timeScaleSetup.unitwdt > 0)
			{
				this.Width = this.timeScaleSetup.unitwdt;
			}
			else
			{
				this.Width = 60;
			}
		}

		protected override string DefaultDisplayFormat {
			get { return "ddd d"; }
		}

		protected override string DefaultMenuCaption {
			get { return "Dager"; }
		}
	}

}
