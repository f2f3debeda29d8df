/*
 * Links a set of direction-finder controls to one DFHardware object and keeps them in step.
 * Controls join through AddControl, which routes their SettingsChanged events into
 * UpdateDFHardware. That method writes the changed value to the hardware, reads most values back,
 * and pushes the result to every created control on its UI thread. Connect sets the address, opens
 * the link and, on success, copies all current hardware settings into the controls; Disconnect
 * closes the link and resets the controls. Measurements arrive through UpdateDF while connected,
 * or through ForceFeedData, which sets the controls from the data record alone without checking
 * the connection.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Controls;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Hardware;
namespace GARMETIX.Spectrum.DFTools.DirectionFinder.Classes
{
	public class DFInterface
	{
		/// <summary>
		/// Registered controls in registration order; every fan-out below walks this list, and
		/// nothing in this class removes entries.
		/// </summary>
		private List<DirectionFinderControl> controls = new List<DirectionFinderControl>();

		/// <summary>
		/// A public delegate field rather than an event, raised with a null sender and null args
		/// after a Signal Squelch change has been pushed to the controls.
		/// </summary>
		public EventHandler SquelchChanged;

		/// <summary>
		/// When true, UpdateDF also copies the bandwidth from incoming DFData into the controls;
		/// frequency and integration time are copied regardless.
		/// </summary>
		public bool UpdateSettingsFromDFData { get; set; }

		/// <summary>
		/// Internal alias for the public HardwareHandle field, so reading or writing either one
		/// reaches the same object.
		/// </summary>
		internal DFHardware Hardware
		{
			get
			{
				return this.HardwareHandle;
			}
			set
			{
				this.HardwareHandle = value;
			}
		}

		public DFHardware HardwareHandle = new DFHardware();

		public DFInterface()
		{
		}

		/// <summary>
		/// Only controls already registered receive the type; controls added later are not updated
		/// by this call.
		/// </summary>
		public void SetHardwareType(DFHardware.HardwareType ht)
		{
			foreach (DirectionFinderControl control in this.controls)
			{
				control.InternalHardware = ht;
			}
		}

		internal void AddControl(DirectionFinderControl c)
		{
			// Every settings change a control raises goes through UpdateDFHardware and is then
			// echoed to all registered controls, including the one that raised it.
			c.SettingsChanged += new DirectionFinderControl.EventHandler(this.UpdateDFHardware);
			this.controls.Add(c);
		}

		internal bool Connect(string name)
		{
			foreach (DirectionFinderControl control in this.controls)
			{
				// Buttons are enabled before the connection attempt and turned off again below if
				// the attempt fails.
				control.EnableHardwareButtons(true);
			}
			this.HardwareHandle.Address = name;
			if (this.HardwareHandle.Connect())
			{
				// Sets control properties directly, without Invoke, on the thread that called
				// Connect.
				this.GetAllHardwareSettings();
				return true;
			}
			foreach (DirectionFinderControl control in this.controls)
			{
				control.EnableHardwareButtons(false);
			}
			return false;
		}

		internal void Disconnect()
		{
			this.HardwareHandle.Close();
			foreach (DirectionFinderControl control in this.controls)
			{
				control.EnableHardwareButtons(false);
				control.InitialPropertyReset();
			}
		}

		internal void UpdateDF(object sender, DFData data)
		{
			// Invoke blocks until each delegate has run on the control's UI thread, so controls
			// are updated one after another and the method returns only when all are done.
			using (List<DirectionFinderControl>.Enumerator enumerator = this.controls.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					DirectionFinderControl c = enumerator.Current;
					// Controls whose Created flag is false are skipped, because Invoke needs a
					// window handle.
					if (c.Created)
					{
						c.Invoke(new MethodInvoker(delegate()
						{
							// The connection is checked inside the delegate, at the moment it runs
							// on the UI thread rather than when it was queued.
							if (this.HardwareHandle.Connected)
							{
								DFHardware.IntegrationTimeType integration_time = DFHardware.IntegrationTimeType.Error;
								try
								{
									Enum.TryParse<DFHardware.IntegrationTimeType>(data.IntegrationTime, out integration_time);
								}
								catch
								{
								}
								// Frequency follows the data on every update; bandwidth follows
								// only when UpdateSettingsFromDFData is set.
								if (c.Frequency != data.CenterFreq)
								{
									c.InternalFrequency = data.CenterFreq;
								}
								if (this.UpdateSettingsFromDFData && c.Bandwidth != data.Bandwidth)
								{
									c.InternalBandwidth = data.Bandwidth;
								}
								// An integration time equal to Error is never pushed to a control.
								if (integration_time != DFHardware.IntegrationTimeType.Error && c.IntegrationTime != integration_time)
								{
									c.InternalIntegrationTime = integration_time;
								}
								// The data record is assigned after the settings above have been
								// applied.
								c.ReceivedDFData = data;
							}
						}));
					}
				}
			}
		}

		public void ForceFeedData(DFData data, bool plotToMap)
		{
			using (List<DirectionFinderControl>.Enumerator enumerator = this.controls.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					DirectionFinderControl c = enumerator.Current;
					// Checks IsHandleCreated rather than Created. The type test is exact, so a
					// control is skipped only when plotToMap is false and its runtime type is
					// DirectionFinderMap itself.
					if (c.IsHandleCreated && (plotToMap || c.GetType() != typeof(DirectionFinderMap)))
					{
						c.Invoke(new MethodInvoker(delegate()
						{
							c.InternalFrequency = data.CenterFreq;
							// Enum.Parse ignores case here, so "fmn" gives FMN, but it throws for
							// a name that is not a member of the enum.
							c.InternalReceiverMode = (DFHardware.ReceiverModeType)Enum.Parse(typeof(DFHardware.ReceiverModeType), data.ReceiverMode, true);
							c.InternalIntegrationTime = (DFHardware.IntegrationTimeType)Enum.Parse(typeof(DFHardware.IntegrationTimeType), data.IntegrationTime, true);
							c.InternalAntennaOrientation = (DFHardware.AntennaOrientationType)Enum.Parse(typeof(DFHardware.AntennaOrientationType), data.AntennaOrientation, true);
							c.ReceivedDFData = data;
						}));
					}
				}
			}
		}

		internal void UpdateDFHardware(object sender, ChangeSettingsEventArgs e)
		{
			// Dispatches on the message text, which must match exactly and is case-sensitive. A
			// null or unrecognised message changes nothing.
			string message = e.Message;
			DFHardware.ReceiverModeType ReceiverMode = DFHardware.ReceiverModeType.Error;
			if (message != null)
			{
				if (!(message == "Frequency"))
				{
					// The generic text and every mode-specific text take the same path. The mode
					// comes from EnumString, not from the message, so "ReceiverMode CW" with
					// EnumString "FMN" sets FMN.
					if (!(message == "Receiver Mode") && !(message == "ReceiverMode AM") && !(message == "ReceiverMode CW") && !(message == "ReceiverMode FMN") && !(message == "ReceiverMode FMW"))
					{
						// All bandwidth texts share one path that uses NumDouble, so "BW 5kHz"
						// applies whatever number the event carries.
						if (!(message == "Bandwidth") && !(message == "BW 1kHz") && !(message == "BW 2kHz") && !(message == "BW 5kHz") && !(message == "BW 10kHz") && !(message == "BW 20kHz") && !(message == "BW 50kHz") && !(message == "BW 100kHz") && !(message == "BW 200kHz"))
						{
							// Squelch is only pushed to the controls and reported through
							// SquelchChanged; nothing is written to the hardware object.
							if (message == "Signal Squelch")
							{
								foreach (DirectionFinderControl item in this.controls)
								{
									if (item.Created)
									{
										item.Invoke(new MethodInvoker(delegate()
										{
											item.InternalSignalSquelch = e.NumInt;
										}));
									}
								}
								// Copied to a local before the null check, so an unsubscribe
								// between the check and the call cannot leave a null delegate.
								EventHandler squelchChanged = this.SquelchChanged;
								if (squelchChanged != null)
								{
									squelchChanged(null, null);
								}
							}
							else if (message == "Integration Time")
							{
								DFHardware.IntegrationTimeType IntegrationTime;
								Enum.TryParse<DFHardware.IntegrationTimeType>(e.EnumString, out IntegrationTime);
								this.HardwareHandle.IntegrationTime = IntegrationTime;
								// Reading back after the write lets the controls show the value
								// the hardware object reports, which is not necessarily the one
								// requested.
								IntegrationTime = this.HardwareHandle.IntegrationTime;
								foreach (DirectionFinderControl item in this.controls)
								{
									if (item.Created)
									{
										item.Invoke(new MethodInvoker(delegate()
										{
											item.InternalIntegrationTime = IntegrationTime;
										}));
									}
								}
							}
							else if (message == "Antenna Orientation")
							{
								DFHardware.AntennaOrientationType AntennaOrientation;
								Enum.TryParse<DFHardware.AntennaOrientationType>(e.EnumString, out AntennaOrientation);
								this.HardwareHandle.AntennaOrientation = AntennaOrientation;
								AntennaOrientation = this.HardwareHandle.AntennaOrientation;
								{
									foreach (DirectionFinderControl item in this.controls)
									{
										if (item.Created)
										{
											item.Invoke(new MethodInvoker(delegate()
											{
												item.InternalAntennaOrientation = AntennaOrientation;
											}));
										}
									}
									return;
								}
							}
							else if (message == "GAIN")
							{
								// Gain and VATN are broadcast from the event value itself, with no
								// read-back.
								this.HardwareHandle.GainValue = e.NumInt;
								foreach (DirectionFinderControl item in this.controls)
								{
									if (item.Created)
									{
										item.Invoke(new MethodInvoker(delegate()
										{
											item.InternalGain = e.NumInt;
										}));
									}
								}
							}
							else if (message == "VATN")
							{
								this.HardwareHandle.VATNValue = e.NumInt;
								foreach (DirectionFinderControl item in this.controls)
								{
									if (item.Created)
									{
										item.Invoke(new MethodInvoker(delegate()
										{
											item.InternalVATN = e.NumInt;
										}));
									}
								}
							}
							else
							{
								if (!(message == "RX ATT"))
								{
									return;
								}
								// Any non-zero NumInt turns attenuation on, so 1 or -1 gives true
								// and 0 gives false.
								bool att = e.NumInt != 0;
								this.HardwareHandle.RxAttenuation = att;
								{
									foreach (DirectionFinderControl item in this.controls)
									{
										if (item.Created)
										{
											item.Invoke(new MethodInvoker(delegate()
											{
												item.InternalRxAttenuation = att;
											}));
										}
									}
									return;
								}
							}
							return;
						}
						{
							this.HardwareHandle.Bandwidth = e.NumDouble;
							// Bandwidth is broadcast as read back from the hardware after the
							// write.
							double bandwidth = this.HardwareHandle.Bandwidth;
							foreach (DirectionFinderControl item in this.controls)
							{
								if (item.Created)
								{
									item.Invoke(new MethodInvoker(delegate()
									{
										item.InternalBandwidth = bandwidth;
									}));
								}
							}
							return;
						}
					}
					// Receiver mode is parsed from EnumString, written to the hardware, then read
					// back before broadcasting.
					Enum.TryParse<DFHardware.ReceiverModeType>(e.EnumString, out ReceiverMode);
					this.HardwareHandle.ReceiverMode = ReceiverMode;
					ReceiverMode = this.HardwareHandle.ReceiverMode;
					{
						foreach (DirectionFinderControl item in this.controls)
						{
							if (item.Created)
							{
								item.Invoke(new MethodInvoker(delegate()
								{
									item.InternalReceiverMode = ReceiverMode;
								}));
							}
						}
						return;
					}
				}
				// Frequency comes from NumDouble and is broadcast as read back from the hardware.
				this.HardwareHandle.Frequency = e.NumDouble;
				double frequency = this.HardwareHandle.Frequency;
				{
					foreach (DirectionFinderControl item in this.controls)
					{
						if (item.Created)
						{
							item.Invoke(new MethodInvoker(delegate()
							{
								item.InternalFrequency = frequency;
							}));
						}
					}
					return;
				}
			}
		}

		/// <summary>
		/// Reads every setting from the hardware and applies it to all controls. A receiver mode,
		/// integration time or antenna orientation that reads as Error is replaced with AM, MS200
		/// or Normal, and that default is also written to the hardware so both sides agree.
		/// </summary>
		private void GetAllHardwareSettings()
		{
			double frequency = this.HardwareHandle.Frequency;
			DFHardware.ReceiverModeType receiverMode = this.HardwareHandle.ReceiverMode;
			if (receiverMode.Equals(DFHardware.ReceiverModeType.Error))
			{
				this.HardwareHandle.ReceiverMode = DFHardware.ReceiverModeType.AM;
				receiverMode = DFHardware.ReceiverModeType.AM;
			}
			DFHardware.IntegrationTimeType integrationTime = this.HardwareHandle.IntegrationTime;
			if (integrationTime.Equals(DFHardware.IntegrationTimeType.Error))
			{
				this.HardwareHandle.IntegrationTime = DFHardware.IntegrationTimeType.MS200;
				integrationTime = DFHardware.IntegrationTimeType.MS200;
			}
			DFHardware.AntennaOrientationType antennaOrientation = this.HardwareHandle.AntennaOrientation;
			if (antennaOrientation.Equals(DFHardware.AntennaOrientationType.Error))
			{
				this.HardwareHandle.AntennaOrientation = DFHardware.AntennaOrientationType.Normal;
				antennaOrientation = DFHardware.AntennaOrientationType.Normal;
			}
			int gain = this.HardwareHandle.GainValue;
			int VATN = this.HardwareHandle.VATNValue;
			bool RxATT = this.HardwareHandle.RxAttenuation;
			// Controls are set directly, without Invoke and without a Created check.
			foreach (DirectionFinderControl control in this.controls)
			{
				control.InternalFrequency = frequency;
				control.InternalReceiverMode = receiverMode;
				control.InternalIntegrationTime = integrationTime;
				control.InternalAntennaOrientation = antennaOrientation;
				control.InternalGain = gain;
				control.InternalVATN = VATN;
				control.InternalRxAttenuation = RxATT;
			}
		}
	}
}
