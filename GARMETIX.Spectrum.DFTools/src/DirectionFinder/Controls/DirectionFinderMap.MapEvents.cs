/*
 * Handles mouse and marker events on the direction-finder map and imports and exports map markers.
 * Marker enter and leave events choose the marker that may be dragged and build the list of
 * markers under the pointer. A drag then runs through MouseDown, MouseMove and MouseUp, which
 * share currentMarker, isDraggingMarker, exceededDraggingThreshold and the drag start point.
 * Dragging the four corner markers of the known-source polygon reshapes it, and
 * KnownSourceRectangle is recomputed as fractions of the heat-map extent. Custom markers can be
 * read from and written to CSV and written to KML, while KML/KMZ placemarks load into their own
 * layer as points and outlined lines.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using GMap.NET;
using GMap.NET.MapProviders;
using GMap.NET.WindowsForms;
using GMap.NET.WindowsForms.Markers;
using GARMETIX.Spectrum.CALVEFENDataSearch.Base;
using GARMETIX.Spectrum.CALVEFENDataSearch.Controls;
using UnitsNet;
using UnitsNet.Units;
using FileHelpers;
using GARMETIX.Spectrum.Utilities;
using SharpKml.Engine;
using System.Linq.Expressions;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Classes;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Markers;
using GARMETIX.Spectrum.GeoLocationLib;
using System.Collections.Concurrent;
using log4net;
using System.Drawing.Drawing2D;
using MathNet.Filtering.FIR;

namespace GARMETIX.Spectrum.DFTools.DirectionFinder.Controls
{
	public partial class DirectionFinderMap : DirectionFinderControl
	{

		/// <summary>
		/// Returns an empty rectangle unless the polygon layer has at least four markers. Markers 0
		/// and 2 are taken as opposite corners, and their latitudes and longitudes are first sorted
		/// so that topLat is the smaller latitude and lftLng the smaller longitude.
		/// </summary>
		RectangleF GetKnownSourceBlockingPercentages()
		{
			RectangleF r = new RectangleF(0, 0, 0, 0);
			if (polygons.Markers.Count >= 4)
			{
				GMapMarker topLeft = polygons.Markers[0],
				botRight = polygons.Markers[2];

				double topLat = botRight.Position.Lat, botLat = topLeft.Position.Lat,
				lftLng = topLeft.Position.Lng, rytLng = botRight.Position.Lng;

				if (topLat > botLat)
				{
					double temp = topLat;
					topLat = botLat;
					botLat = temp;
				}

				if (lftLng > rytLng)
				{
					double temp = lftLng;
					lftLng = rytLng;
					rytLng = temp;
				}

				// Each edge becomes a fraction of the span from heatTL to heatBR. For example,
				// with heatTL.Lat 10, heatBR.Lat 0 and corner latitudes 8 and 4, Y = (8-10)/(0-10)
				// = 0.2 and Height = 0.6 - 0.2 = 0.4. Corners outside the heat map give values
				// below 0 or above 1.
				r.Y = (float)interpolate(heatTL.Lat, heatBR.Lat, botLat);
				r.Height = (float)interpolate(heatTL.Lat, heatBR.Lat, topLat) - r.Y;
				r.X = (float)interpolate(heatTL.Lng, heatBR.Lng, lftLng);
				r.Width = (float)interpolate(heatTL.Lng, heatBR.Lng, rytLng) - r.X;
			}
			return r;
		}

		/// <summary>
		/// Linear position of x between a and b: it gives 0 at a and 1 at b. For example, a=10,
		/// b=0, x=8 gives 0.2.
		/// </summary>
		double interpolate(double a, double b, double x)
		{
			return (x - a) / (b - a);
		}

		/// <summary>
		/// Rebuilds the known-source polygon from the polygon markers, taken in layer order, and
		/// then refreshes KnownSourceRectangle.
		/// </summary>
		void RegeneratePolygon()
		{
			var points = new List<PointLatLng>();

			foreach (var m in polygons.Markers)
			{
				// Add marker index
				if (m is GMapPolygonMarker)
				{
					// The tag stores the index of the marker's vertex, which MainMap_MouseMove
					// reads to move the matching polygon point while a marker is dragged. Markers
					// of other types get no index.
					m.Tag = points.Count;
					points.Add(m.Position);
				}
			}

			// The first call creates the polygon with a translucent fill. Later calls reuse the
			// same object and add it back if the layer's polygons have been cleared.
			if (polygon == null)
			{
				polygon = new GMapPolygon(points, "known source")
				{
					Fill = new SolidBrush(Color.FromArgb(100, Color.AliceBlue)),
				};
				polygons.Polygons.Add(polygon);
			}
			else
			{
				polygon.Points.Clear();
				polygon.Points.AddRange(points);
				if (polygons.Polygons.Count == 0)
				{
					polygons.Polygons.Add(polygon);
				}
				else
				{
					MainMap.UpdatePolygonLocalPosition(polygon);
				}
			}
			KnownSourceRectangle = GetKnownSourceBlockingPercentages();
		}

		// Convert Degrees to Radian  
		double ToRad(double degrees)
		{
			return degrees * Math.PI / 180;
		}

		// Convert Radian to Degrees  
		double ToDegrees(double rad)
		{
			return rad * 180 / Math.PI;
		}

		private void MainMap_DoubleClick(object sender, EventArgs e)
		{
			// The cursor's screen position is converted into map-control coordinates and then into
			// latitude and longitude, so the map centres on the point that was double-clicked.
			Point p = MainMap.PointToClient(Cursor.Position);
			PointLatLng point = MainMap.FromLocalToLatLng(p.X, p.Y);
			MainMap.Position = point;
		}

		private void MainMap_OnPositionChanged(PointLatLng point)
		{
			// When a circle search pad exists, each map move sets the search circle's centre to
			// the new map centre and switches the search to a circle search.
			if (circleSearchAdvPad != null)
			{
				circleSearchAdvPad.circleCenter.Coordinates = new GeoLocationType(point.Lat, point.Lng);
				searchParameters.SearchType = CALVEFENSearchTypes.Circle;
			}
		}

		/// <summary>
		/// Custom, RFI, polygon and KML markers can become currentMarker, the drag candidate, but
		/// only while no drag is running. Custom, KML, GMF and multisite markers are added to
		/// mouseOveredMarkers, which feeds the click tooltip. Custom markers are added even during
		/// a drag.
		/// </summary>
		private void MainMap_OnMarkerEnter(GMapMarker item)
		{
			if (custom.Markers.Contains(item))
			{
				if (!isDraggingMarker)
				{
					currentMarker = item;
				}
				mouseOveredMarkers.Add(item);
			}
			else if (rfi.Markers.Contains(item) && !isDraggingMarker)
			{
				currentMarker = item;
			}
			else if (polygons.Markers.Contains(item) && !isDraggingMarker)
			{
				currentMarker = item;
			}
			else if (kmlLayer.Markers.Contains(item) && !isDraggingMarker)
			{
				currentMarker = item;
				mouseOveredMarkers.Add(item);
			}
            else if (gmf.Markers.Contains(item) || multisite.Markers.Contains(item))
            {
				mouseOveredMarkers.Add(item);
			}
		}

		/// <summary>
		/// Keeps mouseOveredMarkers limited to the markers now under the pointer.
		/// </summary>
		private void MainMap_OnMarkerLeave(GMapMarker item)
		{
			if (mouseOveredMarkers.Contains(item))
			{
				mouseOveredMarkers.Remove(item);
			}
        }

		private void MainMap_OnMarkerClick(GMapMarker item, MouseEventArgs e)
		{
			// A press that moved past the drag threshold counts as a drag, not a click, so it
			// raises no event and shows no tooltip.
			if (!exceededDraggingThreshold)
			{
				if (multisite.Markers.Contains(item))
                {
                    if (MultisiteMarkerClicked != null)
                    {
						// The multisite node ID is passed to subscribers inside a
						// ColumnClickEventArgs.
						MultisiteMarkerClicked.Invoke(this, new ColumnClickEventArgs((item as GMapNodeMarker).NodeID));
					}
                }
				if (mouseOveredMarkers.Contains(item))
				{
					// The tooltip lists every marker now under the pointer, not just the one
					// clicked.
					ShowCALVEFENMarkerTooltip(item, mouseOveredMarkers);
				}
			}
		}

		private void MainMap_MouseEnter(object sender, EventArgs e)
		{
			mousePos.Visible = true;
		}

		private void MainMap_MouseLeave(object sender, EventArgs e)
		{
			mousePos.Visible = false;
		}

		private void MainMap_MouseUp(object sender, MouseEventArgs e)
		{
            // These checks run before the drag state is reset below, because they need
            // currentMarker and isDraggingMarker. RFIMarkerMoved fires whenever a drag started on
            // an RFI marker, even if the pointer never passed the threshold.
            if (polygons.Markers.Contains(currentMarker))
			{
				KnownSourceRectangle = GetKnownSourceBlockingPercentages();
			}
			if (isDraggingMarker && rfi.Markers.Contains(currentMarker) && RFIMarkerMoved != null)
            {
				RFIMarkerMoved.Invoke(this, new EventArgs());
			}
			exceededDraggingThreshold = false;
			isDraggingMarker = false;
			currentMarker = null;
		}

		private void MainMap_MouseDown(object sender, MouseEventArgs e)
		{
			// A drag starts only on a left press while the candidate marker set by
			// MainMap_OnMarkerEnter is still under the pointer.
			if (e.Button == MouseButtons.Left && currentMarker != null && currentMarker.IsMouseOver)
			{
				isDraggingMarker = true;
				// This start point is used by MainMap_MouseMove for its 6-pixel drag threshold.
				draggingStart.X = e.X;
				draggingStart.Y = e.Y;

				// This is the cursor's offset from the marker's horizontal centre and top edge.
				draggingOffset.X = e.X - (currentMarker.LocalPosition.X + (currentMarker.Size.Width / 2));
				draggingOffset.Y = e.Y - (currentMarker.LocalPosition.Y);
			}
		}

		private void MainMap_MouseMove(object sender, MouseEventArgs e)
		{
			// With no button held, the coordinate readout follows the pointer in the format chosen
			// by GPSType.
			if (e.Button == MouseButtons.None)
			{
				PointLatLng geo = MainMap.FromLocalToLatLng(e.X, e.Y);
				string lat = "Lat: " + GeoCoordinate.Convert(geo.Lat, GPSType),
					lng = "Lng: " + GeoCoordinate.Convert(geo.Lng, GPSType);
				mousePos.Text = $"{lat}\r\n{lng}";
			}
			else if (e.Button == MouseButtons.Left && currentMarker != null)
			{
				if (isDraggingMarker)
				{
					// The marker moves only after the pointer has gone at least 6 pixels on either
					// axis from the press point. Once that happens the flag stays set until mouse
					// up, so moving back near the start keeps the drag going.
					if (exceededDraggingThreshold || Math.Abs(e.X - draggingStart.X) >= 6 || Math.Abs(e.Y - draggingStart.Y) >= 6)
					{
						exceededDraggingThreshold = true;
						
						PointLatLng geo = MainMap.FromLocalToLatLng(e.X, e.Y);
						string lat = GeoCoordinate.Convert(geo.Lat, GPSType),
							lng = GeoCoordinate.Convert(geo.Lng, GPSType);
						mousePos.Text = $"Lat: {lat}\r\nLng: {lng}";

						if (currentMarker is GMapPolygonMarker)
						{
							// This index was assigned by RegeneratePolygon. Markers without an
							// index move, but no polygon vertex follows them.
							var index = (int?)currentMarker.Tag;
							if (index != null)
							{
								if (index < polygon.Points.Count)
								{
									polygon.Points[(int)index] = geo;
								}
							
								// Corners 0 and 2 are opposite corners. Marker 1 shares its
								// latitude with corner 0 and its longitude with corner 2, and
								// marker 3 does the reverse, so the shape stays aligned to
								// latitude and longitude. For example, with 0=(10,20) and
								// 2=(5,30), dragging 0 to (12,18) gives 1=(12,30) and 3=(5,18).
								// Dragging corner 1 or 3 moves only that vertex.
								if (index == 0 && index < polygon.Points.Count)
								{
									var latMarker = polygons.Markers[1];
									var lngMarker = polygons.Markers[3];
									polygons.Markers[1].Position = new PointLatLng(geo.Lat, latMarker.Position.Lng);
									polygons.Markers[3].Position = new PointLatLng(lngMarker.Position.Lat, geo.Lng);
									polygon.Points[1] = polygons.Markers[1].Position;
                                    polygon.Points[3] = polygons.Markers[3].Position;
								}

								if (index == 2 && index < polygon.Points.Count)
								{
									var latMarker = polygons.Markers[1];
									var lngMarker = polygons.Markers[3];
									polygons.Markers[1].Position = new PointLatLng(latMarker.Position.Lat, geo.Lng);
									polygons.Markers[3].Position = new PointLatLng(geo.Lat, lngMarker.Position.Lng);
									polygon.Points[1] = polygons.Markers[1].Position;
									polygon.Points[3] = polygons.Markers[3].Position;
								}
								MainMap.UpdatePolygonLocalPosition(polygon);
							}
							currentMarker.Position = geo;
						}
						else
						{
							// A marker that carries an RLOSState moves its linked RLOS marker with
							// it, and its tooltip shows the new coordinates.
							if (currentMarker.Tag != null && currentMarker.Tag is RLOSState)
							{
								((RLOSState)currentMarker.Tag).Marker.Position = geo;
							}
							currentMarker.ToolTipText = $"Latitude: {lat}\nLongitude: {lng}";
							currentMarker.Position = geo;
						}
						MainMap.Refresh();
					}
				}
			}
		}

		private void MainMap_OnMapZoomChanged()
		{
			// The heat-map overlays are anchored at heatTL and resized on each zoom, because the
			// pixel size of their geographic area changes with the zoom level.
			if (standaloneHeatMap != null)
			{
				standaloneHeatMap.Position = heatTL;
				standaloneHeatMap.Size = GetHeatmapSize();
			}
			if (multisiteHeatMap != null)
			{
				multisiteHeatMap.Position = heatTL;
				multisiteHeatMap.Size = GetHeatmapSize();
			}
			if (circleSearchAdvPad != null)
				circleSearchAdvPad.circleCenter.Coordinates = new GeoLocationType(MainMap.Position.Lat, MainMap.Position.Lng);
		}

		private void ShowCALVEFENMarkerTooltip(GMapMarker mainMarker, List<GMapMarker> markers)
		{
			ToolTipContent box;
			// When the circle search pad is hosted on a form, picking a site in the tooltip sets
			// that site as the pad's SelectedSite.
			if (circleSearchAdvPad != null && this.circleSearchAdvPad.ParentForm != null)
			{
				box = new ToolTipContent(markers, this, (value) => { circleSearchAdvPad.SelectedSite = value; });
			}
			else
			{
				box = new ToolTipContent(markers, this);
			}

			var form = new UI.SuperContextMenu.PoperContainer(box);

			// The popup's region is the box plus a pointer arrow 25 pixels in from its left edge.
			// The offset places the arrow tip at the marker: for a marker at local (300,200) and a
			// box 100 high, the popup opens at (275,66), or at (275,90) for circle node markers,
			// which sit 24 pixels lower.
			int arrowShift = 25;
			box.AddArrow(MarkerRegionCreator.CreateBottom(-1, 0, box.Width - 1, box.Height, 0, arrowShift, MarkerRegionCreator.RectangleCorners.None), arrowShift);
			form.Region = new Region(MarkerRegionCreator.Create(0, 0, box.Width, box.Height, 0, arrowShift, MarkerRegionCreator.RectangleCorners.None));
			int yShift = 0;
			if (mainMarker is GMapCircleNodeMarker)
            {
				yShift = 24;
            }
			GPoint point = MainMap.FromLatLngToLocal(mainMarker.Position);
			point.Offset(-arrowShift, -34 - box.Height + yShift);
			form.Show(this, new Point((int)point.X, (int)point.Y));
		}

		/// <summary>
		/// Imports custom map markers
		/// </summary>
		public void ImportCustomMapMarkers()
		{
			OpenFileDialog ofd = new OpenFileDialog { Filter = "Custom Marker Files (*.csv)|*.csv", DefaultExt = "csv", AddExtension = true };

			if (ofd.ShowDialog() == DialogResult.OK)
			{
				FileHelperEngine<CustomMarker> engine = new FileHelperEngine<CustomMarker>();

				// In SaveAndContinue mode, FileHelpers collects bad records as errors instead of
				// throwing.
				engine.ErrorManager.ErrorMode = FileHelpers.ErrorMode.SaveAndContinue;

				// Read the file and fill the engine with the records
				CustomMarker[] results = engine.ReadFile(ofd.FileName);

				// If any record fails to read, no marker is added and every error message is
				// shown.
				if (engine.ErrorManager.ErrorCount > 0)
				{

					StringBuilder b = new StringBuilder();
					b.AppendLine("There was a problem reading the file.\n");
					foreach (ErrorInfo e in engine.ErrorManager.Errors) // Loops throug all the errors
					{
						b.AppendLine("Error: " + e.ExceptionInfo.Message + "\n");
					}

					MessageBox.Show(b.ToString(), "Cannot Read File");
					return;
				}
				else
				{

					// Access each record like this:
					foreach (var n in results)
					{
						AddCustomMarker(n);
					}

				}
			}
			
		}

		/// <summary>
		/// Exports custom map markers
		/// </summary>
		public void ExportCustomMapMarkers()
		{
			SaveFileDialog sfd = new SaveFileDialog { Filter = "Custom Marker Files (*.csv)|*.csv|KML File (*.kml)|*.kml", DefaultExt = "csv", AddExtension = true, FileName = "Custom Marker List.csv" };
			if (sfd.ShowDialog() == DialogResult.OK)
			{
				// FilterIndex is 1-based: 1 writes CSV and 2 writes KML.
				switch (sfd.FilterIndex)
				{
					case 1:
						List<CustomMarker> markers = new List<CustomMarker>();
						// Every marker in the custom layer must be a GMapCustomMarker, or this
						// cast throws.
						foreach (GMapCustomMarker marker in custom.Markers)
						{
							CustomMarker c = new CustomMarker()
							{
								Latitude = marker.Position.Lat,
								Longitude = marker.Position.Lng,
								Ident = marker.IdentBox.Text,
								Bearing = marker.BearingBox.Text,
								BearingFanOut = marker.FanOutBox.Text
							};
							if (marker.Tag != null && marker.Tag is RLOSState)
							{
								var t = marker.Tag as RLOSState;
								c.AntHeight = t.Height.ToString();
								c.RLOSState = t.Enabled.ToString();
								c.RLOSColor = ColorTranslator.ToHtml(t.Marker.Color);
							}
							else
							{
								// Markers without an RLOSState get an empty antenna height and
								// RLOS state, and RLOSColor is left unset.
								c.AntHeight = c.RLOSState = "";
							}
							c.Comments = marker.CommentsBox.Text;
							markers.Add(c);
						}
						FileHelperEngine<CustomMarker> ce = new FileHelperEngine<CustomMarker>();
						// This header text is written as the file's first line.
						ce.HeaderText = "Latitude,Longitude,Ident,Bearing,Beam Width,Ant Height,Comments,RLOS State,RLOS Color";
						ce.WriteFile(sfd.FileName, markers.ToArray());
						
						break;
					case 2:

						var doc = new SharpKml.Dom.Document();
						var kml = new SharpKml.Dom.Kml();
						kml.Feature = doc;

						// KML export keeps only each marker's position and ident; bearing, beam
						// width, RLOS data and comments are dropped.
						foreach (GMapCustomMarker marker in custom.Markers)
						{
							var placemark = new SharpKml.Dom.Placemark()
							{
								Geometry = new SharpKml.Dom.Point()
								{
									Coordinate = new SharpKml.Base.Vector(marker.Position.Lat, marker.Position.Lng),
								},
								Name = marker.IdentBox.Text,
							};

							doc.AddFeature(placemark);
						}

						var kmlfile = KmlFile.Create(kml, false);
						using (var stream = File.Create(sfd.FileName))
						{
							kmlfile.Save(stream);
						}
						
						break;
				}
			}
		}

		public void ImportKMLMarkers()
		{
			OpenFileDialog ofd = new OpenFileDialog { Filter = "KML/KMZ File (*.kml; *.kmz)|*.kml;*.kmz", DefaultExt = "kml", AddExtension = true };

			if (ofd.ShowDialog() == DialogResult.OK)
			{
				var fStream = new FileStream(ofd.FileName, FileMode.Open, FileAccess.Read);

				KmlFile kmlFile;
				// Only a lowercase ".kmz" extension takes the KMZ path; any other name is parsed
				// as plain KML.
				if (Path.GetExtension(ofd.FileName) == ".kmz")
				{
					Logger.Info($"KMZ Load: {ofd.FileName}");
					kmlFile = KmzFile.Open(fStream).GetDefaultKmlFile();
				}
				else
				{
					kmlFile = KmlFile.Load(fStream);
					Logger.Info($"KML Load: {ofd.FileName}");

				}
				var root = kmlFile.Root as SharpKml.Dom.Kml;
				if (root != null)
				{
					// Flatten walks all nested features, so placemarks inside folders are loaded
					// too.
					foreach (var placemark in root.Flatten().OfType<SharpKml.Dom.Placemark>())
					{
						if (placemark.Geometry.GetType().IsAssignableFrom(typeof(SharpKml.Dom.Point)))
						{
							var point = placemark.Geometry as SharpKml.Dom.Point;
							var newMarker = new GMapKMLPointMarker(new PointLatLng(point.Coordinate.Latitude, point.Coordinate.Longitude), placemark.Name);

							kmlLayer.Markers.Add(newMarker);
							Logger.Info($"KML Load: Placemark {placemark.Name} - Type Point");
						}
						else if (placemark.Geometry.GetType().IsAssignableFrom(typeof(SharpKml.Dom.LineString)))
						{
							SharpKml.Dom.LineString lineString = placemark.Geometry as SharpKml.Dom.LineString;
							Color c = Color.White;
							// If the line colour cannot be read from the resolved style, for
							// example because it has no line style, the whole placemark is skipped
							// and nothing is drawn for it.
							var style = SharpKml.Engine.StyleResolver.CreateResolvedStyle(placemark, kmlFile, SharpKml.Dom.StyleState.Normal);
							try
							{
								var cs32 = style.Line.Color.Value;
								c = Color.FromArgb(cs32.Argb);
							}
							catch
							{
								continue;
							}
								
							GMapRoute route = new GMapRoute(new List<PointLatLng>(), placemark.Name);
							GMapRoute repeaterBackRoute = new GMapRoute(new List<PointLatLng>(), $"BACK-{placemark.Name}");

							foreach (var v in lineString.Coordinates.AsEnumerable())
							{
								route.Points.Add(new PointLatLng(v.Latitude, v.Longitude));
								repeaterBackRoute.Points.Add(new PointLatLng(v.Latitude, v.Longitude));
							}

							var pen = new Pen(c, 2);
							var penBack = new Pen(UI.ColorAid.WBContrast(c), 4);

							route.Stroke = pen;
							repeaterBackRoute.Stroke = penBack;

							// Each line is drawn twice. The 4-pixel back route in a contrasting
							// colour is added first, so it lies under the 2-pixel coloured route
							// and outlines it.
							kmlLayer.Routes.Add(repeaterBackRoute);
							kmlLayer.Routes.Add(route);
							Logger.Info($"KML Load: Placemark {placemark.Name} - Type LineString");
						}
						else
						{
							Logger.Info($"KML Load: Placemark {placemark.Name} - Unknown Type");
						}
					}
				}
			}
		}

		public void ClearKMLMarkers()
		{
			Logger.Info("KMZ/KML unloaded...");
			// Routes, markers and polygons are disposed before Clear takes them off the layer, and
			// the map is then invalidated so it redraws without them.
			foreach (var r in kmlLayer.Routes)
			{
				r.Dispose();
			}
			foreach (var m in kmlLayer.Markers)
			{
				m.Dispose();
			}
			foreach (var p in kmlLayer.Polygons)
			{
				p.Dispose();
			}

			kmlLayer.Clear();
			MainMap.Invalidate();
		}

		/// <summary>
		/// Enables or disables measure distance tool
		/// </summary>
		/// <param name="value"></param>
		public void ToggleMeasureDistance(bool value)
		{
			// Turning the tool on always creates a new MapRuler; turning it off sets
			// DistanceMeasurement to null.
			DistanceMeasurement = value ? new MapRuler(MainMap) : null;
		}

		/// <summary>
		/// Centers the map by the current GPS location
		/// </summary>
		public void CenterMapToGPS()
		{
			// Does nothing when no GPS position is available.
			if (HasGPS)
            {
				MainMap.Position = GPScurrent.Position;
            }
		}

		/// <summary>
		/// Centers the map to multisite markers
		/// </summary>
		public void CenterMapToMultisiteMarkers()
		{
			// ZoomAndCenterMarkers fits the view to the overlay with the given id. Calls from
			// other threads are moved to the map's UI thread with Invoke, and the same pattern is
			// used in the centring methods below.
			if (MainMap.InvokeRequired)
			{
				MainMap.Invoke((MethodInvoker) (() =>
				{
					MainMap.ZoomAndCenterMarkers("multisite");
				}));
			}
			else
			{
				MainMap.ZoomAndCenterMarkers("multisite");
			}
		}

		/// <summary>
		/// Centers the map to GMF markers
		/// </summary>
		public void CenterMapToGMFMarkers()
		{
			if (MainMap.InvokeRequired)
			{
				MainMap.Invoke((MethodInvoker) (() =>
				{
					MainMap.ZoomAndCenterMarkers("gmf");
				}));
			}
			else
			{
				MainMap.ZoomAndCenterMarkers("gmf");
			}
		}

		/// <summary>
		/// Centers the map to GPS markers
		/// </summary>
		public void CenterMapToGPSMarkers()
		{
			if (MainMap.InvokeRequired)
			{
				MainMap.Invoke((MethodInvoker) (() =>
				{
					MainMap.ZoomAndCenterMarkers("gps");
					// After fitting, zoom is capped at 14, so a single GPS marker or closely
					// spaced ones never leave the view zoomed in past level 14.
					if (MainMap.Zoom > 14)
					{
						MainMap.Zoom = 14; // Set zoom max to 14
					}
				}));
			}
			else
			{
				MainMap.ZoomAndCenterMarkers("gps");
				if (MainMap.Zoom > 14)
				{
					MainMap.Zoom = 14; // Set zoom max to 14
				}
			}
		}

		/// <summary>
		/// Centers the map to custom markers
		/// </summary>
		public void CenterMapToCustomMarkers()
		{
			if (MainMap.InvokeRequired)
			{
				MainMap.Invoke((MethodInvoker) (() =>
				{
					// Custom markers are centred through the overlay with id "top".
					MainMap.ZoomAndCenterMarkers("top");
				}));
			}
			else
			{
				MainMap.ZoomAndCenterMarkers("top");
			}
		}
	}
}
