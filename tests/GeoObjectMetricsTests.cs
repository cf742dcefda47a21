/*
 * Builds TMapMetrics on the stack for each data type and checks how GeoObjectMetrics classifies
 * it. Points and 3D point sets give Vertices and no Path, lines and areas give a Path, and a null
 * pointer, triangles and the unused type give GOM_NONE with nothing set.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using CMAdapter;
using Xunit;

public unsafe class GeoObjectMetricsTests
{
    /// <summary>
    /// Masking PathTypes with this flag tells a closed figure from an open one.
    /// </summary>
    const byte CloseSubpath = (byte) PathPointType.CloseSubpath;

    [Fact]
    public void PointsLinesAndAreasBecomeVerticesOrPath()
    {
        TMapMetrics tmm = new TMapMetrics { DataType = TMapDataType.MD_POINT };
        tmm.TMapMetrics_U.P = new TMapMetrics_POINT { X = 3, Y = 4 };
        GeoObjectMetrics point = new GeoObjectMetrics(&tmm);
        Assert.Equal(GeoObjectMetrics.GOM_TYPE.GOM_POINT, point.MetricsType);
        Assert.Equal(new[] { new Point(3, 4) }, point.Vertices);
        Assert.Null(point.Path);

        // Stack memory stays valid until the test returns, which covers building each
        // GeoObjectMetrics. The Z values are dropped, so the vertices expected are just (1,2) and
        // (6,7).
        TMapMetrics_T3D_POINT* p3d = stackalloc TMapMetrics_T3D_POINT[2];
        p3d[0] = new TMapMetrics_T3D_POINT { X = 1, Y = 2, Z = -5 };
        p3d[1] = new TMapMetrics_T3D_POINT { X = 6, Y = 7, Z = -9 };
        tmm = new TMapMetrics { DataType = TMapDataType.MD_T3D };
        tmm.TMapMetrics_U.T3D = new TMapMetrics_T3D { Count = 2, pTPDA = p3d };
        GeoObjectMetrics set3d = new GeoObjectMetrics(&tmm);
        Assert.Equal(GeoObjectMetrics.GOM_TYPE.GOM_POINT, set3d.MetricsType);
        Assert.Equal(new[] { new Point(1, 2), new Point(6, 7) }, set3d.Vertices);
        Assert.Equal(2, set3d.VerticesCount);

        TMapMetrics_POINT* pts = stackalloc TMapMetrics_POINT[3];
        pts[0] = new TMapMetrics_POINT { X = 0, Y = 0 };
        pts[1] = new TMapMetrics_POINT { X = 10, Y = 0 };
        pts[2] = new TMapMetrics_POINT { X = 10, Y = 20 };
        // GraphicsPath reports its points as PointF, so the integer inputs are compared as floats.
        PointF[] expected = { new PointF(0, 0), new PointF(10, 0), new PointF(10, 20) };

        tmm = new TMapMetrics { DataType = TMapDataType.MD_LINE };
        tmm.TMapMetrics_U.L = new TMapMetrics_POLY { Count = 3, pTPDA = pts };
        GeoObjectMetrics line = new GeoObjectMetrics(&tmm);
        Assert.Equal(GeoObjectMetrics.GOM_TYPE.GOM_LINE, line.MetricsType);
        Assert.Equal(expected, line.Path.PathPoints);
        // The line's last point, at index 2, lacks the close flag. The area built from the same
        // points must carry it.
        Assert.Equal(0, line.Path.PathTypes[2] & CloseSubpath);
        Assert.Null(line.Vertices);

        tmm = new TMapMetrics { DataType = TMapDataType.MD_AREA };
        tmm.TMapMetrics_U.A = new TMapMetrics_POLY { Count = 3, pTPDA = pts };
        GeoObjectMetrics area = new GeoObjectMetrics(&tmm);
        Assert.Equal(GeoObjectMetrics.GOM_TYPE.GOM_AREA, area.MetricsType);
        Assert.Equal(expected, area.Path.PathPoints);
        Assert.Equal(CloseSubpath, area.Path.PathTypes[2] & CloseSubpath);
    }

    [Fact]
    public void NullTriangleAndUnusedTypeGiveNone()
    {
        // The union stays zeroed here. A null pointer and both of these types must all give no
        // vertices, a count of zero and no path.
        TMapMetrics triangle = new TMapMetrics { DataType = TMapDataType.MD_TRIANGLE };
        TMapMetrics unused = new TMapMetrics { DataType = TMapDataType.MD_NOT_USED_DONOT_USE };
        foreach (GeoObjectMetrics gom in new[] { new GeoObjectMetrics(null), new GeoObjectMetrics(&triangle), new GeoObjectMetrics(&unused) })
        {
            Assert.Equal(GeoObjectMetrics.GOM_TYPE.GOM_NONE, gom.MetricsType);
            Assert.Null(gom.Vertices);
            Assert.Equal(0, gom.VerticesCount);
            Assert.Null(gom.Path);
        }
    }
}
