/*
 * Declares an empty symbolization class, and GeoGuid, which pairs an object Guid with an untyped
 * database reference, both stored as passed to its constructor.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices.ComTypes;

using Microsoft.VisualC;

namespace CMAdapter
{
	public class AGeoSymbolization
	{
	}



	[MiscellaneousBits(1)] //_MIXED_LAYOUT
	public class GeoGuid
	{
		public Guid m_ObjectGuid;

		public Object m_GeoDatabase;


		public GeoGuid(Object oGeoDB, Guid guidObject)
		{
			this.m_GeoDatabase = oGeoDB;
			this.m_ObjectGuid = guidObject;
		}
	}
}
