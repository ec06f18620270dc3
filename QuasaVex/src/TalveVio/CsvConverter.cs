/*
 * Converts a List<string> to one comma-separated string, for example "a" and "b" to "a,b", and
 * hands every other value or target type to the base TypeConverter.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

namespace TalveVio
{
    /// <summary>
    /// Конвертор Csv
    /// </summary>
    public class CsvConverter : TypeConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, System.Type destinationType)
        {
            var stringList = value as List<string>;
            if (destinationType == typeof (string) && stringList != null)
            {
                return string.Join(",", stringList.ToArray());
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
