using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Controls;
using ThinkGeo.MapSuite.Core;
using ThinkGeo.MapSuite.WpfDesktopEdition;
using Color = System.Drawing.Color;
using PrintPreviewDialog = System.Windows.Forms.PrintPreviewDialog;
using SimpleCandidate = ThinkGeo.MapSuite.Core.SimpleCandidate;

namespace HelloWorld
{
   /// <summary>
   /// Interaction logic for PrintWin.xaml
   /// </summary>
   public partial class PrintWin : System.Windows.Window
   {
      public PrintWin()
      {
         InitializeComponent();
      }

      private void PrintWin_OnLoaded(object sender, System.Windows.RoutedEventArgs e)
      {
         SetupMapWithBlankPage();
         // This must follow SetupMapWithBlankPage, because the map layer is placed using the page
         // layer's bounding box.
         AddMapLayer();
         // Passing false gives the legend a light gray fill. Null would give the same result,
         // since only true makes it transparent.
         AddLegendLayer("111111111111111111111111111111111111111111111", false);

         // A single refresh runs after all printer layers are in place.
         Map1.Refresh();
      }

      /// <summary>
      /// Setup the basic map so that it will have a blank page with a gray background.
      /// </summary>
      private void SetupMapWithBlankPage()
      {
         // Setup a custom zoom levels.
         Map1.MapUnit = GeographyUnit.Meter;
         // MapUnit is read here to build the zoom levels, so it must be set first.
         Map1.ZoomLevelSet = new PrinterZoomLevelSet(Map1.MapUnit, PrinterHelper.GetPointsPerGeographyUnit(Map1.MapUnit));

         // Set the background color of the map to gray since by default the map currently set to white.
         Map1.BackgroundOverlay.BackgroundBrush = new GeoSolidBrush(GeoColor.StandardColors.LightGray);

         // Create our interactive overlay which will have our printer layers, specifically pagelayer, legendlayer, maplayer.
         PrinterInteractiveOverlay printerInteractiveOverlay = new PrinterInteractiveOverlay();
         // The "PrintPreviewOverlay" key is looked up by this exact string in every other method,
         // so a rename must change all of them.
         Map1.InteractiveOverlays.Add("PrintPreviewOverlay", printerInteractiveOverlay);
         Map1.InteractiveOverlays.MoveToBottom("PrintPreviewOverlay");
         
         // Create a PageLayer and add it to our interactive overlay.
         PagePrinterLayer pageLayer = new PagePrinterLayer(PrinterPageSize.AnsiA, PrinterOrientation.Portrait);
         pageLayer.Open();
         // The "PageLayer" key is read back by GetPageBoundingBox and by the print preview.
         printerInteractiveOverlay.PrinterLayers.Add("PageLayer", pageLayer);
         
         // Show the whole page with some room around it and do not allow zooming in beyond zoom level 20.
         Map1.CurrentExtent = AreaBaseShape.ScaleUp(pageLayer.GetPosition(), 10).GetBoundingBox();
         // This caps zooming in at the scale of zoom level 20.
         Map1.MinimumScale = Map1.ZoomLevelSet.ZoomLevel20.Scale;
      }

