/*
 * Answers questions about the current thread's UI culture and shifts dates into Thai Buddhist year
 * numbering when that calendar is in use.
 */
using System;
using System.Threading;
using System.Globalization;

namespace Zalvitec.ixleVan.Localization
{
    public class LanguageUtilities
    {
        //bug 212629 - added japanese as a spin on how dates get converged
        public static bool isJapaneseOrChinese()
        {
            const string japanese = "ja";
            const string chinese = "zh";
            // A null language name is treated as empty, so the result is false rather than an
            // exception.
            string twoLetterISOLanguageName = (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName ?? "").ToLower();
            bool isValid = twoLetterISOLanguageName == japanese || twoLetterISOLanguageName == chinese;
            return isValid;
        }
        public static bool IsJapanese()
        {
            const string japanese = "ja";
            string twoLetterISOLanguageName = (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName ?? "").ToLower();
            bool isValid = twoLetterISOLanguageName == japanese;
            return isValid;
        }

        public static DateTime ConvertGregorianToLocal(DateTime date, System.Globalization.Calendar calendar)
        {
            if (calendar is System.Globalization.ThaiBuddhistCalendar)
            {
                // The offset is today's Thai Buddhist year minus today's Gregorian year, so a 2020
                // date becomes 2563; any other calendar returns the date unchanged.
                DateTime now = DateTime.Now;
                int gregorianYear = new System.Globalization.
                    ThaiBuddhistCalendar().GetYear(now);
                return date.AddYears(gregorianYear - now.Year);
            }
            return date;
        }

        public static DateTime ConvertGregorianToLocal(DateTime date)
        {
            // Uses the UI culture's calendar, not the formatting culture's.
            return ConvertGregorianToLocal(date, Thread.CurrentThread.CurrentUICulture.Calendar);
        }
    }
}
