// Stands in for ThinkGeo Map Suite (ThinkGeo.MapSuite.Core): the canvas that the layers draw on, painted with System.Drawing.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using NetTopologySuite.Geometries;

namespace ThinkGeo.MapSuite.Core
{
   /// <summary>
   /// Maps a world extent onto the DrawingArea with one scale for both axes, centred, y up. What is drawn between
   /// BeginDrawing and Flush is painted onto a Bitmap at Flush, or on each PrintPage of a PrintDocument.
   /// </summary>
   public abstract class GeoCanvas
   {
      private readonly List<Action<Graphics>> drawings = new List<Action<Graphics>>();
      private object nativeImage;
      private RectangleShape worldExtent;
      private double pixelsPerPoint;

      public RectangleF DrawingArea { get; set; }

      public void BeginDrawing(object nativeImage, RectangleShape worldExtent, GeographyUnit drawingMapUnit)
      {
         this.nativeImage = nativeImage;
         this.worldExtent = worldExtent;
         pixelsPerPoint = GetScale() / PrinterHelper.GetPointsPerGeographyUnit(drawingMapUnit);
         drawings.Clear();
      }

      public void Clear(GeoSolidBrush fillBrush)
      {
         Color color = ToColor(fillBrush.Color);
         drawings.Add(graphics => graphics.Clear(color));
      }

      public void Flush()
      {
         Action<Graphics>[] page = drawings.ToArray();
         if (nativeImage is PrintDocument document)
         {
            document.PrintPage += (sender, e) => Array.ForEach(page, draw => draw(e.Graphics));
         }
         else
         {
            using (Graphics graphics = Graphics.FromImage((Image)nativeImage))
            {
               Array.ForEach(page, draw => draw(graphics));
            }
         }
      }

      internal void DrawArea(RectangleShape rectangle, AreaStyle style)
      {
         RectangleF area = ToScreen(rectangle);
         if (style.FillSolidBrush != null)
         {
            Brush brush = new SolidBrush(ToColor(style.FillSolidBrush.Color));
            drawings.Add(graphics => graphics.FillRectangle(brush, area));
         }
         if (style.OutlinePen != null)
         {
            Pen pen = ToPen(style.OutlinePen);
            drawings.Add(graphics => graphics.DrawRectangle(pen, area.X, area.Y, area.Width, area.Height));
         }
      }

      internal void DrawLine(Coordinate[] points, LineStyle style)
      {
         Pen pen = ToPen(style.OuterPen);
         PointF[] line = points.Select(point => ToScreen(point.X, point.Y)).ToArray();
         drawings.Add(graphics => graphics.DrawLines(pen, line));
      }

      internal void DrawText(TextStyle style, double left, double top)
      {
         Font font = new Font(style.Font.Name, (float)(style.Font.Size * pixelsPerPoint), GraphicsUnit.World);
         Brush brush = new SolidBrush(ToColor(style.Brush.Color));
         PointF upperLeft = ToScreen(left, top);
         drawings.Add(graphics => graphics.DrawString(style.Text, font, brush, upperLeft));
      }

      /// <summary>Draws with the extent fitted into the position, clipped to it.</summary>
      internal void DrawInside(RectangleShape position, RectangleShape extent, Action draw)
      {
         RectangleF outerArea = DrawingArea, area = ToScreen(position);
         RectangleShape outerExtent = worldExtent;
         drawings.Add(graphics => graphics.SetClip(area));
         DrawingArea = area;
         worldExtent = extent;
         draw();
         DrawingArea = outerArea;
         worldExtent = outerExtent;
         drawings.Add(graphics => graphics.ResetClip());
      }

      private double GetScale()
      {
         return Math.Min(DrawingArea.Width / worldExtent.Width, DrawingArea.Height / worldExtent.Height);
      }

      private PointF ToScreen(double x, double y)
      {
         PointShape center = worldExtent.GetCenterPoint();
         double scale = GetScale();
         return new PointF((float)(DrawingArea.X + DrawingArea.Width / 2 + (x - center.X) * scale),
                           (float)(DrawingArea.Y + DrawingArea.Height / 2 - (y - center.Y) * scale));
      }

      private RectangleF ToScreen(RectangleShape rectangle)
      {
         PointF upperLeft = ToScreen(rectangle.MinX, rectangle.MaxY);
         PointF lowerRight = ToScreen(rectangle.MaxX, rectangle.MinY);
         return RectangleF.FromLTRB(upperLeft.X, upperLeft.Y, lowerRight.X, lowerRight.Y);
      }

      private Pen ToPen(GeoPen pen)
      {
         return new Pen(ToColor(pen.Color), (float)(pen.Width * pixelsPerPoint));
      }

      private static Color ToColor(GeoColor color)
      {
         return Color.FromArgb(color.A, color.R, color.G, color.B);
      }
   }

   /// <summary>The canvas that PrintWin hands its PrintDocument, and that WpfMap hands its bitmap.</summary>
   public class PrinterGeoCanvas : GeoCanvas
   {
   }
}
