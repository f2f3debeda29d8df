/*
 * Holds the property layer of the map control. Most getters read from `_df`, the heat maps `sHM`
 * and `mHM`, or `MainMap`. Most setters store the value and then mirror it onto two places:
 * button-panel pages, which are fetched by name through `buttonPanel1.FindPage` and cast to their
 * page type, and the matching context-menu items. The public integration-time and
 * antenna-orientation setters change no state; they only raise `PropertyChangedEventPop`, and the
 * internal counterparts apply the value and refresh labels. Setters that affect source detection
 * also clear, replot or rebound the heat maps, so assigning them can trigger redraw work.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GARMETIX.Spectrum.DFTools.Classes;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Classes;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Controls.NavigationPages;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Hardware;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Markers;
using GARMETIX.Spectrum.DFTools.GPS;
using GMap.NET;
using GMap.NET.MapProviders;
using GMap.NET.WindowsForms;

namespace GARMETIX.Spectrum.DFTools.DirectionFinder.Controls
{
	/// <summary>
	///     Control for displaying direction finding output on Map Control
	/// </summary>
	public partial class DirectionFinderMap : DirectionFinderControl
	{
		#region Properties (74)

		/// <summary>
		/// Selected bandwidth, shown as one checked button across two pages of four buttons each.
		/// The setter acts only when the value changes, and matching uses exact double equality
		/// against eight literals. Any other value (e.g. 0.003) is stored, but no button is
		/// touched.
		/// </summary>
		internal override double InternalBandwidth
		{
			get
			{
				return _df.Bandwidth;
			}
			set
			{
                if (_df.Bandwidth != value)
                {
                    _df.Bandwidth = value;


                    // Both pages are fetched and cast up front, and every branch below
                    // dereferences them. A page that is not found or has a different type will
                    // fail here or in the branch.
                    MapBandwidth1 mapBandwidth1 = (MapBandwidth1)buttonPanel1.FindPage("MapBandwidth1");
                    MapBandwidth2 mapBandwidth2 = (MapBandwidth2)buttonPanel1.FindPage("MapBandwidth2");

                    // Values 0.001 to 0.01 map to buttons 0 to 3 on the first page and uncheck all
                    // of the second page. Values 0.02 to 0.2 do the reverse. For example, 0.05
                    // checks `mapBandwidth2.button1` and unchecks the four buttons on
                    // `mapBandwidth1`.
                    if (_df.Bandwidth == 0.001)
                    {
                        mapBandwidth1.button0.Checked = true;
                        mapBandwidth2.button0.Checked = false;
                        mapBandwidth2.button1.Checked = false;
                        mapBandwidth2.button2.Checked = false;
                        mapBandwidth2.button3.Checked = false;
                    }
                    else if (_df.Bandwidth == 0.002)
                    {
                        mapBandwidth1.button1.Checked = true;
                        mapBandwidth2.button0.Checked = false;
                        mapBandwidth2.button1.Checked = false;
                        mapBandwidth2.button2.Checked = false;
                        mapBandwidth2.button3.Checked = false;
                    }
                    else if (_df.Bandwidth == 0.005)
                    {
                        mapBandwidth1.button2.Checked = true;
                        mapBandwidth2.button0.Checked = false;
                        mapBandwidth2.button1.Checked = false;
                        mapBandwidth2.button2.Checked = false;
                        mapBandwidth2.button3.Checked = false;
                    }
                    else if (_df.Bandwidth == 0.01)
                    {
                        mapBandwidth1.button3.Checked = true;
                        mapBandwidth2.button0.Checked = false;
                        mapBandwidth2.button1.Checked = false;
                        mapBandwidth2.button2.Checked = false;
                        mapBandwidth2.button3.Checked = false;
                    }
                    else if (_df.Bandwidth == 0.02)
                    {
                        mapBandwidth2.button0.Checked = true;
                        mapBandwidth1.button0.Checked = false;
                        mapBandwidth1.button1.Checked = false;
                        mapBandwidth1.button2.Checked = false;
                        mapBandwidth1.button3.Checked = false;
                    }
                    else if (_df.Bandwidth == 0.05)
                    {
                        mapBandwidth2.button1.Checked = true;
                        mapBandwidth1.button0.Checked = false;
                        mapBandwidth1.button1.Checked = false;
                        mapBandwidth1.button2.Checked = false;
                        mapBandwidth1.button3.Checked = false;
                    }
                    else if (_df.Bandwidth == 0.1)
                    {
                        mapBandwidth2.button2.Checked = true;
                        mapBandwidth1.button0.Checked = false;
                        mapBandwidth1.button1.Checked = false;
                        mapBandwidth1.button2.Checked = false;
                        mapBandwidth1.button3.Checked = false;
                    }
                    else if (_df.Bandwidth == 0.2)
                    {
                        mapBandwidth2.button3.Checked = true;
                        mapBandwidth1.button0.Checked = false;
                        mapBandwidth1.button1.Checked = false;
                        mapBandwidth1.button2.Checked = false;
                        mapBandwidth1.button3.Checked = false;
                    }
                }
			}
		}

		/// <summary>
		///     Current Relative Bearing
		/// </summary>
		[Browsable(true)]
		[Category("DF Bearing")]
		internal override double RelativeBearing
		{
			get
			{
				return _df.RelativeBearing;
			}
			set
			{
				// While `_initRelative` is true, a set only clears that flag and the incoming
				// value is dropped. So one write is skipped each time the flag is raised, and
				// later writes reach `_df`.
				if (_initRelative)
				{
					_initRelative = false;
				}
				else
				{
					_df.RelativeBearing = value;
				}
			}
		}

		/// <summary>
		///     Current Bearing
		/// </summary>
		[Browsable(true)]
		[Category("DF Bearing")]
		internal override double Bearing
		{
			get
			{
				return _df.Bearing;
			}
			set
			{
				// Same one-shot skip as `RelativeBearing`, driven by `_initBearing`. The first set
				// after the flag is raised is discarded.
				if (_initBearing)
				{
					_initBearing = false;
				}
				else
				{
					_df.Bearing = value;
				}
			}
		}

		/// <summary>
		///     Current Heading.
		/// </summary>
		[Browsable(true)]
		[Category("DF Bearing")]
		internal override double Heading
		{
			get
			{
				return _df.Heading;
			}
			set
			{
				_df.Heading = value;
			}
		}

		/// <summary>
		///     Current Quality.
		/// </summary>
		[Browsable(true)]
		[Category("DF Bearing")]
		internal override int Quality
		{
			get
			{
				return _df.BearingQuality;
			}
			set
			{
				_df.BearingQuality = value;
				// `_df` keeps the raw quality. The bar shows the value returned by
				// `BearingQualityResolver.ResolveNormalQuality`, so the bar value and the getter
				// can differ.
				qualityBar.Value = BearingQualityResolver.ResolveNormalQuality(_df.BearingQuality);
			}
		}

		/// <summary>
		///     Current Integration time
		/// </summary>
		[Browsable(true)]
		[Category("DF Processor")]
		public override DFHardware.IntegrationTimeType IntegrationTime
		{
			get
			{
				return InternalIntegrationTime;
			}
			set
			{
				// The public setter does not store anything. It reports the change by name and
				// string form, and the getter keeps returning the old value until something
				// assigns `InternalIntegrationTime`.
				this.PropertyChangedEventPop("Integration Time", value.ToString());
			}
		}

		/// <summary>
		///     Current Integration time
		/// </summary>
		internal override DFHardware.IntegrationTimeType InternalIntegrationTime
		{
			get
			{
				return _df.IntegrationTime;
			}
			set
			{
				// The inequality check runs before the Error substitution. So passing Error while
				// the current value is MS200 still stores MS200 again and refreshes the label.
				if (_df.IntegrationTime != value)
				{
					if (value == DFHardware.IntegrationTimeType.Error)
					{
						value = DFHardware.IntegrationTimeType.MS200;
					}
					_df.IntegrationTime = value;


                    // Rebuilds the two-line readout: the frequency text, a line break, then the
                    // receiver mode and the integer value of the integration-time enum followed by
                    // " ms".
                    lblReadout.Text = new FrequencyClass(_df.Frequency).ToString() + "\n" + _df.ReceiverMode.ToString() + " | " + string.Format("{0} ms", ((int)_df.IntegrationTime).ToString());
				}
			}
		}

		/// <summary>
		///     Current Antenna Orientation
		/// </summary>
		[Browsable(true)]
		[Category("DF Processor")]
		public override DFHardware.AntennaOrientationType AntennaOrientation
		{
			get
			{
				return InternalAntennaOrientation;
			}
			set
			{
				// Like `IntegrationTime`, this setter only raises the property-changed event. The
				// applied value lives in `InternalAntennaOrientation`.
				this.PropertyChangedEventPop("Antenna Orientation", value.ToString());
			}
		}

		/// <summary>
		///     Current Antenna Orientation
		/// </summary>
		internal override DFHardware.AntennaOrientationType InternalAntennaOrientation
		{
			get
			{
				return _df.AntennaOrientation;
			}
			set
			{
				// Only a change is applied, and Error is replaced by Normal before storing. The
				// label shows an up arrow for Normal and a down arrow for every other value.
				if (_df.AntennaOrientation != value)
				{
					if (value == DFHardware.AntennaOrientationType.Error)
					{
						value = DFHardware.AntennaOrientationType.Normal;
					}
					_df.AntennaOrientation = value;

                    if (_df.AntennaOrientation == DFHardware.AntennaOrientationType.Normal)
                    {
                        lblOrientation.Text = "▲"; // Up
                    }
                    else
                    {
                        lblOrientation.Text = "▼"; // Down
                    }

                }
			}
		}

		public bool FastForwardMode { get; set; }

		private RectangleF KnownSourceRectangle
		{
			get
			{
				return this.sHM.KnownSourceRectangle;
			}
			set
			{
				// The rectangle is stored on the standalone heat map, and the map is redrawn
				// before the button captions are changed. An all-zero rectangle means no known
				// source is set, and the captions then offer to set one. Any other rectangle makes
				// them offer to cancel it.
				sHM.KnownSourceRectangle = value;
				this.UpdateHeatMap();

				MapSourceDetectionMain page = (MapSourceDetectionMain)this.buttonPanel1.FindPage("MapSourceDetectionMain");
				if (value.X == 0 && value.Y == 0 && value.Width == 0 && value.Height == 0)
				{
					page.button3.Text = "Known Source";
					this.knownSourceToolStripMenuItem.Text = "Known Source";
				}
				else
				{
					page.button3.Text = "Cancel Known Source";
					this.knownSourceToolStripMenuItem.Text = "Cancel Known Source";
				}
			}
		}

		/// <summary>
		/// Converts the heat-map corners `heatTL` and `heatBR` to pixel positions at the current
		/// view and returns their difference. The result depends on zoom, so it is recomputed on
		/// each image set. For example, TL at (100,50) and BR at (612,562) gives 512×512, with
		/// fractions truncated by the int casts.
		/// </summary>
		private Size GetHeatmapSize()
		{
			GPoint tmpTheat = MainMap.FromLatLngToLocal(heatTL);
			GPoint tmpBheat = MainMap.FromLatLngToLocal(heatBR);
			return new Size((int)(tmpBheat.X - tmpTheat.X), (int)(tmpBheat.Y - tmpTheat.Y));
		}

		/// <summary>
		/// Write-only. A null bitmap, or a null `standaloneHeatMap` marker, leaves the map
		/// unchanged. Otherwise the image is anchored at the top-left corner, stretched to the
		/// current pixel span, and the map is invalidated so it repaints.
		/// </summary>
		private Bitmap StandaloneHeatMapImage
		{
			set
			{
				if (value != null && this.standaloneHeatMap != null)
				{
					standaloneHeatMap.Image = value;
					standaloneHeatMap.Position = heatTL;
					standaloneHeatMap.Size = GetHeatmapSize();
					MainMap.Invalidate();
				}
			}
		}

		/// <summary>
		/// Same placement logic as `StandaloneHeatMapImage`, applied to the multisite marker.
		/// </summary>
		private Bitmap MultisiteHeatMapImage
		{
			set
			{
				if (value != null && this.multisiteHeatMap != null)
				{
					multisiteHeatMap.Image = value;
					multisiteHeatMap.Position = heatTL;
					multisiteHeatMap.Size = GetHeatmapSize();
					MainMap.Invalidate();
				}
			}
		}

		/// <summary>
		///     Indicate if the heatmap is of type Multisite or Read at Node.
		/// </summary>
		public bool UseMultiSiteHeatMap { get; set; }

		public bool FindMultiSiteSourceOn
		{
			get
			{
				return this._findMultiSiteSourceOn;
			}
			// Shares `startToolStripMenuItem` with `FindSourceOn`. Whichever flag was set last
			// decides the menu caption, but this one leaves the page button alone.
			set
			{
				this._findMultiSiteSourceOn = value;
				if (this._findMultiSiteSourceOn)
				{
					this.startToolStripMenuItem.Text = "Stop";
				}
				else
				{
					this.startToolStripMenuItem.Text = "Start";
				}
			}
		}

		/// <summary>
		///     Flag to signal if this is source detection engine is active
		/// </summary>
		[Browsable(true)]
		[Category("DF Source Detection")]
		public bool FindSourceOn
		{
			get
			{
				return this._findSourceOn;
			}
			set
			{
				// The page is fetched before the flag is stored. The page button and the menu
				// caption both show the action the next click will take.
				MapSourceDetectionMain page = (MapSourceDetectionMain)this.buttonPanel1.FindPage("MapSourceDetectionMain");
				this._findSourceOn = value;
				if (this._findSourceOn)
				{
					page.button0.Text = "Stop";
					this.startToolStripMenuItem.Text = "Stop";
				}
				else
				{
					page.button0.Text = "Start";
					this.startToolStripMenuItem.Text = "Start";
				}
			}
		}

		/// <summary>
		///     Colorization Percentage
		///     <remark>Used for source detection engine</remark>
		/// </summary>
		[Browsable(true)]
		[Category("DF Source Detection")]
		public double ColorizationPercentage
		{
			get
			{
				return this._colorizationPercentage;
			}
			set
			{
				MapColorizationPercentage page = (MapColorizationPercentage)this.buttonPanel1.FindPage("MapColorizationPercentage");
				// Zero is kept as is and checks no page button. The values 0.5, 0.6, 0.8 and 0.9
				// check buttons 0, 1, 3 and 4. Any other nonzero value is forced to 0.7 (button
				// 2). For example, 0.75 becomes 0.7 and checks `button2` and `toolStripMenuItem4`.
				if (!value.Equals(0.0))
				{
					if (value.Equals(0.5))
					{
						page.button0.Checked = true;
					}
					else if (value.Equals(0.6))
					{
						page.button1.Checked = true;
					}
					else if (value.Equals(0.8))
					{
						page.button3.Checked = true;
					}
					else if (value.Equals(0.9))
					{
						page.button4.Checked = true;
					}
					else
					{
						value = 0.7;
						page.button2.Checked = true;
					}
				}

				// The menu ticks are computed from the possibly coerced value, so they always
				// agree with the stored percentage.
				toolStripMenuItem1.Checked = value.Equals(0.0);
				toolStripMenuItem2.Checked = value.Equals(0.5);
				toolStripMenuItem3.Checked = value.Equals(0.6);
				toolStripMenuItem4.Checked = value.Equals(0.7);
				toolStripMenuItem5.Checked = value.Equals(0.8);
				toolStripMenuItem6.Checked = value.Equals(0.9);

				this._colorizationPercentage = value;

				sHM.ColorizationPercentage = this._colorizationPercentage;
				mHM.ColorizationPercentage = this._colorizationPercentage;

				// The standalone view is simply replotted from `sHM`. The multisite view goes
				// through `UpdateHeatMap` instead.
				if (!UseMultiSiteHeatMap)
				{
					this.StandaloneHeatMapImage = sHM.Plot();
				}
				else
				{
					this.UpdateHeatMap();
				}
			}
		}

		/// <summary>
		///     Maximum Search Area Size in Miles
		///     <remark>Used for source detection engine</remark>
		/// </summary>
		[Browsable(true)]
		[Category("DF Source Detection")]
		public int SearchAreaSize
		{
			get
			{
				return this._searchAreaSize;
			}
			set
			{
				MapSearchAreaSize page = (MapSearchAreaSize)this.buttonPanel1.FindPage("MapSearchAreaSize");
				// Zero becomes 400. The page has buttons only for 25, 100, 225, 400 and 1600. The
				// menu also covers 10000, 22500 and 40000, so those values tick a menu item and
				// leave every page button as it was. Other values are stored unchanged with
				// nothing ticked.
				if (value.Equals(0))
				{
					value = 400;
				}
				if (value.Equals(25))
				{
					page.button0.Checked = true;
				}
				else if (value.Equals(100))
				{
					page.button1.Checked = true;
				}
				else if (value.Equals(225))
				{
					page.button2.Checked = true;
				}
				else if (value.Equals(400))
				{
					page.button3.Checked = true;
				}
				else if (value.Equals(1600))
				{
					page.button4.Checked = true;
				}

				kmToolStripMenuItem.Checked = value.Equals(25);
				kmToolStripMenuItem1.Checked = value.Equals(100);
				kmToolStripMenuItem2.Checked = value.Equals(225);
				kmToolStripMenuItem3.Checked = value.Equals(400);
				kmToolStripMenuItem4.Checked = value.Equals(1600);
				kmToolStripMenuItem5.Checked = value.Equals(10000);
				kmToolStripMenuItem6.Checked = value.Equals(22500);
				kmToolStripMenuItem7.Checked = value.Equals(40000);

				// The new size moves the heat-map bounds around `heatCenter`, and both heat maps
				// are cleared. Every change of area therefore discards the accumulated heat data
				// before `UpdateHeatMaps` redraws.
				this._searchAreaSize = value;

				mHM.SearchAreaSize = this._searchAreaSize;
				SetHeatMapBounds(this.heatCenter, this._searchAreaSize);

				sHM.Clear();
				mHM.Clear();

				this.UpdateHeatMaps();
			}
		}

		/// <summary>
		///     Current Map GPS Position
		/// </summary>
		public PointLatLng GPSPosition
		{
			get
			{
				// Returns `default(PointLatLng)` when `HasGPS` is false, rather than a stale
				// `GPScurrent` position.
				if (!this.HasGPS)
				{
					return default(PointLatLng);
				}

				return this.GPScurrent.Position;
			}
			set
			{
				// Setting does not move anything directly. The latitude and longitude are fed to
				// `GPSInterface.NewGPSPoint` with 0 as the third argument, as if a new fix had
				// arrived.
				GPSInterface.NewGPSPoint(value.Lat, value.Lng, 0);
			}
		}

		/// <summary>
		///     Flag to signal if this Direction Finding server has an internet connection
		/// </summary>
		public bool InternetDetected { get; set; }

		/// <summary>
		///     Flag to see if this current location has GPS
		/// </summary>
		public bool HasGPS
		{
			get
			{
				if (this.GPScurrent != null)
				{
					// Both coordinates must be nonzero. A fix exactly on the equator or the prime
					// meridian is therefore reported as having no GPS.
					if (this.GPScurrent.Position.Lat != 0 && this.GPScurrent.Position.Lng != 0)
					{
						return true;
					}
				}

				return false;
			}
		}

		/// <summary>
		///     Flag to signal if the database has been loaded
		/// </summary>
		public bool IsCALVEFENReadyToQuery
		{
			get
			{
				// False until calvefen exists, then it reports whether calvefen's local database is loaded.
				if (this.calvefen == null)
				{
					return false;
				}

				return this.calvefen.isLocalDatabaseLoaded;
			}
		}

		[Browsable(true)]
		[Category("DF Map Information")]
		public MapAppearanceType MapAppearance
		{
			get
			{
				return this._mapAppearance;
			}
			set
			{
				MapMain page = (MapMain)this.buttonPanel1.FindPage("MapMain");
				this._mapAppearance = value;
				// Street view uses the Bing road provider, and every other value uses the hybrid
				// provider. The button caption names the view it would switch to.
				if (this._mapAppearance == MapAppearanceType.StreetView)
				{
					MainMap.MapProvider = GMapProviders.BingMap;
					page.button5.Text = "Satellite View";
				}
				else
				{
					MainMap.MapProvider = GMapProviders.BingHybridMap;
					page.button5.Text = "Street View";
				}

				this.streetViewToolStripMenuItem.Checked = this._mapAppearance == MapAppearanceType.StreetView;
				this.satelliteViewToolStripMenuItem.Checked = this._mapAppearance == MapAppearanceType.SatelliteView;

				// The zoom range is reset to 1 to 18 on every appearance change. `MapZoomLevel`
				// relies on this range.
				MainMap.MinZoom = 1;
				MainMap.MaxZoom = 18;

				// Each node marker is told whether satellite view is active, so it can match the
				// new background.
				foreach (NodeMapInterface i in this.nodes)
				{
					i.Marker.InSatelliteView = this._mapAppearance == MapAppearanceType.SatelliteView;
				}
			}
		}

		/// <summary>
		///     GPS Position Notation Type
		/// </summary>
		[Browsable(true)]
		[Category("DF Map Information")]
		public GeoCoordinate.Format GPSType
		{
			get
			{
				return this._gpsType;
			}
			set
			{
				// The format is stored before `UpdateMarkerGPS`, so markers are redrawn in the new
				// notation. Only the three listed formats check a page button.
				this._gpsType = value;
				this.UpdateMarkerGPS();

				MapGPSModes page = (MapGPSModes)this.buttonPanel1.FindPage("MapGPSModes");
				if (value == GeoCoordinate.Format.DDDMMSSsss)
				{
					page.button0.Checked = true;
				}
				else if (value == GeoCoordinate.Format.DDDMMmmm)
				{
					page.button1.Checked = true;
				}
				else if (value == GeoCoordinate.Format.DDDddd)
				{
					page.button2.Checked = true;
				}

				this.dDDMMSSssToolStripMenuItem.Checked = this._gpsType == GeoCoordinate.Format.DDDMMSSsss;
				this.dDDMMmmmmToolStripMenuItem.Checked = this._gpsType == GeoCoordinate.Format.DDDMMmmm;
				this.dDDddddToolStripMenuItem.Checked = this._gpsType == GeoCoordinate.Format.DDDddd;
			}
		}

		/// <summary>
		///     Flag to signal if GPS tracking is enabled
		/// </summary>
		[Browsable(true)]
		[Category("DF Map Information")]
		public bool GPSMapTracking
		{
			get
			{
				return this._gpsMapTracking;
			}
			set
			{
				// The flag is stored before `UpdateMarkerGPS`, so the marker refresh sees the new
				// tracking state.
				this._gpsMapTracking = value;
				this.UpdateMarkerGPS();

				MapGPSData page = (MapGPSData)this.buttonPanel1.FindPage("MapGPSData");
				page.button2.Checked = value;

				this.trackMapWithGPSToolStripMenuItem.Checked = this._gpsMapTracking;
			}
		}
		
		[Browsable(true)]
		[Category("DF Map Appearance")]
		public bool ButtonsEnabled
		{
			get
			{
				return this._buttonsEnabled;
			}
			set
			{
				// Only a change resizes the layout. Enabled gives column 1 a width of 80 and
				// column 2 a width of 2. Disabled collapses both to 0 and hides the settings
				// panel.
				if (this._buttonsEnabled != value)
				{
					this._buttonsEnabled = value;
					if (this._buttonsEnabled)
					{
						this.tableLayoutPanel1.ColumnStyles[1].Width = 80;
						this.tableLayoutPanel1.ColumnStyles[2].Width = 2;
					}
					else
					{
						this.tableLayoutPanel1.ColumnStyles[1].Width = 0;
						this.tableLayoutPanel1.ColumnStyles[2].Width = 0;
					}
					this.settingsPanel.Visible = this._buttonsEnabled;
				}
			}
		}

		[Browsable(true)]
		[Category("DF Map Appearance")]
		public bool DisplaySpeedInfo
		{
			get
			{
				return this._displaySpeed;
			}
			set
			{
				// The change guard keeps the 70-pixel shifts from stacking. Showing the
				// speedometer moves the panel left by 70 and widens it to 240. Starting from 170
				// wide, this keeps the right edge fixed: X=500 becomes X=430, and 500+170 and
				// 430+240 both equal 670.
				if (value != this._displaySpeed)
				{
					this._displaySpeed = value;
					this.speedometer.Visible = this._displaySpeed;
					if (this._displaySpeed)
					{
						this.settingsPanel.Location = new Point(this.settingsPanel.Location.X - 70, this.settingsPanel.Location.Y);
						this.settingsPanel.Width = 240;
					}
					else
					{
						this.settingsPanel.Location = new Point(this.settingsPanel.Location.X + 70, this.settingsPanel.Location.Y);
						this.settingsPanel.Width = 170;
					}
				}
			}
		}

		[Browsable(true)]
		[Category("DF Map Appearance")]
		public bool EnableSourceDetection
		{
			get
			{
				return this._enableSourceDetection;
			}
			set
			{
				// There is no change guard. Enabling redraws the heat map and enables the page's
				// `button2`. Disabling removes every marker from the imaging overlay.
				MapMain page = (MapMain)this.buttonPanel1.FindPage("MapMain");
				this._enableSourceDetection = value;
				if (this._enableSourceDetection)
				{
					this.UpdateHeatMap();
					page.button2.Enabled = true;
				}
				else
				{
					imaging.Markers.Clear();
					page.button2.Enabled = false;
				}
			}
		}

		public double MapZoomLevel
		{
			get
			{
				return MainMap.Zoom;
			}

			set
			{
				// Values outside `MinZoom` to `MaxZoom` are ignored silently. For example, 20
				// leaves the zoom unchanged when the range is 1 to 18.
				if (value >= MainMap.MinZoom && value <= MainMap.MaxZoom)
				{
					MainMap.Zoom = value;
				}
			}
		}

		public PointLatLng MapPosition
		{
			get
			{
				return MainMap.Position;
			}

			set
			{
				// Any exception raised while moving the map is caught and discarded. Callers get
				// no signal that the position was not applied.
				try
				{
					MainMap.Position = value;
				}
				catch
				{

				}

			}
		}

		public MapRuler DistanceMeasurement
		{
			get
			{
				return this.distanceMeasurement;
			}
			set
			{
				// Any previous ruler is closed and released before the new one is stored. Passing
				// null therefore closes the current ruler and unchecks the page's `button3`.
				if (distanceMeasurement != null)
				{
					distanceMeasurement.Close();
					distanceMeasurement = null;
				}

				distanceMeasurement = value;
				MapInformationMain page = (MapInformationMain)this.buttonPanel1.FindPage("MapInformationMain");

				if (distanceMeasurement != null)
				{
					page.button3.Checked = true;
				}
				else
				{
					page.button3.Checked = false;
				}
			}
		}

		public List<GMapMarker> GMFMarkers
		{
			get
			{
				// Returns a new list, so adding to or removing from it does not change the
				// overlay.
				List<GMapMarker> gmfMarkers = new List<GMapMarker>();
				foreach (GMapMarker i in gmf.Markers)
				{
					gmfMarkers.Add(i);
				}
				return gmfMarkers;
			}
			set
			{
				// Circle markers are collected before the overlay is cleared. After clearing, the
				// old CALVEFEN and circle markers are disposed; other marker types are only removed.
				List<GMapCircleMarker> tmpCircles = new List<GMapCircleMarker>();
				foreach (GMapMarker i in gmf.Markers)
				{
					if (i is GMapCircleMarker)
					{
						tmpCircles.Add(i as GMapCircleMarker);
					}
				}

				// The snapshot is taken before `Clear` so that markers can be disposed after they
				// leave the overlay.
				List<GMapMarker> oldMarkers = gmf.Markers.ToList();
				gmf.Markers.Clear();

				foreach (GMapMarker i in oldMarkers)
				{
					if (i is GMapCALVEFENMarker)
					{
						(i as GMapCALVEFENMarker).Dispose();
					}
				}
				oldMarkers.Clear();
				oldMarkers = null;
				foreach (GMapCircleMarker i in tmpCircles)
				{
					i.Dispose();
				}
				tmpCircles.Clear();
				tmpCircles = null;
				// Circle and CALVEFEN markers from the previous overlay are already disposed at
				// this point, including any that also appear in `value`. A null `value` throws
				// here, after the overlay has already been emptied.
				foreach (GMapMarker i in value)
				{
					gmf.Markers.Add(i);
				}
			}
		}

		public List<GMapCustomMarker> CustomMarkers
		{
			get
			{
				// Only `GMapCustomMarker` instances are returned, and other marker types in the
				// overlay are left out.
				List<GMapCustomMarker> markers = new List<GMapCustomMarker>();
				foreach (GMapMarker i in custom.Markers)
				{
					if (i is GMapCustomMarker)
					{
						markers.Add((GMapCustomMarker)i);
					}
				}
				return markers;
			}
			set
			{
				// The routes are cleared along with the markers and are not restored. Assigning
				// this property removes any routes drawn on the custom overlay.
				custom.Markers.Clear();
				custom.Routes.Clear();
				foreach (GMapCustomMarker i in value)
				{
					custom.Markers.Add((GMapMarker)i);
				}
			}
		}
		#endregion Properties
	}
}
