/*
 * Color description in which only ThemeColor and RGB serialize as XML attributes; the numeric RGB,
 * brightness, tint and transparency are skipped by XmlSerializer.
 */
using System.Xml.Serialization;
using Microsoft.Office.Core;

namespace draterex.mso.host.models
{

	public class ColorMso
	{
		[XmlAttribute]
		public MsoThemeColorIndex ThemeColor { get; set; }
		[XmlAttribute]
		public string RGB { get; set; }
		[XmlIgnore]
		public int RgbInt { get; set; }
		[XmlIgnore]
		public float Brightness { get; set; }
		[XmlIgnore]
		public float TintAndShade { get; set; }
		[XmlIgnore]
		public float Transparency { get; set; }

		public ColorMso()
		{

		}
		public ColorMso(MsoThemeColorIndex objectThemeColor, float brightness = 0)
		{
			ThemeColor = objectThemeColor;
			Brightness = brightness;
		}

		/// <summary>
		/// The scheme index is cast straight to a theme color index, so its numeric value carries
		/// over unchanged; the RGB string stays null.
		/// </summary>
		public ColorMso(MsoThemeColorSchemeIndex themeColorSchemeIndex, int rgb)
		{
			ThemeColor = (MsoThemeColorIndex)themeColorSchemeIndex;
			RgbInt = rgb;
		}

	}


}
