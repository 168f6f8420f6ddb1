// Stands in for ThinkGeo Map Suite (ThinkGeo.MapSuite.WpfDesktopEdition): the map control and its overlays.
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using ThinkGeo.MapSuite.Core;

namespace ThinkGeo.MapSuite.WpfDesktopEdition
{
   public class WpfMap : ContentControl
   {
      public GeographyUnit MapUnit { get; set; }

      public ZoomLevelSet ZoomLevelSet { get; set; }

      public BackgroundOverlay BackgroundOverlay { get; } = new BackgroundOverlay();

      public GeoCollection<InteractiveOverlay> InteractiveOverlays { get; } = new GeoCollection<InteractiveOverlay>();

      public RectangleShape CurrentExtent { get; set; }

      /// <summary>
      /// Neither MinimumScale nor ZoomLevelSet is read in this stub, unlike Map Suite, which uses
      /// them when zooming.
      /// </summary>
      public double MinimumScale { get; set; }

      /// <summary>Draws the background and then each overlay in order into a bitmap of the control's size, and shows it.</summary>
      public void Refresh()
      {
         Bitmap bitmap = new Bitmap((int)ActualWidth, (int)ActualHeight);
         PrinterGeoCanvas canvas = new PrinterGeoCanvas { DrawingArea = new RectangleF(0, 0, bitmap.Width, bitmap.Height) };
         canvas.BeginDrawing(bitmap, CurrentExtent, MapUnit);
         canvas.Clear(BackgroundOverlay.BackgroundBrush);
         foreach (InteractiveOverlay overlay in InteractiveOverlays)
         {
            overlay.Draw(canvas);
         }
         canvas.Flush();

         MemoryStream png = new MemoryStream();
         bitmap.Save(png, ImageFormat.Png);
         png.Position = 0;
         Content = new System.Windows.Controls.Image { Source = BitmapFrame.Create(png) };
      }
   }

   public class BackgroundOverlay
   {
      public GeoSolidBrush BackgroundBrush { get; set; } = new GeoSolidBrush(new GeoColor(255, 255, 255, 255));
   }

   public abstract class InteractiveOverlay
   {
      internal abstract void Draw(GeoCanvas canvas);
   }

   public class PrinterInteractiveOverlay : InteractiveOverlay
   {
      public GeoCollection<PrinterLayer> PrinterLayers { get; } = new GeoCollection<PrinterLayer>();

      internal override void Draw(GeoCanvas canvas)
      {
         foreach (PrinterLayer printerLayer in PrinterLayers)
         {
            printerLayer.Draw(canvas, new Collection<SimpleCandidate>());
         }
      }
   }
}
