/*
 * Turns a managed object into one native VARIANT in task-allocator memory, using the runtime's
 * object-to-VARIANT conversion. The caller releases it through CleanUpNativeData.
 */
using System;
using System.Runtime.InteropServices;

namespace CMapSDKInterop.CustomMarshalers
{
    public partial class CM3DObjectMarshaler
    {
        public virtual unsafe IntPtr MarshalManagedToNative(object ManagedObj)
        {
            // One VARIANT in task-allocator memory, as CleanUpNativeData releases it.
            IntPtr pNativeData = Marshal.AllocCoTaskMem(sizeof(tagVARIANT));
            Marshal.GetNativeVariantForObject(ManagedObj, pNativeData);
            return pNativeData;
        }
    }
}