      /// <summary>
      /// Add a map layer to the print layer. This map will be the context of the map we are creating in this sample.
      /// </summary>
      private void AddMapLayer()
      {
         // Create the map printerlayer which we will add the road layer to and add it to our printer layers collection.
         MapPrinterLayer mapPrinterLayer = new MapPrinterLayer
         {
            MapUnit = GeographyUnit.Meter,
            BackgroundMask = new AreaStyle(new GeoPen(GeoColor.StandardColors.Black, 1))
         };

         mapPrinterLayer.Open();

         // Set the position of the map layer to be 8 in wide and 7 in tall.
         RectangleShape boundingBox = GetPageBoundingBox(PrintingUnit.Inch);
         // This sets an 8 by 7 inch frame, centred horizontally and one inch above the page
         // centre. On AnsiA portrait's 8.5 inch width, that leaves a quarter inch each side.
         mapPrinterLayer.SetPosition(8, 7, boundingBox.GetCenterPoint().X, boundingBox.GetCenterPoint().Y + 1, PrintingUnit.Inch);

         // Create a ShapeFileFeatureLayer to be our data layer and add it to our map.
         ShapeFileFeatureLayer featureLayer = new ShapeFileFeatureLayer("ShpFiles\\Cardiff_Roads_polyline.shp");
         featureLayer.ZoomLevelSet.ZoomLevel01.CustomStyles.Add(GetThinkGeoLineStyle());
         // The style on level 1 carries through level 20, so the roads show at every zoom.
         featureLayer.ZoomLevelSet.ZoomLevel01.ApplyUntilZoomLevel = ApplyUntilZoomLevel.Level20;
         mapPrinterLayer.Layers.Add(featureLayer);
         // The feature layer is opened only long enough to read its extent, so the whole road file
         // fits the printed frame.
         featureLayer.Open();
         RectangleShape featureBoundingBox = featureLayer.GetBoundingBox();
         featureLayer.Close();
         List<RectangleShape> shapes = new List<RectangleShape> { featureBoundingBox };
         mapPrinterLayer.MapExtent = ExtentHelper.GetBoundingBoxOfItems(shapes);

         PrinterInteractiveOverlay overlay = (PrinterInteractiveOverlay)Map1.InteractiveOverlays["PrintPreviewOverlay"];
         overlay.PrinterLayers.Remove("MapLayer"); // make sure it's not already there
         overlay.PrinterLayers.Add("MapLayer", mapPrinterLayer);
      }

      /// <summary>
      /// Compute the bounding box of the page we are printing to.
      /// </summary>
      /// <param name="unit"> The unit of the bounding box we want.</param>
      private RectangleShape GetPageBoundingBox(PrintingUnit unit)
      {
         PrinterInteractiveOverlay overlay = (PrinterInteractiveOverlay)Map1.InteractiveOverlays["PrintPreviewOverlay"];
         PagePrinterLayer currentPageLayer = (PagePrinterLayer)overlay.PrinterLayers["PageLayer"];
         
         return currentPageLayer.GetPosition(unit);
      }

      /// <summary>
      /// Create a red line style.
      /// </summary>
      private static LineStyle GetThinkGeoLineStyle()
      {
         return LineStyles.CreateSimpleLineStyle(GeoColor.SimpleColors.Red, 2, LineDashStyle.Solid, false);
      }

      /// <summary>
      /// Create a legend layer and add it to our printer layer.The legend layer will have text that we pass in and can have a transparent or non-transparent background.     
      /// </summary>
      /// <param name="legendText">The text the legend will have.</param>
      /// <param name="transparentBackground">Determine if you want a transparent background or a gray background.</param>
      private void AddLegendLayer(string legendText, bool? transparentBackground)
      {
         // Create a legend adornment layer and add our custom legend item that we create to it.
         LegendAdornmentLayer legendAdornmentLayer = new LegendAdornmentLayer {Height = 100};
         legendAdornmentLayer.LegendItems.Add(new LegendItem
         {
            ImageStyle = new AreaStyle(new GeoSolidBrush(GeoColor.FromArgb(170, GeoColor.StandardColors.Green))),
            TextStyle = new TextStyle(legendText, new GeoFont("Arial", 8), new GeoSolidBrush(GeoColor.SimpleColors.Black))
         });

         // Create a legend printer layer and add the legend adornment layer to it.
         LegendPrinterLayer legendPrinterLayer = new LegendPrinterLayer(legendAdornmentLayer)
         {
            BackgroundMask =
               AreaStyles.CreateSimpleAreaStyle(transparentBackground == true
                                                      ? GeoColor.SimpleColors.Transparent
                                                      : new GeoColor(255, 230, 230, 230), GeoColor.SimpleColors.Black, 1)
         };
         // These coordinates are fixed inches, not offsets from the page centre, so the legend
         // won't follow a change of page size.
         legendPrinterLayer.SetPosition(2, 1, -2.9, 3.9, PrintingUnit.Inch);

         // Check if we already have a printerlayer called "LegendPrinterLayer" in our interactvie overlay,otherwise add it in.
         PrinterInteractiveOverlay overlay = (PrinterInteractiveOverlay)Map1.InteractiveOverlays["PrintPreviewOverlay"];
         if (!overlay.PrinterLayers.Contains("LegendPrinterLayer"))
            overlay.PrinterLayers.Add("LegendPrinterLayer", legendPrinterLayer);
         else
            overlay.PrinterLayers["LegendPrinterLayer"] = legendPrinterLayer;
      }

