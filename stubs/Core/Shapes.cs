// Stands in for ThinkGeo Map Suite (ThinkGeo.MapSuite.Core): the units, shapes and keyed collection that PrintWin uses.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace ThinkGeo.MapSuite.Core
{
   /// <summary>
   /// Only Meter is defined here, whereas ThinkGeo's enum also has units such as DecimalDegree and
   /// Feet.
   /// </summary>
   public enum GeographyUnit
   {
      Meter
   }

   public enum PrintingUnit
   {
      Inch
   }

   public class PointShape
   {
      public PointShape(double x, double y)
      {
         X = x;
         Y = y;
      }

      public double X { get; }

      public double Y { get; }
   }

   public abstract class AreaBaseShape
   {
      public abstract RectangleShape GetBoundingBox();

      /// <summary>Grows the shape's width and height by the percentage, about its centre.</summary>
      public static AreaBaseShape ScaleUp(AreaBaseShape shape, double percentage)
      {
         RectangleShape box = shape.GetBoundingBox();
         PointShape center = box.GetCenterPoint();
         double factor = 1 + percentage / 100;
         return RectangleShape.Around(center.X, center.Y, box.Width * factor, box.Height * factor);
      }
   }

   public class RectangleShape : AreaBaseShape
   {
      internal readonly double MinX, MinY, MaxX, MaxY;

      internal RectangleShape(double minX, double minY, double maxX, double maxY)
      {
         MinX = minX;
         MinY = minY;
         MaxX = maxX;
         MaxY = maxY;
      }

      internal double Width { get { return MaxX - MinX; } }

      internal double Height { get { return MaxY - MinY; } }

      internal static RectangleShape Around(double centerX, double centerY, double width, double height)
      {
         return new RectangleShape(centerX - width / 2, centerY - height / 2, centerX + width / 2, centerY + height / 2);
      }

      public PointShape GetCenterPoint()
      {
         return new PointShape((MinX + MaxX) / 2, (MinY + MaxY) / 2);
      }

      public override RectangleShape GetBoundingBox()
      {
         return this;
      }
   }

   public static class ExtentHelper
   {
      public static RectangleShape GetBoundingBoxOfItems(IEnumerable<RectangleShape> boxes)
      {
         return new RectangleShape(boxes.Min(b => b.MinX), boxes.Min(b => b.MinY), boxes.Max(b => b.MaxX), boxes.Max(b => b.MaxY));
      }
   }

   /// <summary>Items kept in drawing order, each under its key.</summary>
   public class GeoCollection<T> : IEnumerable<T>
   {
      private readonly List<string> keys = new List<string>();
      private readonly List<T> items = new List<T>();

      public T this[string key]
      {
         get { return items[keys.IndexOf(key)]; }
         set { items[keys.IndexOf(key)] = value; }
      }

      public void Add(string key, T item)
      {
         keys.Add(key);
         items.Add(item);
      }

      public bool Contains(string key)
      {
         return keys.Contains(key);
      }

      public void Remove(string key)
      {
         int index = keys.IndexOf(key);
         if (index >= 0)
         {
            keys.RemoveAt(index);
            items.RemoveAt(index);
         }
      }

      /// <summary>Moves the item to the start of the drawing order.</summary>
      public void MoveToBottom(string key)
      {
         T item = this[key];
         Remove(key);
         keys.Insert(0, key);
         items.Insert(0, item);
      }

      public IEnumerator<T> GetEnumerator()
      {
         return items.GetEnumerator();
      }

      IEnumerator IEnumerable.GetEnumerator()
      {
         return GetEnumerator();
      }
   }
}
