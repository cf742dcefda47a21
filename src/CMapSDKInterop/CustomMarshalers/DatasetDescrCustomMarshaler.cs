/*
 * Acts as a custom marshaler whose cleanup destroys a SAFEARRAY kept in an instance field rather
 * than the pointer it is given. GetInstance hands out one shared instance.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;


namespace CMapSDKInterop.CustomMarshalers
{
    public partial class DatasetDescrCustomMarshaler : System.Runtime.InteropServices.ICustomMarshaler
    {
        /// <summary>
        /// This is the array CleanUpNativeData destroys; that method does not use its pNativeData
        /// argument.
        /// </summary>
        unsafe tagSAFEARRAY* safeArray;

        #region create instance
        static DatasetDescrCustomMarshaler marshaler = null;
        static bool bfCreated = false;

        [DllImport("oleaut32.dll")]
        private static extern unsafe int SafeArrayDestroy(tagSAFEARRAY* psa);

        public virtual unsafe void CleanUpNativeData(IntPtr pNativeData)
        {
            SafeArrayDestroy(safeArray);
        }

        public virtual void CleanUpManagedData(Object ManagedObj)
        {
            //do nothing
        }

        /// <summary>
        /// Returning -1 follows the ICustomMarshaler convention for data with no fixed native size.
        /// </summary>
        public virtual int GetNativeDataSize()
        {
            return -1;
        }

        /// <summary>
        /// Returns an instance of this custom marshaler.
        /// </summary>
        public static ICustomMarshaler GetInstance(string cookie)
        {
            // The cookie is ignored. The first call creates the instance, and all later calls
            // return it.
            if (!bfCreated)
            {
                marshaler = new DatasetDescrCustomMarshaler();
                bfCreated = true;
            }
            return marshaler;
        }

        #endregion
	}
}
