/*
 * Converts a date string into a spreadsheet serial number and returns the outcome as JSON. The
 * string is parsed against a preferred list of cultures first, then against every culture that
 * offers a Gregorian calendar, and the first culture that parses it wins. The day count from the
 * epoch is adjusted for early dates, then wrapped in an ExcelDetectorResult.
 */
using Newtonsoft.Json;
using System;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;

namespace CSRegFreeComServer
{
    public class ExcelDetectorResult
    {
        public double SerialNumber { get; set; }
        public bool Success { get; set; }
    }

    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("757F8486-68A9-4A6B-A3A4-0AE82BCF0BB3")]
    public class MIVENORExcelDetector: ITGDExcelDetector
    {
        public MIVENORExcelDetector()
        {
        }

        public string StringToSerialNumber(string value, string format, int fmtId)
        {
            var css = new[] { "ja-JP", "en-US", "vi-VN", "zh-CN", "ko-KR" }
                .Select(c => new CultureInfo(c)).ToList();

            var epoch = new DateTime(1899, 12, 30); // 1900 epoch

            // The preferred cultures come before the full list, so an ambiguous input such as
            // "01/02/2024" is read the way ja-JP reads it. They appear again inside GetCultures,
            // but a repeat try changes nothing.
            foreach (var culture in css
                .Concat(CultureInfo.GetCultures(CultureTypes.AllCultures))
                .Where(c =>
                {
                    // If reading a culture's calendars throws, that culture is skipped rather than
                    // ending the search.
                    try
                    {
                        return c.OptionalCalendars.OfType<GregorianCalendar>().Any();
                    }
                    catch
                    {
                        return false;
                    }

                }))
            {
                if (!DateTime.TryParse(value, culture, DateTimeStyles.None, out var dt))
                    continue;

                double serial = (dt - epoch).TotalDays;

                // Shifts the result to the serial scale used here; for example, 2024-01-01 is
                // 45292 days from the epoch and returns 45292. Dates before 1900-03-01 return one less.
                if (serial >= 1 && serial < 61) serial -= 1;

                return JsonConvert.SerializeObject(new ExcelDetectorResult
                {
                    SerialNumber = serial,
                    Success = true
                });
            }

            // No culture parsed the value, so SerialNumber keeps its default of 0 and Success is
            // false.
            return JsonConvert.SerializeObject(new ExcelDetectorResult { Success = false });
        }
    }
}
