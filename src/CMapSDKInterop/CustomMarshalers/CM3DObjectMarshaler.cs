/*
 * Acts as a custom marshaler that hands out one shared instance. Its cleanup clears a native
 * VARIANT and then frees the CoTaskMem block, while native-to-managed conversion returns null.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;


namespace CMapSDKInterop.CustomMarshalers
{
    public partial class CM3DObjectMarshaler : ICustomMarshaler
    {
        #region create instance
        static CM3DObjectMarshaler m_marshaler = null;
        static bool m_bfCreated = false;

        [DllImport("oleaut32.dll")]
        private static extern unsafe int VariantClear(tagVARIANT* pvarg);

        public virtual object MarshalNativeToManaged(IntPtr pNativeData)
        {
            return null;
        }

        public virtual unsafe void CleanUpNativeData(IntPtr pNativeData)
        {
			// The block is viewed as a VARIANT so VariantClear can release what the variant holds
			// before the memory itself is freed.
			tagVARIANT* pVOD = (tagVARIANT*) pNativeData.ToPointer();

            if (pVOD != null)
            {
				VariantClear(pVOD);
			}
			Marshal.FreeCoTaskMem(pNativeData);
		}

		public virtual void CleanUpManagedData(Object ManagedObj)
        {
            //do nothing
        }

        public virtual int GetNativeDataSize()
        {
            return 16;
        }

        /// <summary>
        /// Returns an instance of this custom marshaler.
        /// </summary>
        public static ICustomMarshaler GetInstance(string cookie)
        {
            // The cookie is ignored. The first call creates the instance, and every later call
            // returns that same one.
            if (!m_bfCreated)
            {
                m_marshaler = new CM3DObjectMarshaler();
                m_bfCreated = true;
            }
            return m_marshaler;
        }

        #endregion
    }
}
