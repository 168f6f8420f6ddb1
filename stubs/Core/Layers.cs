// Stands in for ThinkGeo Map Suite (ThinkGeo.MapSuite.Core): the zoom levels, the shapefile layer and the printer layers that PrintWin lays out.
using System;
using System.Collections.ObjectModel;
using NetTopologySuite.Geometries;
using NetTopologySuite.IO.Esri;

namespace ThinkGeo.MapSuite.Core
{
   public class SimpleCandidate
   {
   }

   public enum ApplyUntilZoomLevel
   {
      Level20
   }

   public class ZoomLevel
   {
      public double Scale { get; internal set; }

      public ApplyUntilZoomLevel ApplyUntilZoomLevel { get; set; }

      public Collection<LineStyle> CustomStyles { get; } = new Collection<LineStyle>();
   }

   public class ZoomLevelSet
   {
      public ZoomLevel ZoomLevel01 { get; } = new ZoomLevel();

      public ZoomLevel ZoomLevel20 { get; } = new ZoomLevel();
   }

   public class PrinterZoomLevelSet : ZoomLevelSet
   {
      public PrinterZoomLevelSet(GeographyUnit mapUnit, double printerPointsPerUnit)
      {
         // At zoom level 01 one printer point shows one map unit; each level after it halves the scale.
         ZoomLevel01.Scale = printerPointsPerUnit;
         ZoomLevel20.Scale = printerPointsPerUnit / Math.Pow(2, 19);
      }
   }

   public static class PrinterHelper
   {
      internal const double MetersPerInch = 0.0254;

      public static double GetPointsPerGeographyUnit(GeographyUnit unit)
      {
         // The unit argument is ignored, so every unit gives the points in one metre, whereas the
         // ThinkGeo helper gives a different count for each geography unit.
         return 72 / MetersPerInch;
      }
   }

   public abstract class Layer
   {
      public virtual void Open()
      {
         // Only a layer that reads data has something to open.
      }

      public virtual void Close()
      {
         // Only a layer that reads data has something to close.
      }

      public abstract void Draw(GeoCanvas canvas, Collection<SimpleCandidate> labelsInAllLayers);
   }

   public class ShapeFileFeatureLayer : Layer
   {
      private readonly string shapePathFileName;
      private Geometry[] lines;

      public ShapeFileFeatureLayer(string shapePathFileName)
      {
         this.shapePathFileName = shapePathFileName;
      }

      public ZoomLevelSet ZoomLevelSet { get; } = new ZoomLevelSet();

      public override void Open()
      {
         lines = Shapefile.ReadAllGeometries(shapePathFileName);
      }

      public override void Close()
      {
         lines = null;
      }

      public RectangleShape GetBoundingBox()
      {
         Envelope extent = new GeometryCollection(lines).EnvelopeInternal;
         return new RectangleShape(extent.MinX, extent.MinY, extent.MaxX, extent.MaxY);
      }

      public override void Draw(GeoCanvas canvas, Collection<SimpleCandidate> labelsInAllLayers)
      {
         foreach (Geometry line in lines)
         {
            for (int part = 0; part < line.NumGeometries; part++)
            {
               // Only the first zoom level's styles are drawn, whatever the scale, whereas
               // ThinkGeo draws with the zoom level that matches the current scale.
               foreach (LineStyle style in ZoomLevelSet.ZoomLevel01.CustomStyles)
               {
                  canvas.DrawLine(line.GetGeometryN(part).Coordinates, style);
               }
            }
         }
      }
   }

   public enum PrinterPageSize
   {
      AnsiA,
      AnsiB,
      AnsiC,
      AnsiD,
      AnsiE,
      Custom
   }

   public enum PrinterOrientation
   {
      Portrait,
      Landscape
   }

   /// <summary>A layer placed on the page, relative to the page's centre at (0,0), y up.</summary>
   public abstract class PrinterLayer : Layer
   {
      private RectangleShape position;

      public bool IsDrawing { get; set; }

