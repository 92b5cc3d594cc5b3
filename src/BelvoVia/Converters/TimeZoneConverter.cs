/*
 * Converts a DateTime to the device's local time zone, using the daylight-saving flag in the JSON
 * text stored in Utility.ServerDatetime to decide whether to subtract an extra hour.
 */
using BelvoVia.Helper;
using Newtonsoft.Json.Linq;
using System;
using System.Threading.Tasks;
using static System.TimeZoneInfo;

namespace BelvoVia.Converters
{
    public interface ITimeZoneConverter
    {
        Task<DateTime> ConvertDateTime(DateTime dateTime);
    }

    public class TimeZoneConverter : ITimeZoneConverter
    {
        public async Task<DateTime> ConvertDateTime(DateTime dateTime)
        {
            DateTime newDateTime = dateTime;
            // With no stored server text, or with JSON that lacks isDaylightSavingTime, the input
            // is returned unchanged; invalid JSON makes Parse throw.
            if (Utility.ServerDatetime != null)
            {
                var isDaylightSavingTime = Local.IsDaylightSavingTime(dateTime);
                var datetimeModel = JObject.Parse(Utility.ServerDatetime);
                if (datetimeModel["isDaylightSavingTime"] != null)
                {
                    bool serverDaylightSavingTime = (bool)datetimeModel["isDaylightSavingTime"];
                    // Only when the device observes daylight saving for this date but the server
                    // reports it does not, an hour is removed after conversion: a converted 15:00
                    // becomes 14:00.
                    if (!serverDaylightSavingTime && isDaylightSavingTime)
                    {
                        newDateTime = await Task.FromResult(ConvertTime(dateTime, Local));
                        newDateTime = newDateTime.AddHours(-1);
                    }
                    else
                    {
                        newDateTime = await Task.FromResult(ConvertTime(dateTime, Local));
                    }
                }
            }
            return newDateTime;
        }
    }
}
