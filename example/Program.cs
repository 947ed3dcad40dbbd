// Plays the host program's part: gets the draw method, calls it with key=value arguments
// and prints the drawing it leaves.
using System;
using System.Collections.Generic;
using System.Globalization;
using MainFormWithIterface;
using Mrx.Plugin;

class Program
{
    static void Main(string[] args)
    {
        // Creates the Z_EQ_0 draw method directly. The interface call gives back its name list and
        // the action that draws.
        IDrawMethod plugin = new DrawMethod_Z_EQ_0.DrawMethod_Z_EQ_0();
        var (names, draw) = plugin.DrawMethod();
        Console.WriteLine(string.Join(" ", names));
        var s = new Dictionary<string, string>();
        var d = new Dictionary<string, double>();
        foreach (string arg in args)
        {
            string[] kv = arg.Split(new[] { '=' }, 2);
            // Each argument is split at its first '=' only, so a value may itself contain '='.
            // Values that parse as invariant-culture numbers, such as a=30 or x=-1.5e2, go to the
            // numeric map. Anything else, such as color=#FF8000, stays a string. A repeated key
            // keeps its last value.
            if (double.TryParse(kv[1], NumberStyles.Float, CultureInfo.InvariantCulture, out double v)) d[kv[0]] = v;
            else s[kv[0]] = kv[1];
        }
        // The action adds its objects to the static Drawing.Objects, which the loop below reads.
        // No ids are passed in the list.
        draw(s, d, new List<ulong>());
        foreach (var o in Drawing.Objects)
        {
            Console.WriteLine($"object {o.Key} color {o.Value.Color.R},{o.Value.Color.G},{o.Value.Color.B}");
            // Coordinates print in invariant culture with at most three decimals, so 2.0 prints as
            // 2 and -14.0004 as -14.
            foreach (Point p in o.Value.Vertices) Console.WriteLine(FormattableString.Invariant($"{p.X:0.###} {p.Y:0.###} {p.Z:0.###}"));
            foreach (var x in o.Value.XData) Console.WriteLine($"{x.Key}={x.Value}");
        }
    }
}
