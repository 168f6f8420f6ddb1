/*
 * Defines the main WPF window; its constructor only builds the layout declared in the window's
 * XAML.
 */
using System.Windows;
using ThinkGeo.MapSuite.Core;
using ThinkGeo.MapSuite.WpfDesktopEdition;
using SimpleCandidate = ThinkGeo.MapSuite.Core.SimpleCandidate;

namespace PrintTest
{
   public partial class MainWindow : Window
   {
      public MainWindow()
      {
         InitializeComponent();

      }
   }    
}
