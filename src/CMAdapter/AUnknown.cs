/*
 * Holds a native interface pointer and a handle. __dtor stops later GC finalization, then calls
 * Finalize through reflection so teardown runs at once.
 */
using System;
using System.Reflection;

using Microsoft.VisualC;

namespace CMAdapter
{
	[MiscellaneousBits(1)] //_MIXED_LAYOUT
	internal class AUnknown
	{
		unsafe public IUnknown* m_pIUnk;

		protected IntPtr m_ptrUnk;

		public void __dtor()
		{
			GC.SuppressFinalize(this);
			typeof(Object).GetMethod("Finalize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this, null); // virtual
		}
	}
}
