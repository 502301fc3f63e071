/*
 * Snapshot of an Office color, copied from a PowerPoint shape fill or a color format object, with
 * a semicolon-separated text form. ToString writes Type, RGB, ObjectThemeColor and TintAndShade,
 * and Parse reads those same four back, so Transparency and Brightness are lost in the round trip.
 */
using Microsoft.Office.Core;
using System;
using System.Diagnostics;
using System.Linq;
using draterex.utils.data;
using draterex.utils.dynamic;
using draterex.utils.text;

namespace draterex.mso.host.models
{
	public class FormatColor
	{
		public MsoColorType Type { get; set; }
		public int RGB { get; set; }
		public MsoThemeColorIndex ObjectThemeColor { get; set; }
		public float TintAndShade { get; set; }
		public float Transparency { get; set; }
		public float Brightness { get; set; }

		public FormatColor()
		{

		}
		/// <summary>
		/// Copies only the fill's foreground RGB and its transparency; Type, theme color, tint and
		/// brightness keep their defaults.
		/// </summary>
		public FormatColor(Microsoft.Office.Interop.PowerPoint.Shape shape)
		{
			Debug.Assert(shape != null);
			RGB = shape.Fill.ForeColor.RGB;
			Transparency = shape.Fill.Transparency;
		}
		public FormatColor(ColorFormat colorFormat)
		{
			Type = colorFormat.Type;
			RGB = colorFormat.RGB;
			ObjectThemeColor = colorFormat.ObjectThemeColor;
			TintAndShade = colorFormat.TintAndShade;
			Brightness = colorFormat.Brightness;
		}
		/// <summary>
		/// Unlike the Core ColorFormat overload, Brightness is not copied here and stays 0.
		/// </summary>
		public FormatColor(Microsoft.Office.Interop.PowerPoint.ColorFormat color)
		{
			Type = color.Type;
			RGB = color.RGB;
			ObjectThemeColor = color.ObjectThemeColor;
			TintAndShade = color.TintAndShade;
		}

		public static FormatColor Parse(string color)
		{
			string[] c = color.Split(';');
			// Exactly four parts, each passing HasValue, are required, such as text produced by
			// ToString; any other input returns null.
			if (c.Length == 4 && c.All(p => p.HasValue()))
			{
				return new FormatColor()
				{
					Type = c[0].ToEnum<MsoColorType>(),
					RGB = c[1].TryInt(),
					ObjectThemeColor = c[2].ToEnum<MsoThemeColorIndex>(),
					TintAndShade = c[3].TrySingle()
				};
			}
			return null;
		}
		public override string ToString()
		{
			return string.Format("{0};{1};{2};{3}", Type, RGB, ObjectThemeColor, TintAndShade);
		}
	}
}
