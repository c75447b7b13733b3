using System;
using System.Runtime.InteropServices;

namespace MelraRex
{
	/// <summary>
	/// Picture quality of the exported images: Medium and High draw them at twice the size.
	/// </summary>
	public enum picQuality
	{
		Default,
		Medium,
		High
	}

	/// <summary>
	/// Target screen size handed to SWFLib.InitSWF.
	/// </summary>
	public enum ScreenSize
	{
		Size720x540
	}

	/// <summary>
	/// One line of text on the movie, marshalled to SWFLib (InsertShape takes an array of them).
	/// Positions and sizes are in points; Color is PowerPoint's RGB value.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
	public struct TextInfo
	{
		public string Text;
		public string FontName;
		public int X;
		public int Y;
		public int Width;
		public int Height;
		public int Size;
		public int Color;
		public int Bold;
		public int Italic;
		public int Underline;
		public float Rotation;

		public TextInfo(string text, string fontName, float x, float y, float width, float height,
			float size, int color, bool bold, bool italic, bool underline, float rotation)
		{
			Text = text;
			FontName = fontName;
			X = Convert.ToInt32(x);
			Y = Convert.ToInt32(y);
			Width = Convert.ToInt32(width);
			Height = Convert.ToInt32(height);
			Size = Convert.ToInt32(size);
			Color = color;
			Bold = bold ? 1 : 0;
			Italic = italic ? 1 : 0;
			Underline = underline ? 1 : 0;
			Rotation = rotation;
		}
	}

	/// <summary>
	/// A single line handed to SWFLib.InsertText by reference.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
	public class TextInf
	{
		public TextInfo Line;
	}

	/// <summary>
	/// The movie's size in points, handed to SWFLib.InitSWF.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public class MovieInfo
	{
		public int Width;
		public int Height;
	}
}
