/*
 * Describes one data set as plain public fields: cover rectangle, scale, level, edition and update
 * numbers, update and issue times, source and agency codes, flags, file name, intended usage and a
 * Guid. It has no behavior, so callers fill and read the fields directly.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

namespace CMAdapter
{
	[MiscellaneousBits(1)] //_MIXED_LAYOUT
    public class CDataSetDescriptorCM93V3
    {
		/// <summary>
		/// The cover is a GeoRectNet, given by its south-west and north-east corners.
		/// </summary>
		public GeoRectNet    m_grcCover;			// BB
		public uint     m_ulScale;			// uiCS
		public uint     m_ulLevel;			// piLV
        public ushort   m_usEditionNumber;	// uiC   
        public ushort   m_usUpdateNumber;	// uiC   
        public DateTime m_ftUpdateTime;		// pz    
        public DateTime m_ftIssueTime;		// pz    
		public uint     m_ulSourceType;		// uiCS
		public uint     m_ulProducingAgency;// uiCS
		public uint     m_ulSourceProducingAgency;// uiCS
		public uint     m_ulUpdatingSystem;	// uiCS
		public string   m_szSourceIdentificationCode;
		public uint     m_ulFlags;			// piFLBIT
		public string   m_szFileName;
		public uint       m_ulIntendedUsage;		// uiCS
		public Guid       m_Guid;
	}
}
