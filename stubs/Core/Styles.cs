// Stands in for ThinkGeo Map Suite (ThinkGeo.MapSuite.Core): the colours, brushes, pens, fonts, styles and legend items that PrintWin sets.
using System.Collections.ObjectModel;

namespace ThinkGeo.MapSuite.Core
{
   public class GeoColor
   {
      public GeoColor(int alpha, int red, int green, int blue)
      {
         A = alpha;
         R = red;
         G = green;
         B = blue;
      }

      public int A { get; }

      public int R { get; }

      public int G { get; }

      public int B { get; }

      public static GeoColor FromArgb(int alpha, GeoColor color)
      {
         return new GeoColor(alpha, color.R, color.G, color.B);
      }

      public static class StandardColors
      {
         public static readonly GeoColor Black = new GeoColor(255, 0, 0, 0);
         public static readonly GeoColor Green = new GeoColor(255, 0, 128, 0);
         public static readonly GeoColor LightGray = new GeoColor(255, 211, 211, 211);
         public static readonly GeoColor WhiteSmoke = new GeoColor(255, 245, 245, 245);
      }

      public static class SimpleColors
      {
         public static readonly GeoColor Black = StandardColors.Black;
         public static readonly GeoColor Red = new GeoColor(255, 255, 0, 0);
         public static readonly GeoColor Transparent = new GeoColor(0, 255, 255, 255);
      }
   }

   public class GeoSolidBrush
   {
      internal readonly GeoColor Color;

      public GeoSolidBrush(GeoColor color)
      {
         Color = color;
      }
   }

   /// <summary>A pen whose width is in printer points.</summary>
   public class GeoPen
   {
      internal readonly GeoColor Color;
      internal readonly float Width;

      public GeoPen(GeoColor color, float width)
      {
         Color = color;
         Width = width;
      }
   }

   public class GeoFont
   {
      internal readonly string Name;
      internal readonly float Size;

      public GeoFont(string fontName, float size)
      {
         Name = fontName;
         Size = size;
      }
   }

   public class AreaStyle
   {
      internal GeoPen OutlinePen;
      internal GeoSolidBrush FillSolidBrush;

      public AreaStyle(GeoPen outlinePen)
      {
         OutlinePen = outlinePen;
      }

      public AreaStyle(GeoSolidBrush fillSolidBrush)
      {
         FillSolidBrush = fillSolidBrush;
      }
   }

   public static class AreaStyles
   {
      public static AreaStyle CreateSimpleAreaStyle(GeoColor fillColor, GeoColor outlineColor, int outlineWidth)
      {
         return new AreaStyle(new GeoPen(outlineColor, outlineWidth)) { FillSolidBrush = new GeoSolidBrush(fillColor) };
      }
   }

   public enum LineDashStyle
   {
      Solid
   }

   public class LineStyle
   {
      internal readonly GeoPen OuterPen;

      internal LineStyle(GeoPen outerPen)
      {
         OuterPen = outerPen;
      }
   }

   public static class LineStyles
   {
      /// <summary>A solid line with flat caps, the only kind that PrintWin asks for.</summary>
      public static LineStyle CreateSimpleLineStyle(GeoColor color, float width, LineDashStyle dashStyle, bool roundCap)
      {
         // The dash style and the round cap are ignored here, whereas ThinkGeo applies them to the
         // line's pen.
         return new LineStyle(new GeoPen(color, width));
      }
   }

   public class TextStyle
   {
      internal readonly string Text;
      internal readonly GeoFont Font;
      internal readonly GeoSolidBrush Brush;

      public TextStyle(string text, GeoFont font, GeoSolidBrush brush)
      {
         Text = text;
         Font = font;
         Brush = brush;
      }
   }

   public class LegendItem
   {
      public AreaStyle ImageStyle { get; set; }

      public TextStyle TextStyle { get; set; }
   }

   public class LegendAdornmentLayer
   {
      public double Height { get; set; }

      public Collection<LegendItem> LegendItems { get; } = new Collection<LegendItem>();
   }
}
