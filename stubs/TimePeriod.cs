// Replacement for the Itenso Time Period library: the members MeetingPlanner calls, computing the real gaps.
namespace Itenso.TimePeriod
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public interface ITimePeriod
    {
        DateTime Start { get; }

        DateTime End { get; }

        TimeSpan Duration { get; }
    }

    public class TimeRange : ITimePeriod
    {
        public TimeRange(DateTime start, DateTime end, bool isReadOnly)
        {
            Start = start;
            End = end;
        }

        public DateTime Start { get; private set; }

        public DateTime End { get; private set; }

        public TimeSpan Duration
        {
            get { return End - Start; }
        }

        public bool OverlapsWith(ITimePeriod test)
        {
            return Start < test.End && test.Start < End;
        }
    }

    public class TimePeriodCollection : List<ITimePeriod>
    {
        public void SortByStart()
        {
            Sort((first, second) => first.Start.CompareTo(second.Start));
        }
    }

    public class TimeCalendar
    {
    }

    public class TimeGapCalculator<T> where T : ITimePeriod
    {
        /// <summary>
        /// The calendar is dropped, so periods are compared exactly as given, while the library's
        /// gap calculator maps them through the calendar and its offsets.
        /// </summary>
        public TimeGapCalculator(TimeCalendar calendar)
        {
        }

        public TimePeriodCollection GetGaps(IEnumerable<ITimePeriod> excludePeriods, ITimePeriod limits)
        {
            var gaps = new TimePeriodCollection();
            var gapStart = limits.Start;
            var limitsRange = new TimeRange(limits.Start, limits.End, true);
            foreach (var period in excludePeriods.Where(limitsRange.OverlapsWith).OrderBy(period => period.Start))
            {
                if (period.Start > gapStart)
                {
                    gaps.Add(new TimeRange(gapStart, period.Start, true));
                }

                if (period.End > gapStart)
                {
                    gapStart = period.End;
                }
            }

            if (gapStart < limits.End)
            {
                gaps.Add(new TimeRange(gapStart, limits.End, true));
            }

            return gaps;
        }
    }
}
