using System;
using System.Globalization;

namespace DALTATO.DateUtilities
{
    /// <summary>
    /// Static helpers that format dates in the Hijri ("H") or Gregorian ("G") calendar. Hijri dates
    /// travel as "yyyy/MM/dd" strings or as yyyyMMdd integers.
    /// </summary>
    public class DateTimeUtilities
    {
        /// <summary>
        /// الدالة تقبل التاريخ والتقويم المطلوب لتحويله واللغة المطلوب التحويل بلغتها 
        /// والشكل المطلوب عرضه مع المطلبوب زيادته من الأيام فوق التاريخ
        /// </summary>
        /// <param name="dateTime">التاريخ المراد التحويل منه</param>
        /// <param name="calendar">التقويم المراد وضعه للتاريخ المحول</param>
        /// <param name="culture">لغة التحويل</param>
        /// <param name="format">شكل التاريخ المحول</param>
        /// <param name="hijriDateDifference">الأيام المراد زيادتها من التاريخ</param>
        /// <returns>تاريخ </returns>
        public static string ConvertDateCalendar(DateTime dateTime, string calendar, string culture,
            string format, int hijriDateDifference = 0)
        {
            culture = culture.ToLower();
            // A Hijri calendar cannot be set on an English culture's DateTimeFormat, so any "en-"
            // culture is swapped for ar-sa when Hijri output is requested.
            if (calendar == "H" && culture.StartsWith("en-")) culture = "ar-sa";
            // useUserOverride is false so machine regional settings cannot change the pattern or
            // digits that callers slice by position.
            DateTimeFormatInfo formatInfo = new CultureInfo(culture, false).DateTimeFormat;
            switch (calendar)
            {
                case "H":
                    formatInfo.Calendar = new HijriCalendar();
                    break;

                case "G":
                    formatInfo.Calendar = new GregorianCalendar();
                    break;

                // Any calendar code other than "H" or "G" gives an empty string rather than an
                // exception.
                default:
                    return "";
            }
            // Callers pass "d" and then read fixed positions, e.g. "05/09/1445" gives day 0-2,
            // month 3-5 and year 6-10.
            formatInfo.ShortDatePattern = "dd/MM/yyyy";
            formatInfo.DateSeparator = "/";
            // The day offset is applied after the time is dropped, so the result is always
            // midnight plus whole days.
            var newDate = dateTime.Date.AddDays(hijriDateDifference);
            return newDate.ToString(format, formatInfo);
        }

        /// <summary>
        /// الدالة تقوم بتحويل التاريخ الى تاريخ هجري
        /// </summary>
        /// <param name="dateTime">التاريخ المطلوب تحويله</param>
        /// <param name="hijriDateDifference">فرق الأيام الذي سوف يزاد على التاريخ</param>
        /// <returns>التاريخ الهجري المحول</returns>
        public static string ConvertDateToHijri(DateTime dateTime, int hijriDateDifference = 0)
        {
            // convert date to Hijri and get Hijri numbers.
            var hijriData = ConvertDateCalendar(dateTime, "H", "ar-sa", "d", hijriDateDifference);
            // format Hijri date.
            return hijriData.Substring(6, 4) + "/" +
                hijriData.Substring(3, 2) + "/" + hijriData.Substring(0, 2);
        }

        /// <summary>
        /// الدالة تقوم بإرجاع اسم الشهر الهجري للتاريخ
        /// </summary>
        /// <param name="dateTime">التاريخ المطلوب تحويله</param>
        /// <param name="hijriDateDifference">فرق الأيام الذي سوف يزاد على التاريخ</param>
        /// <returns>اسم الشهر الهجري</returns>
        public static string ConvertDateToHijriMonth(DateTime dateTime, int hijriDateDifference = 0)
        {
            return ConvertDateCalendar(dateTime, "H", "ar-sa", "MMMM", hijriDateDifference);
        }

        /// <summary>
        /// الدالة تقوم بتحويل التاريخ الى سنة هجرية
        /// </summary>
        /// <param name="dateTime">التاريخ المطلوب تحويله</param>
        /// <param name="hijriDateDifference">فرق الأيام الذي سوف يزاد على التاريخ</param>
        /// <returns>التاريخ الهجري المحول</returns>
        public static short ConvertYearToHijri(DateTime dateTime, int hijriDateDifference = 0)
        {
            var hijriData = ConvertDateCalendar(dateTime, "H", "ar-sa", "yyyy", hijriDateDifference);
            // Hijri years in the supported range fit in four digits, so they fit in a short.
            return Convert.ToInt16(hijriData);
        }

