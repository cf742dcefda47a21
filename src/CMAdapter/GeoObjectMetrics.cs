using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices.ComTypes;

using Microsoft.VisualC;

namespace CMAdapter
{
    public partial class GeoObjectMetrics
    {
        #region constructors

        /// <summary>
        /// Creates GeoObjectMetrics from native metrics TMapMetrics.
        /// </summary>
        /// <param name="pTMM">The pointer to TMapMetrics.</param>
		public unsafe GeoObjectMetrics(TMapMetrics* pTMM)
        {
            // All fields are reset before _Create runs, so a null pointer or unhandled type leaves
            // a GOM_NONE object with no vertices and no path.
            m_bfCreated = GOM_TYPE.GOM_NONE;
            m_aVertices = null;
            m_iVertices = 0;
            m_Path = null;

            // The metrics type comes only from _Create and gates every accessor below.
            m_bfCreated = _Create(pTMM);
        }

        /// <summary>
        /// Gets the GOM_TYPE - type of metrics object.
        /// </summary>
        /// <returns>GOM_TYPE -Type of metrics.</returns>
        public GOM_TYPE MetricsType
        {
            get
            {
                return m_bfCreated;
            }
        }

        /// <summary>
        /// Gets the array of vertices of the point object.
        /// </summary>
        /// <returns> Point[] -Array of vertices of this point object.</returns>
        public Point[] Vertices
        {
            get
            {
                // Vertices are exposed only for GOM_POINT; both single points and 3D point sets
                // report this type.
                if (GOM_TYPE.GOM_POINT == m_bfCreated)
                {
                    return m_aVertices;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Gets count of vertices of the point object.
        /// </summary>
        /// <returns> Integer -Count of vertices of this point object.</returns>
        public int VerticesCount
        {
            get
            {
                // Returns 0 rather than a stale count whenever the object is not a point type.
                if (GOM_TYPE.GOM_POINT == m_bfCreated)
                {
                    return m_iVertices;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Gets the GraphicsPath of line or area object.
        /// </summary>
        /// <returns> GraphicsPath - metrics of line or area object.</returns>
        public GraphicsPath Path
        {
            get
            {
                // The path is exposed only for line and area types; other types get null even if
                // m_Path is set.
                if ((GOM_TYPE.GOM_LINE == m_bfCreated) ||
                    (GOM_TYPE.GOM_AREA == m_bfCreated))
                {
                    return m_Path;
                }
                else
                {
                    return null;
                }
            }
        }

        #endregion

        #region methods

        /// <summary>
        /// Creates GeoObjectMetrics from native metrics TMapMetrics.
        /// </summary>
        /// <param name="pTMM">The pointer to TMapMetrics.</param>
        /// <returns>GOM_TYPE -Type of created metrics.</returns>
		protected unsafe GOM_TYPE _Create(TMapMetrics* pTMM)
        {
            GOM_TYPE ftRes = GOM_TYPE.GOM_NONE;

            // A null pointer yields GOM_NONE without touching any member.
            if (pTMM == null)
            {
                return GOM_TYPE.GOM_NONE;
            }

            // Triangle and unused data types, and any value not listed, fall through and leave
            // GOM_NONE.
            switch (pTMM->DataType)
            {
                case TMapDataType.MD_POINT:
					ftRes = _Create_P(pTMM); break;
                case TMapDataType.MD_LINE:
                    ftRes = _Create_L(pTMM); break;
                case TMapDataType.MD_AREA:
                    ftRes = _Create_A(pTMM); break;
                case TMapDataType.MD_TRIANGLE:
                    break;
                case TMapDataType.MD_NOT_USED_DONOT_USE:
                    break;
                case TMapDataType.MD_T3D:
                    ftRes = _Create_3D(pTMM); break;
            }

            return ftRes;
        }


        /// <summary>
        /// Creates GeoObjectMetrics for Point Type object from native metrics TMapMetrics.
        /// </summary>
        /// <param name="pTMM">The pointer to TMapMetrics.</param>
        /// <returns>GOM_TYPE -GOM_POINT if all OK.</returns>
		protected unsafe GOM_TYPE _Create_P(TMapMetrics* pTMM)
        {
            if (pTMM == null)
            {
                return GOM_TYPE.GOM_NONE;
            }
            // A point object always holds exactly one vertex.
            m_iVertices = 1;
            m_aVertices = new Point[m_iVertices];

            //create point
            // Only X and Y are copied from the native point into the managed vertex.
			m_aVertices[0] = new Point(pTMM->TMapMetrics_U.P.X, pTMM->TMapMetrics_U.P.Y);
            return GOM_TYPE.GOM_POINT;
        }


        /// <summary>
        /// Creates GeoObjectMetrics for 3D Point Type object from native metrics TMapMetrics.
        /// </summary>
        /// <param name="pTMM">The pointer to TMapMetrics.</param>
        /// <returns>GOM_TYPE -GOM_POINT if all OK.</returns>
		protected unsafe GOM_TYPE _Create_3D(TMapMetrics* pTMM)
        {
            if (pTMM == null)
            {
	            return GOM_TYPE.GOM_NONE;
            }

			// Count sizes the array; a count of 0 gives an empty array but still reports
			// GOM_POINT.
			m_iVertices = pTMM->TMapMetrics_U.T3D.Count;
            m_aVertices = new Point[m_iVertices];

			TMapMetrics_T3D_POINT* pTPDA = pTMM->TMapMetrics_U.T3D.pTPDA;
            for (int i = 0; i < pTMM->TMapMetrics_U.T3D.Count; ++i)
            {
                //create points
                m_aVertices[i] = new Point(pTPDA->X, pTPDA->Y);

				// Advances one native element per vertex, so pTPDA must point to at least Count
				// elements.
				pTPDA++;
            }
            // 3D data is reported as a point type, so Vertices and VerticesCount expose it.
            return GOM_TYPE.GOM_POINT;
        }
        #endregion

        /// <summary>
        /// Enum of main type of metrics object.
        /// </summary>
        public enum GOM_TYPE
        {
            /// <summary>
            /// Area.
            /// </summary>
            GOM_AREA = 3,

            /// <summary>
            /// Line.
            /// </summary>
            GOM_LINE = 2,

            /// <summary>
            /// point.
            /// </summary>
            GOM_POINT = 1,

            /// <summary>
            /// None.
            /// </summary>
            GOM_NONE = 0,
        };

        #region private members

        /// <summary>
        /// Type of created metrics.
        /// </summary>
		protected GOM_TYPE m_bfCreated;

        /// <summary>
        /// Array of vertices.
        /// </summary>
        protected Point[] m_aVertices;

        /// <summary>
        /// Count of vertices.
        /// </summary>
        protected int m_iVertices;

        /// <summary>
        /// Graphic path of line or area object.
        /// </summary>
        protected GraphicsPath m_Path;

        #endregion
    }

}
