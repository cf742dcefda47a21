/*
 * Bundles a device context handle, a clip rectangle, untyped draw, projection and viewport
 * objects, and integer detail and mode settings.
 */
using System;
using System.Drawing;

using Microsoft.VisualC;

namespace CMAdapter
{
	public class GeoCanvasNet
	{
		public IntPtr hDC;

		public System.Drawing.Rectangle ClipRect;

		public Object pIGeoDraw;

		public Object pIGeoProjection;

		public Object pIMapViewport;

		public int Details;

		public int Mode;

		public Object punkReserved;

		/// <summary>
		/// ClipRect is not assigned, so it keeps the default empty Rectangle.
		/// </summary>
		public GeoCanvasNet()
		{
			hDC = IntPtr.Zero;
			pIGeoDraw = null;
			pIGeoProjection = null;
			pIMapViewport = null;
			Details = 0;
			Mode = 0;
			punkReserved = null;
		}
	}
}
