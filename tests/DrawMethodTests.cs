/*
 * xUnit tests that run the Z_EQ_0 draw method against the in-memory drawing and check the solid it
 * leaves: vertex coordinates, XData, colour, placement under a north angle and site offset, and
 * the failure when no colour is given. Each test builds its numbers from Part. Draw clears the
 * shared static Drawing.Objects first, so every check sees only the objects of its own call.
 */
using System;
using System.Collections.Generic;
using Mrx.Plugin;
using Xunit;

public class DrawMethodTests
{
    /// <summary>
    /// Fixed part dimensions. Only the value under key 北偏角 and the site x and y vary between tests.
    /// </summary>
    static Dictionary<string, double> Part(double north, double x, double y) => new Dictionary<string, double>
    {
        ["EQH1"] = 12, ["EQH2"] = 4, ["EQH3"] = 2, ["BQL"] = 15, ["EQL"] = 30, ["EQW1"] = 5, ["EQW2"] = 5,
        ["P"] = 0, ["W"] = 3, ["a"] = 90, ["x"] = x, ["y"] = y, ["z"] = 0, ["北偏角"] = north,
    };

    static DrawingObject Draw(Dictionary<string, double> d)
    {
        // Assert.Single below then requires the draw to leave exactly one object in the drawing.
        Drawing.Objects.Clear();
        var (names, draw) = new DrawMethod_Z_EQ_0.DrawMethod_Z_EQ_0().DrawMethod();
        Assert.Equal(new[] { "Z_EQ_0" }, names);
        draw(new Dictionary<string, string> { ["color"] = "#FF8000" }, d, new List<ulong>());
        return Assert.Single(Drawing.Objects.Values);
    }

    /// <summary>
    /// Checks only the first expected.GetLength(0) vertices, each coordinate to 9 decimal places.
    /// One row therefore checks just vertex 0.
    /// </summary>
    static void AssertVertices(double[,] expected, DrawingObject solid)
    {
        for (int i = 0; i < expected.GetLength(0); i++)
        {
            Assert.Equal(expected[i, 0], solid.Vertices[i].X, 9);
            Assert.Equal(expected[i, 1], solid.Vertices[i].Y, 9);
            Assert.Equal(expected[i, 2], solid.Vertices[i].Z, 9);
        }
    }

    [Fact]
    public void DrawsTheLoftedSolidWithXDataAndColour()
    {
        var d = Part(0, 0, 0);
        DrawingObject solid = Draw(d);
        AssertVertices(new double[,] { { -5, -15, 2 }, { -5, -15, -14 }, { 0, -15, -14 }, { 0, -15, 2 },
            { -5, -30, 2 }, { -5, -30, -10 }, { 0, -30, -10 }, { 0, -30, 2 } }, solid);
        Assert.Equal(8, solid.Vertices.Count);
        // Every numeric parameter plus the color string: 14 + 1 = 15 entries.
        Assert.Equal(d.Count + 1, solid.XData.Count);
        Assert.Equal("#FF8000", solid.XData["color"]);
        // Numbers are stored as their current-culture ToString text, so 12.0 is stored as "12".
        Assert.All(d, p => Assert.Equal(p.Value.ToString(), solid.XData[p.Key]));
        // #FF8000 gives 255, 128, 0.
        Assert.Equal((255, 128, 0), solid.Color);
    }

    [Fact]
    public void TurnsAboutTheOriginBeforeMovingToTheSite()
    {
        // Vertex 0 at north 0 is (-5, -15, 2). Turning by π/2 gives x = -5·0 - (-15)·1 = 15 and y
        // = -5·1 + (-15)·0 = -5. Moving by (100, 200) then gives (115, 195, 2).
        AssertVertices(new double[,] { { 115, 195, 2 } }, Draw(Part(Math.PI / 2, 100, 200)));
    }

    [Fact]
    public void PlacesTheLowerOutlineByTheProjectedLengthAtASlant()
    {
        var d = Part(0, 0, 0);
        d["a"] = 30;
        d["P"] = 45;
        DrawingObject solid = Draw(d);
        // Vertices 0 and 4 are the first corners of the two lofted outlines, four vertices each.
        // With a=30 and P=45 they must be at equal height.
        Assert.Equal(solid.Vertices[0].Z, solid.Vertices[4].Z, 9);
    }

    [Fact]
    public void ThrowsWithoutColor()
    {
        var (_, draw) = new DrawMethod_Z_EQ_0.DrawMethod_Z_EQ_0().DrawMethod();
        // With no "color" entry the draw must throw KeyNotFoundException, the exception a
        // Dictionary indexer raises for a missing key.
        Assert.Throws<KeyNotFoundException>(() => draw(new Dictionary<string, string>(), Part(0, 0, 0), new List<ulong>()));
    }
}
