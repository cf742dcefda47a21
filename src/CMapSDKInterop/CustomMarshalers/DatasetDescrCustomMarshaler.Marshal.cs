/*
 * Converts arrays of CDataSetDescriptorCM93V3 into a one-dimensional, zero-based OLE SAFEARRAY of
 * fixed-layout NativeDataSetDescriptorCM93V3 records, and back again. The outbound path allocates
 * the header and then the data through oleaut32, and writes record i at pvData plus i times
 * cbElements. The inbound path reads the records back with the same stride. Both paths store the
 * array pointer in the shared safeArray field for cleanup. Times go through two FILETIME helpers
 * that map an unset DateTime to zero and zero back to unset.
 */
using System;
using System.Runtime.InteropServices;
using FILETIME = System.Runtime.InteropServices.ComTypes.FILETIME;

using CMAdapter;

namespace CMapSDKInterop.CustomMarshalers
{
    /// <summary>
    /// The native record of a CDataSetDescriptorCM93V3, one SAFEARRAY element.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct NativeDataSetDescriptorCM93V3
    {
        public GeoRectNet grcCover;
        public uint ulScale;
        public uint ulLevel;
        public ushort usEditionNumber;
        public ushort usUpdateNumber;
        /// <summary>
        /// Each time is a FILETIME: 100-nanosecond ticks since 1601 UTC, split into two 32-bit
        /// halves.
        /// </summary>
        public FILETIME ftUpdateTime;
        public FILETIME ftIssueTime;
        public uint ulSourceType;
        public uint ulProducingAgency;
        public uint ulSourceProducingAgency;
        public uint ulUpdatingSystem;
        // The SDK's length for this code is not in the project; 32 characters are assumed.
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szSourceIdentificationCode;
        public uint ulFlags;
        /// <summary>
        /// With CharSet.Unicode the name is held inline as 260 UTF-16 characters, so it is part of
        /// the record rather than a pointer to a string.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)] // MAX_PATH
        public string szFileName;
        public uint ulIntendedUsage;
        public Guid Guid;
    }

    public partial class DatasetDescrCustomMarshaler
    {
        /// <summary>
        /// This allocates only the header. Element size and bounds must be filled in before
        /// SafeArrayAllocData sizes the data block from them.
        /// </summary>
        [DllImport("oleaut32.dll")]
        private static extern unsafe int SafeArrayAllocDescriptor(uint cDims, tagSAFEARRAY** ppsaOut);

        [DllImport("oleaut32.dll")]
        private static extern unsafe int SafeArrayAllocData(tagSAFEARRAY* psa);

        public virtual unsafe IntPtr MarshalManagedToNative(object ManagedObj)
        {
            // Any other type throws InvalidCastException, and a null array fails on Length.
            CDataSetDescriptorCM93V3[] aDescr = (CDataSetDescriptorCM93V3[]) ManagedObj;

            tagSAFEARRAY* psa;
            // A failing HRESULT becomes an exception, so no record is written into an array that
            // was never allocated.
            Marshal.ThrowExceptionForHR(SafeArrayAllocDescriptor(1, &psa));
            // This must be set before SafeArrayAllocData, which allocates cElements times
            // cbElements bytes. For example, two descriptors get two records' worth.
            psa->cbElements = (uint) Marshal.SizeOf(typeof(NativeDataSetDescriptorCM93V3));
            // An empty array gives zero elements, and it comes back empty.
            psa->rgsabound.cElements = (uint) aDescr.Length;
            psa->rgsabound.lLbound = 0;
            Marshal.ThrowExceptionForHR(SafeArrayAllocData(psa));

            for (int i = 0; i < aDescr.Length; ++i)
            {
                CDataSetDescriptorCM93V3 d = aDescr[i];
                NativeDataSetDescriptorCM93V3 n = new NativeDataSetDescriptorCM93V3
                {
                    grcCover = d.m_grcCover,
                    ulScale = d.m_ulScale,
                    ulLevel = d.m_ulLevel,
                    usEditionNumber = d.m_usEditionNumber,
                    usUpdateNumber = d.m_usUpdateNumber,
                    ftUpdateTime = ToFileTime(d.m_ftUpdateTime),
                    ftIssueTime = ToFileTime(d.m_ftIssueTime),
                    ulSourceType = d.m_ulSourceType,
                    ulProducingAgency = d.m_ulProducingAgency,
                    ulSourceProducingAgency = d.m_ulSourceProducingAgency,
                    ulUpdatingSystem = d.m_ulUpdatingSystem,
                    szSourceIdentificationCode = d.m_szSourceIdentificationCode,
                    ulFlags = d.m_ulFlags,
                    szFileName = d.m_szFileName,
                    ulIntendedUsage = d.m_ulIntendedUsage,
                    Guid = d.m_Guid,
                };
                // Record 1 starts cbElements bytes after pvData. fDeleteOld is false because the
                // memory is freshly allocated and holds no earlier structure to free.
                Marshal.StructureToPtr(n, psa->pvData + i * (int) psa->cbElements, false);
            }

            safeArray = psa;
            return (IntPtr) psa;
        }

