using System.Drawing;
using System.Drawing.Drawing2D;

namespace CMAdapter
{
    public partial class GeoObjectMetrics
    {
        #region methods

        /// <summary>
        /// Creates GeoObjectMetrics for Line Type object from native metrics TMapMetrics.
        /// </summary>
        /// <param name="pTMM">The pointer to TMapMetrics.</param>
        /// <returns>GOM_TYPE -GOM_LINE if all OK.</returns>
        protected unsafe GOM_TYPE _Create_L(TMapMetrics* pTMM)
        {
            if (pTMM == null)
            {
                return GOM_TYPE.GOM_NONE;
            }
            // A line is an open figure through its points in order.
            m_Path = _Create_Path(pTMM->TMapMetrics_U.L);
            return GOM_TYPE.GOM_LINE;
        }

        /// <summary>
        /// Creates GeoObjectMetrics for Area Type object from native metrics TMapMetrics.
        /// </summary>
        /// <param name="pTMM">The pointer to TMapMetrics.</param>
        /// <returns>GOM_TYPE -GOM_AREA if all OK.</returns>
        protected unsafe GOM_TYPE _Create_A(TMapMetrics* pTMM)
        {
            if (pTMM == null)
            {
                return GOM_TYPE.GOM_NONE;
            }
            // An area is the same figure, closed back to its first point.
            m_Path = _Create_Path(pTMM->TMapMetrics_U.A);
            m_Path.CloseFigure();
            return GOM_TYPE.GOM_AREA;
        }

        /// <summary>
        /// Creates a GraphicsPath through the Count native points in order.
        /// </summary>
        protected unsafe GraphicsPath _Create_Path(TMapMetrics_POLY TMP)
        {
            Point[] aPoints = new Point[TMP.Count];
            for (int i = 0; i < TMP.Count; ++i)
            {
                aPoints[i] = new Point(TMP.pTPDA[i].X, TMP.pTPDA[i].Y);
            }
            GraphicsPath path = new GraphicsPath();
            path.AddLines(aPoints);
            return path;
        }

        #endregion
    }
}
