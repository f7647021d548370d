using System;
using System.Drawing;
using DevExpress.XtraGrid.Views.Grid;

namespace TorraNor.Utilities.DevEx.DataEntry
{
    /// <summary>
    /// Extensions for XtraGrid.
    /// </summary>
    public static class XtraGridExtensions
    {
        /// <summary>
        /// Gets the XtraGrid hit cell's content.
        /// Pass "hitPoint" from the XtraGrid's view CustomDrawCell event.
        /// </summary>
        /// <param name="hitPoint">Hit point.</param>
        /// <param name="view">View.</param>
		/// <returns>
		/// cell content
		/// </returns>
        public static object GetXtraGridCellContent(this Point hitPoint, GridView view)
        {
            if (view == null) throw new ArgumentNullException("view");

            // Coordinates must be relative to the grid control, as in the view's own events.
            var hitInfo = view.CalcHitInfo(hitPoint);

            if (hitInfo.InRowCell)
            {
                // Returns null when the point is not over a data cell, for example on a header or
                // empty area.
                return view.GetRowCellValue(hitInfo.RowHandle, hitInfo.Column);
            }

            return null;
        }

		/// <summary>
		/// Gets type of the xtra grid hit.
		/// 
		/// </summary>
		/// <param name="hitPoint">Hit point.</param>
		/// <param name="view">View.</param>
		/// <returns>
		/// string representation of the hit point type
		/// </returns>
		public static string GetXtraGridHitType(this Point hitPoint, GridView view)
		{
            if (view == null) throw new ArgumentNullException("view");

			var hitInfo = view.CalcHitInfo(hitPoint);

			return hitInfo.HitTest.ToString();
		}

		/// <summary>
		/// Gets the XtraGrid hit cell's content by col.
		/// References grid column by column name.
		/// Pass "hitPoint" from the XtraGrid's view CustomDrawCell event.
		/// </summary>
		/// <param name="hitPoint">Hit point.</param>
		/// <param name="view">View.</param>
		/// <param name="columnName">Name of the column.</param>
		/// <returns>
		/// cell conent
		/// </returns>
		public static object GetXtraGridCellContentByColumnName(this Point hitPoint, GridView view, string columnName)
		{
            if (view == null) throw new ArgumentNullException("view");
            // Empty column names are rejected along with null, with the same exception type.
            if (String.IsNullOrEmpty(columnName)) throw new ArgumentNullException("columnName");

            var hitInfo = view.CalcHitInfo(hitPoint);

			if (hitInfo.InRowCell)
			{
				// Reads the named column of the hit row, which need not be the column under the
				// point.
				return view.GetRowCellValue(hitInfo.RowHandle, columnName);
			}

			return null;
		}

		/// <summary>
		/// Gets the XtraGrid hit row's content.
		/// Pass "hitPoint" from the XtraGrid's view CustomDrawCell event.
		/// </summary>
		/// <param name="hitPoint">Hit point.</param>
		/// <param name="view">View.</param>
		/// <returns>the row</returns>
		public static object GetXtraGridRowContent(this Point hitPoint, GridView view)
		{
            if (view == null) throw new ArgumentNullException("view");

            var hitInfo = view.CalcHitInfo(hitPoint);

			// No InRowCell check here, so a point outside any row passes an invalid handle to
			// GetRow; the result is then up to the grid.
			return view.GetRow(hitInfo.RowHandle);
		}
	}
}
