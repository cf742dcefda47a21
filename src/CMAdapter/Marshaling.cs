using System.Runtime.InteropServices;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices.ComTypes;

using Microsoft.VisualC;


namespace CMAdapter
{
	/// <summary>
	/// Represents the Geo.GeoPoint structure.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	[MiscellaneousBits(1)] //_MIXED_LAYOUT
	public struct GeoPointNet
	{
		/// <summary>
		/// Sequential layout keeps La before Fi in memory; reordering changes the layout.
		/// </summary>
		public int La;

		public int Fi;
	}

	/// <summary>
	/// Represents the Geo.GeoRect structure.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	[MiscellaneousBits(1)] //_MIXED_LAYOUT
	public struct GeoRectNet
	{
		/// <summary>
		/// The SW coordinate of the rectangle.
		/// </summary>
		public GeoPointNet SW;

		/// <summary>
		/// The NE coordinate of the rectangle.
		/// </summary>
		public GeoPointNet NE;
	}


	/// <summary>
	/// Declares no members; instances carry no state.
	/// </summary>
	public class AGeoDatabase
	{
	}

	public class AGeoDataSet
	{
	}


	/// <summary>
	/// Provides access to properties of individual features.
	/// </summary>
	public class AGeoObject
	{
	}


	/// <summary>
	/// Declares no members; instances carry no state.
	/// </summary>
	public class AGeoAttribute
	{
	}
}