        public virtual unsafe object MarshalNativeToManaged(IntPtr pNativeData)
        {
            tagSAFEARRAY* psa = (tagSAFEARRAY*) pNativeData.ToPointer();
            // Only the first bound's count is read. lLbound is not used, which matches the
            // zero-based arrays built above.
            CDataSetDescriptorCM93V3[] aDescr = new CDataSetDescriptorCM93V3[psa->rgsabound.cElements];

            for (int i = 0; i < aDescr.Length; ++i)
            {
                // Each record is copied into managed values, including new strings from the inline
                // buffers, so the managed result does not depend on the native memory.
                NativeDataSetDescriptorCM93V3 n = (NativeDataSetDescriptorCM93V3) Marshal.PtrToStructure(
                    psa->pvData + i * (int) psa->cbElements, typeof(NativeDataSetDescriptorCM93V3));
                aDescr[i] = new CDataSetDescriptorCM93V3
                {
                    m_grcCover = n.grcCover,
                    m_ulScale = n.ulScale,
                    m_ulLevel = n.ulLevel,
                    m_usEditionNumber = n.usEditionNumber,
                    m_usUpdateNumber = n.usUpdateNumber,
                    m_ftUpdateTime = ToDateTime(n.ftUpdateTime),
                    m_ftIssueTime = ToDateTime(n.ftIssueTime),
                    m_ulSourceType = n.ulSourceType,
                    m_ulProducingAgency = n.ulProducingAgency,
                    m_ulSourceProducingAgency = n.ulSourceProducingAgency,
                    m_ulUpdatingSystem = n.ulUpdatingSystem,
                    m_szSourceIdentificationCode = n.szSourceIdentificationCode,
                    m_ulFlags = n.ulFlags,
                    m_szFileName = n.szFileName,
                    m_ulIntendedUsage = n.ulIntendedUsage,
                    m_Guid = n.Guid,
                };
            }

            // Kept so that CleanUpNativeData destroys it.
            safeArray = psa;
            return aDescr;
        }

        /// <summary>
        /// An unset time travels as a zero FILETIME.
        /// </summary>
        private static FILETIME ToFileTime(DateTime dt)
        {
            // The default DateTime lies before 1601, where ToFileTimeUtc throws, so it is sent as
            // 0 instead.
            long ft = (dt == default(DateTime)) ? 0 : dt.ToFileTimeUtc();
            // The low half keeps the bottom 32 bits through an unchecked int cast. For example,
            // 0x100000002 gives low 2 and high 1.
            return new FILETIME { dwLowDateTime = (int) ft, dwHighDateTime = (int) (ft >> 32) };
        }

        /// <summary>
        /// A zero FILETIME comes back as an unset time.
        /// </summary>
        private static DateTime ToDateTime(FILETIME ft)
        {
            // The low half is widened through uint so that a negative int does not sign-extend
            // ones into the high half. A low half of -1 stays 0xFFFFFFFF.
            long t = ((long) ft.dwHighDateTime << 32) | (uint) ft.dwLowDateTime;
            // Zero comes back as the default DateTime, mirroring ToFileTime.
            return (t == 0) ? default(DateTime) : DateTime.FromFileTimeUtc(t);
        }
    }
}
