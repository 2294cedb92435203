using System;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;
namespace PixelEngine
{

	/// <summary>
	/// Defines a specific 32bpp color using red, green and blue components.
	/// Much of this based on the XNA Color class and BaseClasses.Color. 
	/// </summary>
	[Serializable]
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	[TypeConverter(typeof(PixColorConverter))]
	public struct PixColor : ILerpable<PixColor>
	{
		#region Public Fields

		/// <summary>
		/// The field order R, G, B, A, together with the sequential 4-byte layout, fixes the
		/// in-memory byte order.
		/// </summary>
		public byte R;
		public byte G;
		public byte B;
		public byte A;

		public static PixColor White => new PixColor(0xFF, 0xFF, 0xFF, 0xFF);
		public static PixColor Black => new PixColor(0x00, 0x00, 0x00, 0xFF);
		public static PixColor Red => new PixColor(0xFF, 0x00, 0x00, 0xFF);
		public static PixColor Green => new PixColor(0x00, 0xFF, 0x00, 0xFF);
		public static PixColor Blue => new PixColor(0x00, 0x00, 0xFF, 0xFF);
		public static PixColor Yellow => new PixColor(0xFF, 0xFF, 0x00, 0xFF);
		/// <summary>
		/// The three-byte constructor supplies alpha 255.
		/// </summary>
		public static PixColor Orange => new PixColor(0xFF, 0xA5, 0x00);
		public static PixColor Transparent => new PixColor(0, 0, 0, 0);
		#endregion
		#region Public Operators

		public static PixColor operator *(PixColor c, float value)
		{
			// Scales RGB only and leaves A unchanged. Nothing clamps, so value should keep each
			// product within 0 to 255.
			return new PixColor((byte)(c.R * value), (byte)(c.G * value), (byte)(c.B * value), c.A);
		}

		public static PixColor operator *(PixColor c1, PixColor c2)
		{
			// Dividing by 256 rather than 255 means 255 × 255 gives 254, so white times white is
			// just below white.
			return new PixColor((c1.R * c2.R) / 0x100, (c1.G * c2.G) / 0x100, (c1.B * c2.B) / 0x100, (c1.A * c2.A) / 0x100);
		}

		public static bool operator ==(PixColor c1, PixColor c2)
		{
			return c1.R == c2.R && c1.G == c2.G && c1.B == c2.B && c1.A == c2.A;
		}

		public static bool operator !=(PixColor c1, PixColor c2)
		{
			return !(c1 == c2);
		}
		#endregion

		#region Misc.

		/// <summary>
		/// Parses a hex value (Like '#00FF00') into a PixColor
		/// </summary>
		/// <param name="hex"></param>
		/// <returns></returns>
		public static PixColor FromHex(string hex)
		{
			if (!String.IsNullOrEmpty(hex))
			{
				var v = hex.TrimStart('#');

				// Only the six-digit form is read, with alpha set to 255. Empty input, "#FFF" or
				// eight digits return Transparent. Non-hex digits make int.Parse throw.
				if (v.Length == 6)
					return new PixColor(
					  int.Parse(v.Substring(0, 2), NumberStyles.HexNumber),
					  int.Parse(v.Substring(2, 2), NumberStyles.HexNumber),
					  int.Parse(v.Substring(4, 2), NumberStyles.HexNumber));
			}
			return Transparent;
		}

		public static PixColor FromNonPremultiplied(PixColor c)
		{
			// Premultiplies by alpha. R 200 at A 128 becomes 100.
			float alpha = c.A / 255.0f;
			return new PixColor((byte)(c.R * alpha), (byte)(c.G * alpha), (byte)(c.B * alpha), c.A);
		}
		public static PixColor FromHSV(double h, double s, double v)
		{
			double r = 0, g = 0, b = 0;

			if (s == 0)
			{
				r = v;
				g = v;
				b = v;
			}
			else
			{
				// h is in degrees within [0, 360). Any i outside 0 to 5 matches no case and leaves
				// r, g, b at 0.
				var hValue = h / 60;
				var i = (int)Math.Floor(hValue);
				var f = hValue - i;
				var p = v * (1 - s);
				var q = v * (1 - s * f);
				var t = v * (1 - s * (1 - f));

				switch (i)
				{
					case 0:
						r = v;
						g = t;
						b = p;
						break;
					case 1:
						r = q;
						g = v;
						b = p;
						break;
					case 2:
						r = p;
						g = v;
						b = t;
						break;
					case 3:
						r = p;
						g = q;
						b = v;
						break;
					case 4:
						r = t;
						g = p;
						b = v;
						break;
					case 5:
						r = v;
						g = p;
						b = q;
						break;
				}
			}

			// The float constructor multiplies by 255 and truncates, so v 0.5 gives 127.
			return new PixColor((float)r, (float)g, (float)b);
		}
		public static PixColor FromLinear(Vector3 linear)
		{
			return new PixColor(PixUtil.Saturate(FromLinear(linear.X)), PixUtil.Saturate(FromLinear(linear.Y)), PixUtil.Saturate(FromLinear(linear.Z)));
		}


