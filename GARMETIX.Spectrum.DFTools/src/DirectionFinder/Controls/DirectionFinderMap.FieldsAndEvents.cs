/*
 * Holds shared members of the direction-finder map control: a logger, a two-value map appearance
 * enum, one static lock object and a delegate type for column-click style notifications.
 */
namespace GARMETIX.Spectrum.DFTools.DirectionFinder.Controls
{
    #region namespace imports
    using GMap.NET;
    using GMap.NET.MapProviders;
    using GMap.NET.WindowsForms;
    using GMap.NET.WindowsForms.Markers;
    using GMap.NET.WindowsForms.ToolTips;
    using log4net;
    using System.IO.Compression;
    using System.Management;
    using System.Windows.Forms;
    #endregion
    public partial class DirectionFinderMap : DirectionFinderControl
    {
        /// <summary>
        /// Static, so every map instance writes through the one logger named "DF Map".
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger("DF Map");

        #region Fields

        #region public fields

        public enum MapAppearanceType
        {
            StreetView,
            SatelliteView
        }

        #endregion public fields

        #region Private Field

        #region privates fields

        /// <summary>
        /// Static, so a lock taken on it serializes across all map instances, not per control.
        /// </summary>
        private static object _locker = new object();
        #endregion privates fields

        #endregion Private Field

        #endregion Fields

        #region Events

        #region public events

        /// <summary>
        /// Uses the Windows Forms ColumnClickEventArgs, so handlers receive the clicked column
        /// index.
        /// </summary>
        public delegate void MultisiteEventHandler(object sender, ColumnClickEventArgs e);
        #endregion public events

        #endregion Events
    }
}
