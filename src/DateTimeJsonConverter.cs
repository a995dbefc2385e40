/*
 * Newtonsoft converter that writes dates as date-only text and reads them from date-and-time text.
 */
using System;
using Newtonsoft.Json;

namespace ApiMercos
{
    public class DateTimeJsonConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value is DateTime)
            {
                var dt = (DateTime)value;
                writer.WriteValue(string.Format("{0:yyyy-MM-dd}", dt));
            }
            else
            {
                throw new Exception("Expected date object value.");
            }
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var value = (string)reader.Value;
            // Reading accepts only the exact pattern with seconds, so a date-only string like the
            // ones this converter writes throws FormatException.
            var dt = DateTime.ParseExact(value, "yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
            return dt;
        }

        public override bool CanConvert(Type objectType)
        {
            // Accepts every type, so the members it applies to depend on where it is attached.
            return true;
        }
    }
}
