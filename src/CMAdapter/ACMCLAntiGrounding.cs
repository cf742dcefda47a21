using System;
using System.Runtime.ConstrainedExecution;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices.ComTypes;
using System.Reflection;

namespace CMAdapter
{
	public class ACMCLAntiGrounding
	{
		/// <summary>
		/// reference to GC
		/// </summary>
		protected Object m_pGC;

		/// <summary>
		/// event connection cookie
		/// </summary>
		protected uint m_dwCookie = 0;


		/// <summary>
		/// This should be implemented in sponger class, not here.
		/// </summary>
		/// <param name="Task"></param>
		/// <param name="pDangers"></param>
		/// <param name="pSectors"></param>
        public virtual void Notify(int Task, Object pDangers, Object pSectors)
		{
		}

		/// <summary>
		/// Suppresses the finalizer first, then runs Object.Finalize through reflection, so cleanup
		/// runs here once rather than again on the finalizer thread.
		/// </summary>
		public void __dtor()
		{
			GC.SuppressFinalize(this);
			typeof(Object).GetMethod("Finalize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this, null); // virtual
		}
	}

}