      /// <summary>
      /// Find out what our paper size is so we configure the print paper size right.
      /// </summary>
      /// <param name="pagePrinterLayer">The page layer whose size we print.</param>
      /// <returns> Print paper size.</returns>
      private static PaperSize GetPrintPreviewPaperSize(PagePrinterLayer pagePrinterLayer)
      {
         // Create our system's paper size and return it.
         PaperSize size = new PaperSize("AnsiA", 850, 1100);
         // PaperSize takes hundredths of an inch, so AnsiA's 850 by 1100 is 8.5 by 11 inches. A
         // page size not listed here keeps the AnsiA default set above.
         switch (pagePrinterLayer.PageSize)
         {
            case PrinterPageSize.AnsiA:
               size = new PaperSize("AnsiA", 850, 1100);
               break;
            case PrinterPageSize.AnsiB:
               size = new PaperSize("AnsiB", 1100, 1700);
               break;
            case PrinterPageSize.AnsiC:
               size = new PaperSize("AnsiC", 1700, 2200);
               break;
            case PrinterPageSize.AnsiD:
               size = new PaperSize("AnsiD", 2200, 3400);
               break;
            case PrinterPageSize.AnsiE:
               size = new PaperSize("AnsiE", 3400, 4400);
               break;
            case PrinterPageSize.Custom:
               // The casts drop any fractional part of the custom width and height.
               size = new PaperSize("Custom Size", (int)pagePrinterLayer.CustomWidth, (int)pagePrinterLayer.CustomHeight);
               break;
         }

         return size;
      }

      /// <summary>
      /// Show a print preview of our map when we click the Print Preview button.
      /// </summary>
      private void BtnPrintPreview_OnClick(object sender, System.Windows.RoutedEventArgs e)
      {
         // Get our page bounding box.
         PrinterInteractiveOverlay overlay = (PrinterInteractiveOverlay)Map1.InteractiveOverlays["PrintPreviewOverlay"];
         PagePrinterLayer pagePrinterLayer = overlay.PrinterLayers["PageLayer"] as PagePrinterLayer;

         // Get our system's printer doc so we can configure our print style.
         PrintDocument document = new PrintDocument();
         document.DefaultPageSettings.Landscape = pagePrinterLayer != null && pagePrinterLayer.Orientation == PrinterOrientation.Landscape;
         document.DefaultPageSettings.PaperSize = GetPrintPreviewPaperSize(pagePrinterLayer);

         // Bounds reflects the Landscape and PaperSize values set above, so those must be assigned
         // before this line.
         PrinterGeoCanvas geoCanvas = new PrinterGeoCanvas { DrawingArea = document.DefaultPageSettings.Bounds };
         if (pagePrinterLayer != null)
         {
            // The page layer's bounding box becomes the canvas world extent, so printer layers map
            // onto the paper.
            geoCanvas.BeginDrawing(document, pagePrinterLayer.GetBoundingBox(), Map1.MapUnit);
            geoCanvas.Clear(new GeoSolidBrush(GeoColor.StandardColors.WhiteSmoke));
         }

         // Loop though each layer in our printer layers collection and draw every layer except the page layer.
         Collection<SimpleCandidate> simpleCandidates = new Collection<SimpleCandidate>();
         // The page layer is not drawn because the WhiteSmoke clear already stands in for the
         // page. One candidate collection is shared by every layer's Draw call.
         foreach (PrinterLayer pl in overlay.PrinterLayers)
         {
            // IsDrawing is set only for the duration of each layer's own draw and reset right
            // after.
            pl.IsDrawing = true;
            if (!(pl is PagePrinterLayer)) pl.Draw(geoCanvas, simpleCandidates);
            pl.IsDrawing = false;
         }
         // Flush runs once, after every layer has drawn onto the canvas.
         geoCanvas.Flush();

         // Pop up our system print preview window so that you can see what the printed page will look like.
         PrintPreviewDialog previewDialog = new PrintPreviewDialog {Document = document};
         // ShowDialog is modal and blocks until the preview closes.
         previewDialog.ShowDialog();
      }
   }
}
