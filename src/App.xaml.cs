using ThinkGeo.MapSuite.Core;
using System.Windows;

namespace PrintTest
{
   public partial class App : Application
   {
   }
}