		#endregion

		#region Constructors
		/// <summary>
		/// A color specified by raw 8-bit components
		/// </summary>
		public PixColor(byte r, byte g, byte b) : this(r, g, b, ( byte ) 0xff)
		{
		}

		/// <summary>
		/// A color specified by raw 8-bit components
		/// </summary>
		public PixColor(byte r, byte g, byte b, byte a)
		{
			R = r;
			G = g;
			B = b;
			A = a;
		}

		/// <summary>
		/// A color specified by raw integer components
		/// </summary>
		public PixColor(int r, int g, int b) : this(r, g, b, 0xff)
		{
		}

		/// <summary>
		/// A color specified by raw integer components
		/// </summary>
		public PixColor(int r, int g, int b, int a)
		{
			// The casts keep only the low 8 bits in the default unchecked context, so 256 becomes
			// 0 and 300 becomes 44.
			R = ( byte ) r;
			G = ( byte ) g;
			B = ( byte ) b;
			A = ( byte ) a;
		}



		public PixColor(float r, float g, float b) : this(r, g, b, 1.0f)
		{
		}

		public PixColor(float r, float g, float b, float a)
		{
			// Truncates toward zero. Inputs are expected in 0 to 1, because nothing clamps them.
			R = ( byte ) (r * 255);
			G = ( byte ) (g * 255);
			B = ( byte ) (b * 255);
			A = ( byte ) (a * 255);
		}
		public PixColor(Vector3 colorVector) : this(colorVector.X, colorVector.Y, colorVector.Z)
		{
		}

		#endregion
		#region Public Methods

		public static PixColor Parse(string colorString)
		{
			// Expects exactly four comma-separated byte values, R,G,B,A. byte.Parse accepts
			// surrounding spaces, so ToString output parses back. Fewer parts throw
			// IndexOutOfRangeException.
			var parts = colorString.Split(',');
			return new PixColor(byte.Parse(parts[0]), byte.Parse(parts[1]), byte.Parse(parts[2]), byte.Parse(parts[3]));
		}

		/// <summary>
		/// Performs a linear interpolation between two colors.
		/// </summary>
		/// <param name="color1">Source color.</param>
		/// <param name="color2">Destination color.</param>
		/// <param name="lerp">Interpolation weighting factor.</param>
		public static PixColor Lerp(PixColor color1, PixColor color2, float lerp)
		{
			return new PixColor(
					(int) PixUtil.Lerp(color1.R, color2.R, lerp),
					(int) PixUtil.Lerp(color1.G, color2.G, lerp),
					(int) PixUtil.Lerp(color1.B, color2.B, lerp),
					(int) PixUtil.Lerp(color1.A, color2.A, lerp)
					);
		}

		/// <summary>
		/// Performs a linear interpolation between two colors. Produces a more continuous color spectrum in cases where hues are weighted heavily in one direction
		/// </summary>
		public static PixColor HSVLerp(PixColor color1, PixColor color2, float lerp)
		{
			float h1, s1, v1, h2, s2, v2;

			color1.GetHSV(out h1, out s1, out v1);
			color2.GetHSV(out h2, out s2, out v2);

			// GetHSV returns hue in 0 to 1, but FromHSV takes degrees, hence the × 360. Hue is not
			// wrapped, so going from 0.9 to 0.1 passes through 0.5.
			return PixColor.FromHSV(PixUtil.Lerp(h1, h2, lerp) * 360,
									PixUtil.Lerp(s1, s2, lerp),
									PixUtil.Lerp(v1, v2, lerp));
		}

