/*
 * Holds the persisted application settings as a protobuf-net contract and converts custom map
 * markers to and from a serializable form. The map position is stored as private Latitude and
 * Longitude members. Custom markers are kept as a private list that only SaveCustomMarkers
 * rebuilds and only LoadCustomMarkers turns back into markers. GPSType also sets the coordinate
 * format in marker tooltips.
 */
using GARMETIX.Spectrum.DFTools.DirectionFinder.Classes;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Controls;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Markers;
using GMap.NET;
using GMap.NET.WindowsForms;
using ProtoBuf;
using System;
using System.Collections.Generic;

namespace GARMETIX.Spectrum.Foxhunt.RT.Classes
{
	/// <summary>
	/// The ProtoMember numbers identify each field in the serialized data, so changing or reusing
	/// one stops earlier saved settings from loading into the right property.
	/// </summary>
	[ProtoContract]
	internal class ApplicationSettings
	{
		public ApplicationSettings() { }

		[ProtoMember(11)]
		public bool AutoInstallUpdates { get; set; }

		[ProtoMember(10)]
		public bool CheckForUpdates { get; set; }

		[ProtoMember(7)]
		public double ColorizationPercentage { get; set; }

		[ProtoMember(2)]
		public GeoCoordinate.Format GPSType { get; set; }

		[ProtoMember(1)]
		public DirectionFinderMap.MapAppearanceType MapAppearanceType { get; set; }

		/// <summary>
		/// Not serialized itself; a position set here is saved through tags 4 and 5.
		/// </summary>
		public PointLatLng MapPosition
		{
			get { return new PointLatLng(Latitude, Longitude); }
			set
			{
				Latitude = value.Lat;
				Longitude = value.Lng;
			}
		}

		[ProtoMember(3)]
		public double MapZoomLevel { get; set; }

		[ProtoMember(6)]
		public int SearchAreaSize { get; set; }

		[ProtoMember(9)]
		public string Version { get; set; }

		/// <summary>
		/// Serialized although private, because protobuf-net honours ProtoMember on private
		/// members; it stays null until something is saved or loaded.
		/// </summary>
		[ProtoMember(8)]
		private List<MarkerDescription> CustomMarkers { get; set; }

		[ProtoMember(4)]
		private double Latitude { get; set; }

		[ProtoMember(5)]
		private double Longitude { get; set; }

		/// <summary>
		/// Builds one new marker per stored description, in stored order, attached to Host; with no
		/// stored list the result is an empty list, not null.
		/// </summary>
		public List<GMapCustomMarker> LoadCustomMarkers(DirectionFinderMap Host)
		{
			var markers = new List<GMapCustomMarker>();
			if (CustomMarkers != null)
			{
				foreach (MarkerDescription custom in CustomMarkers)
				{
					var marker = new GMapCustomMarker(new PointLatLng(custom.Lat, custom.Lng), Host)
					{
						CommentsBox =
						{
							Text = custom.Text
						},
						IdentBox =
						{
							Text = custom.Title
						},
						BearingBox =
						{
							Text = custom.Radial
						},
						FanOutBox =
						{
							Text = custom.RadialFanOut
						}
					};
					// The RLOS state is applied only when the new marker's Tag holds an RLOSState,
					// setting both its enabled flag and whether its marker is plotted.
					if (marker.Tag is RLOSState)
					{
						var tag = marker.Tag as RLOSState;
						tag.Enabled = custom.RLOSState;
						tag.Marker.ShouldBePlotted = custom.RLOSState;
					}
					marker.AntHeight = custom.AntHeight;
					marker.IsHitTestVisible = true;
					marker.ToolTipMode = MarkerTooltipMode.Never;
					// ToolTipMode Never keeps this text from showing by itself.
					marker.ToolTipText = "Latitude: " + GeoCoordinate.Convert(custom.Lat, GPSType) +
										 "\nLongitude: " + GeoCoordinate.Convert(custom.Lng, GPSType);
					markers.Add(marker);
				}
			}
			return markers;
		}

		/// <summary>
		/// Replaces the stored list with one description per marker, in list order; an empty input
		/// leaves an empty, non-null list.
		/// </summary>
		public void SaveCustomMarkers(List<GMapCustomMarker> markers)
		{
			if (CustomMarkers == null)
			{
				CustomMarkers = new List<MarkerDescription>();
			}
			else
			{
				CustomMarkers.Clear();
			}
			if (markers.Count != 0)
			{
				foreach (GMapCustomMarker marker in markers)
				{
					// Markers without an RLOSState tag are saved with height "0" and RLOS off;
					// otherwise the height comes from the tag, not the marker's AntHeight.
					string antHeight = "0";
					bool rlosState = false;
					if (marker.Tag is RLOSState tag)
					{
						antHeight = tag.Height.ToString();
						rlosState = tag.Enabled;
					}

					CustomMarkers.Add(new MarkerDescription(
						marker.Position.Lat,
						marker.Position.Lng,
						marker.CommentsBox.Text,
						marker.IdentBox.Text,
						marker.BearingBox.Text,
						marker.FanOutBox.Text,
						antHeight,
						rlosState));
				}
			}
		}
	}

	/// <summary>
	/// Flat copy of one custom marker: position, the texts of its comment, ident, bearing and
	/// fan-out boxes, antenna height as text and RLOS flag.
	/// </summary>
	[ProtoContract]
	internal class MarkerDescription
	{
		public MarkerDescription() { }

		public MarkerDescription(double lat, double lng, string text, string title,
								 string radial, string radialFanOut, string antHeight, bool rlosState)
		{
			Lat = lat;
			Lng = lng;
			Text = text;
			Title = title;
			Radial = radial;
			RadialFanOut = radialFanOut;
			AntHeight = antHeight;
			RLOSState = rlosState;
		}

		[ProtoMember(7)]
		public string AntHeight { get; set; }

		[ProtoMember(1)]
		public double Lat { get; set; }

		[ProtoMember(2)]
		public double Lng { get; set; }

		[ProtoMember(5)]
		public string Radial { get; set; }

		[ProtoMember(6)]
		public string RadialFanOut { get; set; }

		[ProtoMember(8)]
		public bool RLOSState { get; set; }

		[ProtoMember(3)]
		public string Text { get; set; }

		[ProtoMember(4)]
		public string Title { get; set; }
	}
}
