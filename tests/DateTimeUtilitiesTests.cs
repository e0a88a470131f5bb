/*
 * xUnit tests pin the output of the static DateTimeUtilities conversions, mostly against 15 March
 * 2024, which the tests expect to be 6 Ramadan 1445. Later tests cover an unknown calendar code,
 * malformed strings, dates given in reversed order and month-end clamping.
 */
using System;
using Xunit;

namespace DALTATO.DateUtilities.Tests
{
    public class DateTimeUtilitiesTests
    {
        private static readonly DateTime March15 = new DateTime(2024, 3, 15);

        [Fact]
        public void ConvertDateCalendar_FormatsHijriWithPlainSlashes()
        {
            // The expected output is day/month/year, with slashes as separators.
            Assert.Equal("06/09/1445", DateTimeUtilities.ConvertDateCalendar(March15, "H", "ar-sa", "d"));
        }

        [Fact]
        public void ConvertDateToHijri_GivesYearMonthDay()
        {
            Assert.Equal("1445/09/06", DateTimeUtilities.ConvertDateToHijri(March15));
        }

        [Fact]
        public void ConvertDateToHijriMonth_GivesMonthName()
        {
            Assert.Equal("رمضان", DateTimeUtilities.ConvertDateToHijriMonth(March15));
        }

        [Fact]
        public void ConvertYearToHijri_GivesYear()
        {
            Assert.Equal(1445, DateTimeUtilities.ConvertYearToHijri(March15));
        }

        [Fact]
        public void ConvertDateToGregorianJs_ReadsHijriBack()
        {
            // Round trip: the year/month/day string from ConvertDateToHijri is fed back in and
            // must come out in ISO order.
            Assert.Equal("2024-03-15", DateTimeUtilities.ConvertDateToGregorianJs(DateTimeUtilities.ConvertDateToHijri(March15)));
        }

        [Fact]
        public void ConvertDateTimeToHijri_AddsUnpaddedTime()
        {
            Assert.Equal("1445/09/06 9:5:3",
                DateTimeUtilities.ConvertDateTimeToHijri(new DateTime(2024, 3, 15, 9, 5, 3)));
        }

        [Fact]
        public void SubtractHijriDates_CountsDays()
        {
            // Arguments are compact yyyyMMdd Hijri strings with the later date first, and the
            // result is the number of days between them.
            Assert.Equal(10, DateTimeUtilities.SubtractHijriDates("14450915", "14450905"));
            // Muharram has 30 days in the Hijri calendar that the dates are formatted in.
            Assert.Equal(30, DateTimeUtilities.SubtractHijriDates("14450201", "14450101"));
        }

        [Fact]
        public void TransactionPeriod_StartsAMonthBeforeAndEndsTheDayBefore()
        {
            Assert.Equal(new DateTime(2024, 2, 15), DateTimeUtilities.GetStartDateTransaction(2024, 3, 15));
            Assert.Equal(new DateTime(2024, 3, 14), DateTimeUtilities.GetEndDateTransaction(2024, 3, 15));
        }

        [Fact]
        public void GetYearMonthFromDate_ReadsHijriOrGregorian()
        {
            // With the Hijri flag set, year and month come from the string and the DateTime is
            // ignored. Without it they come from the DateTime, so the string may be null.
            DateTimeUtilities.GetYearMonthFromDate(true, March15, "1445/9/5", out var year, out var month);
            Assert.Equal((1445, 9), (year, month));
            DateTimeUtilities.GetYearMonthFromDate(false, March15, null, out year, out month);
            Assert.Equal((2024, 3), (year, month));
        }

        [Fact]
        public void ConvertDateCalendar_Branches()
        {
            // An unknown calendar code gives an empty string, and the en-US culture gives the same
            // Hijri output as ar-sa.
            Assert.Equal("", DateTimeUtilities.ConvertDateCalendar(March15, "X", "ar-sa", "d"));
            Assert.Equal("06/09/1445", DateTimeUtilities.ConvertDateCalendar(March15, "H", "en-US", "d"));
            // The optional second argument shifts the result by that many days, so day 6 becomes
            // day 7.
            Assert.Equal("1445/09/07", DateTimeUtilities.ConvertDateToHijri(March15, 1));
        }

        [Fact]
        public void ConvertDateToGregorianJs_RejectsBadInput()
        {
            Assert.Equal("", DateTimeUtilities.ConvertDateToGregorianJs(""));
            Assert.Equal("", DateTimeUtilities.ConvertDateToGregorianJs("14/45/09/05"));
            // Empty text, a string with four parts and month 13 each give an empty string.
            Assert.Equal("", DateTimeUtilities.ConvertDateToGregorianJs("1445/13/05"));
        }

        [Fact]
        public void SubtractHijriDates_EdgeCases()
        {
            Assert.Equal(0, DateTimeUtilities.SubtractHijriDates("", "14450905"));
            // When the first date is the earlier one, the result is 0 rather than a negative
            // count.
            Assert.Equal(0, DateTimeUtilities.SubtractHijriDates("14450905", "14450915"));
            Assert.Equal(28, DateTimeUtilities.SubtractHijriDates("14451030", "14451001"));
        }

        [Fact]
        public void GetStartDateTransaction_ClampsToMonthEnd()
        {
            // There is no 31 February, so the start moves to the last day of February, the 29th in
            // leap year 2024.
            Assert.Equal(new DateTime(2024, 2, 29), DateTimeUtilities.GetStartDateTransaction(2024, 3, 31));
        }
    }
}