        /// <summary>
        /// الدالة تستقبل التاريخ الهجري وتقوم بتحويله الى تاريخ ميلادي بحسب الصيغة المطلوبة (2014-02-15)
        /// </summary>
        /// <param name="hijriDate">التاريخ الهجري</param>
        /// <returns>التاريخ الميلادي</returns>
        public static string ConvertDateToGregorianJs(string hijriDate)
        {
            if (string.IsNullOrEmpty(hijriDate)) return string.Empty;

            var firstIndex = hijriDate.IndexOf("/", StringComparison.Ordinal);
            var secondIndex = hijriDate.LastIndexOf("/", StringComparison.Ordinal);
            // Only "yyyy/M/d" or "yyyy/MM/d(d)" is accepted. The first slash must be at 4 and the
            // last at 6 or 7, so "1445/9/5" and "1445/09/05" both pass.
            if (firstIndex != 4 || !(secondIndex == 6 || secondIndex == 7)) return string.Empty;

            try
            {
                var year = Convert.ToInt32(hijriDate.Substring(0, 4));
                var month = Convert.ToInt32(hijriDate.Substring(firstIndex + 1, secondIndex - firstIndex - 1));
                var day = Convert.ToInt32(hijriDate.Substring(secondIndex + 1));

                // The parsed numbers are read in the same Hijri calendar that ConvertDateCalendar
                // formats with, not ar-sa's default Um Al-Qura calendar.
                var mDateTime = new DateTime(year, month, day, new HijriCalendar());

                return ConvertDateCalendar(mDateTime, "G", "en-us", "yyyy-MM-dd", 0);
            }
            catch (Exception)
            {
                // An out-of-range year, month or day, or non-numeric text, gives an empty string
                // instead of an exception.
                return string.Empty;
            }
        }

        /// <summary>
        /// الدالة تقبل التاريخ والوقت القادمين من السيرفر و تعود بتاريخ هجري
        /// </summary>
        public static string ConvertDateTimeToHijri(DateTime dateTime)
        {
            var hijriDate = ConvertDateCalendar(dateTime, "H", "ar-sa", "d", 0);
            var hDate = hijriDate.Substring(6, 4) + "/" +
                hijriDate.Substring(3, 2) + "/" + hijriDate.Substring(0, 2);
            // Time parts are not zero-padded, so 9:05:03 becomes "9:5:3".
            var hTime = dateTime.Hour + ":" + dateTime.Minute + ":" + dateTime.Second;
            return string.Concat(hDate, " ", hTime);
        }

        /// <summary>
        ///     تقوم بطرح تاريخين هجريين فيما بينهما ويتم التحويل بين التواريخ الهجرية والميلادية من داخل الدالة
        ///     Format is YYYYmmdd
        /// </summary>
        /// <param name="firstHijriDate">التاريخ الأول</param>
        /// <param name="secondHijriDate">التاريخ الثاني</param>
        /// <returns>النتيجة على شكل عدد أيام</returns>
        public static int SubtractHijriDates(string firstHijriDate, string secondHijriDate)
        {
            if (string.IsNullOrEmpty(firstHijriDate) || string.IsNullOrEmpty(secondHijriDate))
                return 0;
            var date1 = Convert.ToInt32(firstHijriDate);
            var date2 = Convert.ToInt32(secondHijriDate);
            // Read in the same Hijri calendar that ConvertDateCalendar formats with.
            var hijriCalendar = new HijriCalendar();

            DateTime mDateTime1;
            try
            {
                // The integer is split as yyyyMMdd, e.g. 14450930 gives year 1445, month 9 and day
                // 30.
                mDateTime1 = new DateTime(date1 / 10000, (date1 % 10000) / 100, (date1 % 10000) % 100,
                    hijriCalendar);
            }
            catch (ArgumentOutOfRangeException)
            {
                // If the day does not exist, such as the 30th of a 29-day month, one day is
                // stepped back and the constructor is tried once more. Any other invalid part
                // still throws.
                date1--;
                mDateTime1 = new DateTime(date1 / 10000, (date1 % 10000) / 100, (date1 % 10000) % 100,
                    hijriCalendar);
            }

            DateTime mDateTime2;
            try
            {
                mDateTime2 = new DateTime(date2 / 10000, (date2 % 10000) / 100, (date2 % 10000) % 100,
                    hijriCalendar);
            }
            catch (ArgumentOutOfRangeException)
            {
                date2--;
                mDateTime2 = new DateTime(date2 / 10000, (date2 % 10000) / 100, (date2 % 10000) % 100,
                    hijriCalendar);
            }
            try
            {
                // The result is the days from the second date to the first. It is never negative:
                // 0 when the first date is on or before the second.
                return mDateTime1 <= mDateTime2 ? 0 : (mDateTime1 - mDateTime2).Days;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public static DateTime GetStartDateTransaction(int year, int month, int day)
        {
            var date = new DateTime(year, month, day);
            // The period starts one month before the given date. AddMonths clamps the day, so 31
            // March gives 28 or 29 February.
            return date.AddMonths(-1);
        }

        public static DateTime GetEndDateTransaction(int year, int month, int day)
        {
            var date = new DateTime(year, month, day);
            // The period ends the day before the given date.
            return date.AddDays(-1);
        }

        /// <summary>
        /// الدالة تعيد سنة والشهر على حسب نوع التاريخ
        /// </summary>
        public static void GetYearMonthFromDate(bool isHijri, DateTime gregorianDate, string dateHijri, out int year, out int month)
        {
            // dateHijri is used only when isHijri is true and must start with a four-digit year
            // followed by "/".
            year = isHijri ? Convert.ToInt32(dateHijri.Substring(0, 4)) : gregorianDate.Year;
            // The month is the text between index 5 and the last slash, so it can be one or two
            // digits.
            month = isHijri ? Convert.ToInt32(dateHijri.Substring(5, dateHijri.LastIndexOf("/", StringComparison.Ordinal) - 5)) : gregorianDate.Month;
        }
    }
}
