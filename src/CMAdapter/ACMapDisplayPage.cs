/*
 * Nests a sequential-layout struct with an int class code and a uint mask, so its fields keep
 * their declared order for native interop.
 */
using System.Runtime.InteropServices;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices.ComTypes;

using Microsoft.VisualC;


namespace CMAdapter
{
	public class ACMapDisplayPage
	{
		/// <summary>
		/// Represents the CMDG_Member structure.
		/// </summary>
		[StructLayoutAttribute(LayoutKind.Sequential)]
		[MiscellaneousBits(1)] //_MIXED_LAYOUT
		public struct CMDGMemberNet
		{
			public int ClassCode;

            public uint MetricMask;
		};
	}
}
