/*
 * Converts PixColor to and from comma-separated text so TypeConverter-based tooling can read and
 * write colors; ConvertTo's output, such as "255, 0, 0, 255", parses back through ConvertFrom into
 * the same color.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace PixelEngine
{
	public class PixColorConverter : TypeConverter
	{
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			// We can convert from a string type
			if (sourceType == typeof(String))
				return true;

			return base.CanConvertFrom(context, sourceType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value is String)
			{
				string[] s = ((string)value).Split(',');
				// Needs at least four parts, each a number from 0 to 255; otherwise indexing or
				// byte.Parse throws, and any parts after the fourth are ignored.
				return new PixColor(byte.Parse(s[0]), byte.Parse(s[1]), byte.Parse(s[2]), byte.Parse(s[3]));
			}
			return base.ConvertFrom(context, culture, value);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			// We can convert to a string
			if (destinationType == typeof(string) && value is PixColor)
				return value.ToString();

			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
