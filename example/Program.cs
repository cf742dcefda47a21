/*
 * Runs the library against native data built by hand in unmanaged memory. One TMapMetrics block is
 * reused for a point, a 3D point set, a line and an area, and each is printed through
 * GeoObjectMetrics. An array of two dataset descriptors then goes to a SAFEARRAY and back, and
 * after that a string and a double each go through a VARIANT. Every native block is freed or
 * cleaned up once it has been read for the last time.
 */
using System;
using System.Linq;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using CMAdapter;
using CMapSDKInterop.CustomMarshalers;

// Plays the native chart SDK's part: builds its data in unmanaged memory and hands it to the library.
unsafe class Program
{
    /// <summary>
    /// Writes the metrics type, then any vertices, then any path points. For a path it also says
    /// whether the last point type carries CloseSubpath, which is how an area is told apart from an
    /// open line.
    /// </summary>
    static void Print(string name, TMapMetrics* pTMM)
    {
        GeoObjectMetrics gom = new GeoObjectMetrics(pTMM);
        Console.Write(name + ": " + gom.MetricsType);
        if (gom.Vertices != null)
            Console.Write(" vertices " + string.Join(" ", gom.Vertices.Select(p => "(" + p.X + "," + p.Y + ")")));
        if (gom.Path != null)
            Console.Write(" path " + string.Join(" ", gom.Path.PathPoints.Select(p => "(" + p.X + "," + p.Y + ")"))
                + ((gom.Path.PathTypes.Last() & (byte) PathPointType.CloseSubpath) != 0 ? " closed" : " open"));
        Console.WriteLine();
    }

    static void Main()
    {
        // The metrics block and the two point buffers come from the process heap and are freed by
        // hand at the end. pTPDA only points into these buffers, so they must outlive every Print
        // call that reads them.
        TMapMetrics* pTMM = (TMapMetrics*) Marshal.AllocHGlobal(sizeof(TMapMetrics));
        TMapMetrics_T3D_POINT* p3d = (TMapMetrics_T3D_POINT*) Marshal.AllocHGlobal(2 * sizeof(TMapMetrics_T3D_POINT));
        TMapMetrics_POINT* pts = (TMapMetrics_POINT*) Marshal.AllocHGlobal(4 * sizeof(TMapMetrics_POINT));
        pts[0] = new TMapMetrics_POINT { X = 0, Y = 0 };
        pts[1] = new TMapMetrics_POINT { X = 0, Y = 50 };
        pts[2] = new TMapMetrics_POINT { X = 100, Y = 50 };
        pts[3] = new TMapMetrics_POINT { X = 100, Y = 0 };
        p3d[0] = new TMapMetrics_T3D_POINT { X = 12, Y = 34, Z = -20 };
        p3d[1] = new TMapMetrics_T3D_POINT { X = 56, Y = 78, Z = -35 };

        // The union's members all start at offset 0, so each assignment below overwrites the one
        // before. DataType must be set along with it to say which member is live.
        pTMM->DataType = TMapDataType.MD_POINT;
        pTMM->TMapMetrics_U.P = new TMapMetrics_POINT { X = 5, Y = 7 };
        Print("point", pTMM);
        pTMM->DataType = TMapDataType.MD_T3D;
        pTMM->TMapMetrics_U.T3D = new TMapMetrics_T3D { Count = 2, pTPDA = p3d };
        Print("3D points", pTMM);
        pTMM->DataType = TMapDataType.MD_LINE;
        // Count 3 uses only the first three shared points, giving the open path (0,0) (0,50)
        // (100,50).
        pTMM->TMapMetrics_U.L = new TMapMetrics_POLY { Count = 3, pTPDA = pts };
        Print("line", pTMM);
        pTMM->DataType = TMapDataType.MD_AREA;
        // The same buffer with Count 4 gives the full rectangle, which _Create_A closes back to
        // (0,0).
        pTMM->TMapMetrics_U.A = new TMapMetrics_POLY { Count = 4, pTPDA = pts };
        Print("area", pTMM);
        // Freed only after the last Print, because each GeoObjectMetrics was built from points
        // read through these pointers.
        Marshal.FreeHGlobal((IntPtr) pts);
        Marshal.FreeHGlobal((IntPtr) p3d);
        Marshal.FreeHGlobal((IntPtr) pTMM);

        ICustomMarshaler descrMarshaler = DatasetDescrCustomMarshaler.GetInstance(null);
        // The second descriptor leaves its issue time unset, so it travels as a zero FILETIME and
        // comes back as the default DateTime.
        CDataSetDescriptorCM93V3[] descrs =
        {
            new CDataSetDescriptorCM93V3 { m_szFileName = "cells/A1.dat", m_ulScale = 50000, m_usEditionNumber = 3,
                m_ftIssueTime = new DateTime(2024, 5, 1, 0, 0, 0, DateTimeKind.Utc), m_Guid = Guid.NewGuid() },
            new CDataSetDescriptorCM93V3 { m_szFileName = "cells/B2.dat", m_ulScale = 200000, m_usEditionNumber = 1 },
        };
        IntPtr psa = descrMarshaler.MarshalManagedToNative(descrs);
        // Both counts are read straight from the native header. cbElements is the marshaled size
        // of one native record.
        Console.WriteLine("SAFEARRAY of " + ((tagSAFEARRAY*) psa)->rgsabound.cElements + " records of " + ((tagSAFEARRAY*) psa)->cbElements + " bytes");
        foreach (CDataSetDescriptorCM93V3 d in (CDataSetDescriptorCM93V3[]) descrMarshaler.MarshalNativeToManaged(psa))
            Console.WriteLine("descriptor back: " + d.m_szFileName + " scale " + d.m_ulScale + " edition " + d.m_usEditionNumber
                + " issued " + d.m_ftIssueTime.ToString("u") + " guid " + d.m_Guid);
        // Called only after the returned descriptors have been read.
        descrMarshaler.CleanUpNativeData(psa);

        ICustomMarshaler objectMarshaler = CM3DObjectMarshaler.GetInstance(null);
        foreach (object value in new object[] { "wreck", 12.5 })
        {
            IntPtr pv = objectMarshaler.MarshalManagedToNative(value);
            // The value is read back before CleanUpNativeData releases the VARIANT.
            Console.WriteLine("VARIANT vt " + ((tagVARIANT*) pv)->vt + " holds " + Marshal.GetObjectForNativeVariant(pv));
            objectMarshaler.CleanUpNativeData(pv);
        }
    }
}