      public void SetPosition(double width, double height, double centerX, double centerY, PrintingUnit unit)
      {
         // The unit is ignored and the numbers are kept as given, whereas ThinkGeo reads them in
         // that printing unit.
         position = RectangleShape.Around(centerX, centerY, width, height);
      }

      public virtual RectangleShape GetPosition(PrintingUnit unit)
      {
         // The unit is ignored here too: the stored numbers come back unchanged, whereas ThinkGeo
         // converts the position into the unit asked for.
         return position;
      }

      /// <summary>The position in the map unit, metres.</summary>
      public RectangleShape GetPosition()
      {
         RectangleShape inches = GetPosition(PrintingUnit.Inch);
         double meters = PrinterHelper.MetersPerInch;
         return new RectangleShape(inches.MinX * meters, inches.MinY * meters, inches.MaxX * meters, inches.MaxY * meters);
      }

      public RectangleShape GetBoundingBox()
      {
         return GetPosition();
      }
   }

   public class PagePrinterLayer : PrinterLayer
   {
      public PagePrinterLayer(PrinterPageSize pageSize, PrinterOrientation orientation)
      {
         PageSize = pageSize;
         Orientation = orientation;
      }

      public PrinterPageSize PageSize { get; }

      public PrinterOrientation Orientation { get; }

      /// <summary>The width of a Custom page, in hundredths of an inch.</summary>
      public double CustomWidth { get; set; }

      public double CustomHeight { get; set; }

      public override RectangleShape GetPosition(PrintingUnit unit)
      {
         // Width and height of each page size in portrait, in inches; landscape swaps them.
         double[] sizes = { 8.5, 11, 11, 17, 17, 22, 22, 34, 34, 44, CustomWidth / 100, CustomHeight / 100 };
         int width = (int)PageSize * 2 + (int)Orientation;
         return RectangleShape.Around(0, 0, sizes[width], sizes[width ^ 1]);
      }

      public override void Draw(GeoCanvas canvas, Collection<SimpleCandidate> labelsInAllLayers)
      {
         canvas.DrawArea(GetPosition(), AreaStyles.CreateSimpleAreaStyle(new GeoColor(255, 255, 255, 255), GeoColor.StandardColors.Black, 1));
      }
   }

   public class MapPrinterLayer : PrinterLayer
   {
      public GeographyUnit MapUnit { get; set; }

      public AreaStyle BackgroundMask { get; set; }

      public RectangleShape MapExtent { get; set; }

      public Collection<Layer> Layers { get; } = new Collection<Layer>();

      public override void Draw(GeoCanvas canvas, Collection<SimpleCandidate> labelsInAllLayers)
      {
         canvas.DrawArea(GetPosition(), BackgroundMask);
         canvas.DrawInside(GetPosition(), MapExtent, () =>
         {
            foreach (Layer layer in Layers)
            {
               layer.Open();
               layer.Draw(canvas, labelsInAllLayers);
               layer.Close();
            }
         });
      }
   }

   public class LegendPrinterLayer : PrinterLayer
   {
      private readonly LegendAdornmentLayer legendAdornmentLayer;

      public LegendPrinterLayer(LegendAdornmentLayer legendAdornmentLayer)
      {
         this.legendAdornmentLayer = legendAdornmentLayer;
      }

      public AreaStyle BackgroundMask { get; set; }

      public override void Draw(GeoCanvas canvas, Collection<SimpleCandidate> labelsInAllLayers)
      {
         RectangleShape position = GetPosition();
         canvas.DrawArea(position, BackgroundMask);

         // One row of 20 points an item, from the top: a 12 point swatch 4 points in, its text 20 points in.
         double point = 1 / PrinterHelper.GetPointsPerGeographyUnit(GeographyUnit.Meter);
         double top = position.MaxY - 4 * point;
         foreach (LegendItem item in legendAdornmentLayer.LegendItems)
         {
            canvas.DrawArea(new RectangleShape(position.MinX + 4 * point, top - 12 * point, position.MinX + 16 * point, top), item.ImageStyle);
            canvas.DrawText(item.TextStyle, position.MinX + 20 * point, top);
            top -= 20 * point;
         }
      }
   }
}
