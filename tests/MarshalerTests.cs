/*
 * Round-trips values through both custom marshalers. VARIANTs are checked for their type and
 * value. Descriptors are compared field by field before and after the SAFEARRAY, including unset
 * times and an empty array.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using CMAdapter;
using CMapSDKInterop.CustomMarshalers;
using Xunit;

public unsafe class CM3DObjectMarshalerTests
{
    [Fact]
    public void ObjectsBecomeVariantsThenAreClearedAndFreed()
    {
        ICustomMarshaler marshaler = CM3DObjectMarshaler.GetInstance(null);
        object[] values = { "chart", 42, 2.5 };
        // These line up with values by index: string to VT_BSTR, int to VT_I4, double to VT_R8.
        VarEnum[] vts = { VarEnum.VT_BSTR, VarEnum.VT_I4, VarEnum.VT_R8 };
        for (int i = 0; i < values.Length; ++i)
        {
            IntPtr pv = marshaler.MarshalManagedToNative(values[i]);
            Assert.Equal(vts[i], (VarEnum) ((tagVARIANT*) pv)->vt);
            // The value is read back before cleanup, since CleanUpNativeData releases the VARIANT
            // memory.
            Assert.Equal(values[i], Marshal.GetObjectForNativeVariant(pv));
            marshaler.CleanUpNativeData(pv);
        }
    }
}

public unsafe class DatasetDescrCustomMarshalerTests
{
    /// <summary>
    /// Checks the element count in the native header, converts back, then cleans up. The returned
    /// descriptors are managed copies, so they stay usable after cleanup.
    /// </summary>
    static CDataSetDescriptorCM93V3[] RoundTrip(CDataSetDescriptorCM93V3[] descrs)
    {
        ICustomMarshaler marshaler = DatasetDescrCustomMarshaler.GetInstance(null);
        IntPtr psa = marshaler.MarshalManagedToNative(descrs);
        Assert.Equal((uint) descrs.Length, ((tagSAFEARRAY*) psa)->rgsabound.cElements);
        CDataSetDescriptorCM93V3[] back = (CDataSetDescriptorCM93V3[]) marshaler.MarshalNativeToManaged(psa);
        marshaler.CleanUpNativeData(psa);
        return back;
    }

    /// <summary>
    /// Offsets every field by n, so two descriptors differ everywhere. The negative La checks that
    /// a sign survives, and the dates shift by n days.
    /// </summary>
    static CDataSetDescriptorCM93V3 Descriptor(uint n)
    {
        return new CDataSetDescriptorCM93V3
        {
            m_grcCover = new GeoRectNet { SW = new GeoPointNet { La = -(int) n, Fi = 2 }, NE = new GeoPointNet { La = 3, Fi = 4 + (int) n } },
            m_ulScale = 5 + n, m_ulLevel = 6 + n, m_usEditionNumber = (ushort) (7 + n), m_usUpdateNumber = (ushort) (8 + n),
            m_ftUpdateTime = new DateTime(2020, 1, 2, 3, 4, 5, DateTimeKind.Utc).AddDays(n),
            m_ftIssueTime = new DateTime(2019, 6, 7, 8, 9, 10, DateTimeKind.Utc).AddDays(n),
            m_ulSourceType = 9 + n, m_ulProducingAgency = 10 + n, m_ulSourceProducingAgency = 11 + n, m_ulUpdatingSystem = 12 + n,
            m_szSourceIdentificationCode = "SRC" + n, m_ulFlags = 13 + n, m_szFileName = "cells/C" + n + ".dat",
            m_ulIntendedUsage = 14 + n, m_Guid = Guid.NewGuid(),
        };
    }

    [Fact]
    public void DescriptorsGoToNativeAndBack()
    {
        CDataSetDescriptorCM93V3[] descrs = { Descriptor(1), Descriptor(2) };
        CDataSetDescriptorCM93V3[] back = RoundTrip(descrs);
        Assert.Equal(2, back.Length);
        for (int i = 0; i < descrs.Length; ++i)
        {
            // Reflection compares every public field, so a field added to the descriptor is
            // covered without changing the test. DateTime equality compares ticks only.
            foreach (FieldInfo field in typeof(CDataSetDescriptorCM93V3).GetFields())
            {
                Assert.Equal(field.GetValue(descrs[i]), field.GetValue(back[i]));
            }
        }
    }

    [Fact]
    public void UnsetTimesAndEmptyArraysComeBackAsTheyWent()
    {
        // A new descriptor has both times at their default. These go out as zero FILETIMEs and
        // must come back as the default.
        CDataSetDescriptorCM93V3 unset = RoundTrip(new[] { new CDataSetDescriptorCM93V3() })[0];
        Assert.Equal(default(DateTime), unset.m_ftUpdateTime);
        Assert.Equal(default(DateTime), unset.m_ftIssueTime);

        // A zero-length array makes a SAFEARRAY with no elements, which must convert back to an
        // empty array.
        Assert.Empty(RoundTrip(new CDataSetDescriptorCM93V3[0]));
    }
}