		/// <summary>
		/// Blends a source color over a destination color using the source color's alpha
		/// </summary>
		public static PixColor Blend(PixColor srcColor, PixColor destColor)
		{
			float alpha = srcColor.A / 255f;
			float invAlpha = 1 - alpha;

			// Result alpha is src plus the uncovered share of dest. Src A 128 over dest A 255
			// gives 128 + 127 = 255.
			return new PixColor(
					(byte)(srcColor.R * alpha + destColor.R * invAlpha),
					(byte)(srcColor.G * alpha + destColor.G * invAlpha),
					(byte)(srcColor.B * alpha + destColor.B * invAlpha),
					(byte)(srcColor.A + destColor.A * invAlpha));
		}

		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		/// <returns>
		/// A string that represents the current object.
		/// </returns>
		public override string ToString()
		{
			return R.ToString() + ", " + G.ToString() + ", " + B.ToString() + ", " + A.ToString();
		}

		/// <summary>
		/// Gets the hash code of this color.
		/// </summary>
		/// <returns>
		/// Hash code of this color.
		/// </returns>
		public override int GetHashCode()
		{
			return R | (G << 8) | (B << 16) | (G << 24) | A;
		}
		#endregion

		#region Public Methods
		public PixColor LerpTo(PixColor end, float lerp)
		{
			return PixColor.Lerp(this, end, lerp);
		}
		public PixColor MultiplyAlpha(float alpha)
		{
			return new PixColor(this.R, this.G, this.B, (byte)(this.A * alpha));
		}


		public void GetHSV(out float h, out float s, out float v)
		{
			float r = R / 255f;
			float g = G / 255f;
			float b = B / 255f;

			var min = Math.Min(r, Math.Min(g, b));
			var max = Math.Max(r, Math.Max(g, b));
			var delta = max - min;

			// value is our max color
			v = max;

			// saturation is percent of max
			if (delta == 0)
				s = 0;
			else
				s = delta / max;

			// hue is the fraction of the color wheel, 0-1
			if (delta == 0)
				h = 0;
			else
			{
				// Each channel's distance from max is normalised by delta and shifted by half a
				// delta, so the differences below land in sixths of the wheel.
				float deltaR = (((max - r) / 6.0f) + (delta / 2.0f)) / delta;
				float deltaG = (((max - g) / 6.0f) + (delta / 2.0f)) / delta;
				float deltaB = (((max - b) / 6.0f) + (delta / 2.0f)) / delta;

				if (r == max)
					h = deltaB - deltaG;
				else if (g == max)
					h = (1.0f / 3) + deltaR - deltaB;
				else
					h = (2.0f / 3) + deltaG - deltaR;

				// Brings the hue back into 0 to 1 after the sector offsets.
				if (h < 0)
					h += 1;
				if (h > 1)
					h -= 1;
			}
		}

		public Vector3 ToVector3()
		{
			return new Vector3(R / 255.0f, G / 255.0f, B / 255.0f);
		}
		static float ToLinear(float value)
		{
			// From http://http.developer.nvidia.com/GPUGems3/gpugems3_ch24.html
			if (value <= 0.04045)
				return value / 12.92f;
			// The sRGB decode curve. It is linear below 0.04045 and a 2.4 power above.
			return (float)Math.Pow((value + 0.055f) / 1.055f, 2.4f);
		}
		static float FromLinear(float value)
		{
			// From https://learnopengl.com/Advanced-Lighting/Gamma-Correction
			if (value < 0.0031308f)
				return 12.92f * value;
			// 0.41666 approximates 1/2.4, which makes this the inverse of ToLinear.
			return 1.055f * (float)Math.Pow(value, 0.41666f) - 0.055f;
		}
		public static Vector3 Vector3ToLinear(Vector3 value)
		{
			return new Vector3(ToLinear(value.X), ToLinear(value.Y), ToLinear(value.Z));
		}
		public static Vector3 Vector3FromLinear(Vector3 value)
		{
			return new Vector3(FromLinear(value.X), FromLinear(value.Y), FromLinear(value.Z));
		}

		public Vector3 ToLinearVector3()
		{
			return new Vector3(ToLinear(R / 255.0f), ToLinear(G / 255.0f), ToLinear(B / 255.0f));
		}


		/// <summary>
		/// Converts this PixColor to a Vector4
		/// </summary>
		public Vector4 ToVector4()
		{
			return new Vector4(R / 255.0f, G / 255.0f, B / 255.0f, A / 255.0f);
		}

		public Microsoft.Xna.Framework.Color ToNativeColor()
		{
			float alpha = A / 255.0f;
			// Premultiplied for MonoGame's default AlphaBlend state. R 200 at A 128 is sent as
			// 100.
			return new Microsoft.Xna.Framework.Color((byte)(R * alpha), (byte)(G * alpha), (byte)(B * alpha), A);
		}
		#endregion
	}
}
