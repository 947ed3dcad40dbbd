// Stand-in for the CAD program's plug-in API (Mrx.Plugin): an in-memory drawing of objects,
// each a list of vertices with XData and a colour; nothing is rendered.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mrx.Plugin
{
    public struct Point
    {
        public double X, Y, Z;
        public Point(double x, double y, double z) { X = x; Y = y; Z = z; }
    }

    public class DrawingObject
    {
        public List<Point> Vertices;
        public Dictionary<string, string> XData = new Dictionary<string, string>();
        public (int R, int G, int B) Color;
    }

    public static class Drawing
    {
        public static readonly Dictionary<ulong, DrawingObject> Objects = new Dictionary<ulong, DrawingObject>();
        static ulong lastId;

        internal static ulong Add(IEnumerable<Point> vertices)
        {
            Objects[++lastId] = new DrawingObject { Vertices = vertices.ToList() };
            return lastId;
        }

        internal static void Map(ulong id, Func<Point, Point> f) => Objects[id].Vertices = Objects[id].Vertices.Select(f).ToList();
    }

    public static class CCreateObject
    {
        // Reads count items from the contiguous array whose first element is passed by ref.
        static unsafe T[] Read<T>(ref T first, int count) where T : unmanaged
        {
            fixed (T* p = &first)
            {
                var items = new T[count];
                for (int i = 0; i < count; i++) items[i] = p[i];
                return items;
            }
        }

        public static ulong CreatePline(ref Point first, int count, bool Closed) => Drawing.Add(Read(ref first, count));

        public static ulong LoftSolid(ref ulong first, int count) =>
            Drawing.Add(Read(ref first, count).SelectMany(id => Drawing.Objects[id].Vertices));

        public static void ObjectDelete(ulong id) => Drawing.Objects.Remove(id);

        public static void ObjectTransform_Z(ulong id, double angle) => Drawing.Map(id, p =>
            new Point(p.X * Math.Cos(angle) - p.Y * Math.Sin(angle), p.X * Math.Sin(angle) + p.Y * Math.Cos(angle), p.Z));

        public static void ObjectMove(ulong id, Point from, Point to) => Drawing.Map(id, p =>
            new Point(p.X + to.X - from.X, p.Y + to.Y - from.Y, p.Z + to.Z - from.Z));
    }

    public static class Tools
    {
        public static void AddXData(ulong id, string key, string value) => Drawing.Objects[id].XData[key] = value;

        public static void SetObjectColor(ulong id, int r, int g, int b) => Drawing.Objects[id].Color = (r, g, b);
    }
}
