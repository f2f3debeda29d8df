/*
 * Persists window settings for the map view, source detection and update checks using protocol
 * buffers. FoxhuntRTMain fills one of these when it closes and reads it back at startup. Custom
 * map markers are converted to and from the serializable CustomMarker form on the way in and out.
 */
using GARMETIX.Spectrum.DFTools.DirectionFinder;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Classes;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Controls;
using GARMETIX.Spectrum.Foxhunt.RT.Forms;
using GMap.NET.WindowsForms.Markers;
using Ionic.Zip;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace GARMETIX.Spectrum.Foxhunt.RT.Classes
{
	[ProtoContract()]
	public partial class ApplicationSettings
	{
		//Settings
		[ProtoMember(1)]
		public DirectionFinderMap.MapAppearanceType MapAppearanceType = DirectionFinderMap.MapAppearanceType.StreetView;
		[ProtoMember(2)]
		public GeoCoordinate.Format GPSType = GeoCoordinate.Format.DDDddd;

        /// <summary>
        /// These numbers are the stored field keys. Renumbering a member means it no longer reads
        /// the value saved under its old number. Keys 3, 8, 9 and 10 are not used here.
        /// </summary>
        [ProtoMember(4)]
        public double MapZoomLevel;
		[ProtoMember(5)]
		public GMap.NET.PointLatLng MapPosition;
		[ProtoMember(6)]
		public double SearchAreaSize = 10000;
		[ProtoMember(7)]
		public double ColorizationPercentage = 0.7;

		[ProtoMember(11)]
		public string Version;
		[ProtoMember(12)]
		public bool CheckForUpdates = true;
		[ProtoMember(13)]
		public bool AutoInstallUpdates = false;
		/// <summary>
		/// This field is private, but it is still serialized through its attribute; only the two
		/// marker methods below touch it.
		/// </summary>
		[ProtoMember(14)]
		private List<CustomMarker> Locations = new List<CustomMarker>();
	}

	public partial class ApplicationSettings
	{
		/// <summary>
		/// Builds one map marker per stored location, bound to the given map, in stored order. An
		/// empty store gives an empty list.
		/// </summary>
		public List<GMarkerGoogle> LoadCustomMarkers(DirectionFinderMap map)
		{
			List < GMarkerGoogle > list = new List<GMarkerGoogle>();
			Locations.ForEach(x => list.Add(x.GetAsMarker(map)));
			return list;
		}

		/// <summary>
		/// Replaces, rather than merges, the stored locations with the given markers; an empty list
		/// clears them.
		/// </summary>
		public void SaveCustomMarkers(List<GMarkerGoogle> markerList)
		{
			Locations.Clear();
			markerList.ForEach(x => Locations.Add(new CustomMarker(x)));
		}
	}
}
