using System;
using System.Runtime.InteropServices;

// Native types of COM and of the chart SDK, declared in the global namespace with their native layout.

/// <summary>
/// The COM IUnknown interface: a pointer to its vtable.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public unsafe struct IUnknown
{
	public void* lpVtbl;
}

/// <summary>
/// The OLE VARIANT: the type, three reserved words, then the value (two pointers wide, as BRECORD).
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct tagVARIANT
{
	public ushort vt;
	public ushort wReserved1;
	public ushort wReserved2;
	public ushort wReserved3;
	public IntPtr pvRecord;
	public IntPtr pRecInfo;
}

[StructLayout(LayoutKind.Sequential)]
public struct tagSAFEARRAYBOUND
{
	public uint cElements;
	public int lLbound;
}

/// <summary>
/// The OLE SAFEARRAY; further bounds follow rgsabound in memory.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct tagSAFEARRAY
{
	public ushort cDims;
	public ushort fFeatures;
	public uint cbElements;
	public uint cLocks;
	public IntPtr pvData;
	public tagSAFEARRAYBOUND rgsabound;
}

/// <summary>
/// Data type of the chart SDK's map metrics.
/// </summary>
public enum TMapDataType
{
	MD_POINT,
	MD_LINE,
	MD_AREA,
	MD_TRIANGLE,
	MD_NOT_USED_DONOT_USE,
	MD_T3D,
}

[StructLayout(LayoutKind.Sequential)]
public struct TMapMetrics_POINT
{
	public int X;
	public int Y;
}

[StructLayout(LayoutKind.Sequential)]
public struct TMapMetrics_T3D_POINT
{
	public int X;
	public int Y;
	public int Z;
}

[StructLayout(LayoutKind.Sequential)]
public unsafe struct TMapMetrics_T3D
{
	public int Count;
	public TMapMetrics_T3D_POINT* pTPDA;
}

/// <summary>
/// Metrics of a line or an area: Count points in order.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public unsafe struct TMapMetrics_POLY
{
	public int Count;
	public TMapMetrics_POINT* pTPDA;
}

[StructLayout(LayoutKind.Explicit)]
public struct TMapMetrics_U
{
	[FieldOffset(0)] public TMapMetrics_POINT P;
	[FieldOffset(0)] public TMapMetrics_T3D T3D;
	[FieldOffset(0)] public TMapMetrics_POLY L;
	[FieldOffset(0)] public TMapMetrics_POLY A;
}

[StructLayout(LayoutKind.Sequential)]
public struct TMapMetrics
{
	public TMapDataType DataType;
	public TMapMetrics_U TMapMetrics_U;
}
