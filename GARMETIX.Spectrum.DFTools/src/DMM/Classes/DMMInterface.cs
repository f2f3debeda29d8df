using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Management;
using System.Data.Common;
using System.Threading;
using GARMETIX.Spectrum.DFTools.DMM.Controls;
using GARMETIX.Spectrum.DFTools.DMM.Hardware;

namespace GARMETIX.Spectrum.DFTools.DMM.Classes
{
	/// <summary>
	/// Links one DMMHardware to its display controls. All UI writes go to dmmD, the control most
	/// recently passed to AddControl.
	/// </summary>
	public class DMMInterface
	{
		#region Hardware Connection Related Details
		public DMMHardware HardwareHandle = new DMMHardware();
		internal DMMHardware Hardware { get { return HardwareHandle; } set { HardwareHandle = value; } }
		#endregion

		#region UI Force Feed
		private DMMControlFull dmmD;
		private List<DMMControlFull> controls = new List<DMMControlFull>();

		public EventHandler VolumeChanged;

		public void ForceFeedData(DMMData data)
		{
			try
			{
				// Invoke marshals the update onto the control's UI thread. Skipping an equal
				// AddedTime keeps the same sample from being applied twice.
				dmmD.Invoke(new MethodInvoker(() => {
					if (dmmD.AddedTime != data.AddedTime)
					{
						dmmD.AddedTime = data.AddedTime;
						dmmD.Datapoints = data;
					}
				}));
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		public void ForceFeedData(List<DMMData> ldata)
		{
			// Appends the whole list to the display history in a single UI-thread call.
			dmmD.Invoke(new MethodInvoker(() => {
				dmmD.AddVoltagesToHistory(ldata);
			}));
		}
		#region DMM Control Functions
		public void SetHardwareType(DMMHardware.HardwareType ht)
		{
			dmmD.InternalHardware = ht;
		}
		#endregion

		#endregion

		#region DMM Interface Controls


		#region UI Update related Functions
		/// <summary>
		/// Verifies and adds the controls of the provided control
		/// </summary>
		/// <param name="c">Control to add</param>
		internal void AddControl(DMMControlFull c)
		{
			//Unregister and reregister with handler
			c.SettingsChanged -= new DMMControlFull.EventHandler(UpdateHardware);
			// Removing the handler before adding it means a control added more than once still
			// triggers UpdateHardware only once per change.
			c.SettingsChanged += new DMMControlFull.EventHandler(UpdateHardware);

			//Add control
			this.controls.Add(c);
			// Later calls replace dmmD, so earlier controls stay in the list but get no more
			// readings.
			this.dmmD = c;
		}
		/// <summary>
		/// Connects to the attached DMM
		/// </summary>
		/// <param name="name">Name of the instrument</param>
		/// <returns></returns>
		internal bool Connect(string name)
		{
			// Any exception during connection is reported only as a false return.
			try
			{
				this.HardwareHandle.Address = name;
				if (this.HardwareHandle.Connect())
				{
					// Channels are enabled and settings read before the continuous updater starts,
					// so the display is set up before readings arrive.
					HardwareHandle.EnabledChannels = HardwareHandle.AvailableChannels;
					GetAllHardwareSettings();
					HardwareHandle.RunContinuousState = true; //Run Fast Updater
					return true;
				}
				else
				{
					return false;
				}
			}
			catch
			{
				return false;
			}
		}
		/// <summary>
		/// Updates the Readouts and channels
		/// </summary>
		/// <param name="sender">Objet Calling it</param>
		/// <param name="data">Data in the Device from DMM Hardware</param>
		internal void UpdateInfo(object sender, DMMData data)
		{
			try
			{
				// Exceptions from Invoke, for example before the control's handle exists, are
				// swallowed. The reading is dropped.
				dmmD.Invoke(new MethodInvoker(() => {
					if (this.HardwareHandle.Connected)
					{
						// When connected, update our readouts
						if (dmmD.AddedTime != data.AddedTime)
						{
							dmmD.AddedTime = data.AddedTime;
							dmmD.Datapoints = data;
						}
					}
				}));
					
			}
			catch
			{

			}
		}

	

		/// <summary>
		/// Queries the Hardware for the currently state to know what state buttons to color
		/// </summary>
		private void GetAllHardwareSettings()
		{
			// Each display property is copied only when it differs from the hardware's. A failure
			// here is raised as a Minor fault rather than thrown.
			if ((this.HardwareHandle.Connected)) //detects a connection
			{
				try
				{
					// Get DMM Mode
					if (dmmD.DMMMode != HardwareHandle.DMMMode)
					{
						dmmD.DMMMode = HardwareHandle.DMMMode;
					}

					//Update the DMM Channels
					if (dmmD.AvailableChannels != HardwareHandle.AvailableChannels)
					{
						dmmD.AvailableChannels = HardwareHandle.AvailableChannels;
					}
					if (dmmD.ChannelStd != HardwareHandle.ChannelStd)
					{
						dmmD.ChannelStd = HardwareHandle.ChannelStd;
					}
					if (dmmD.Lock != HardwareHandle.LockState)
					{
						dmmD.Lock = HardwareHandle.LockState;
					}
				}
				catch (Exception ex)
				{
					this.HardwareHandle.ForceThrowError(new FaultEventArgs(FaultConditions.Minor, "Unable to get initial properties: " + ex.Message));
				}
			}
		}

		public void SetChannelStd(Dictionary<DMMHardware.DMMChannels, DMMChanConfig> cConf)
		{
			try
			{
				// Exceptions are swallowed, so the display can keep its previous channel
				// configuration.
				dmmD.Invoke(new MethodInvoker(() => {
					dmmD.ChannelStd = cConf;
				}));

			}
			catch
			{

			}
		}

		/// <summary>
		/// Updates dmm settings
		/// </summary>
		/// <param name="sender">Sender</param>
		/// <param name="e">Message to set</param>
		private void UpdateHardware(object sender, ChangeSettingsEventArgs e)
		{

			switch (e.Message)
			{
				// The available channels are refreshed before they are enabled, so a lock picks up
				// the instrument's current channel set.
				case "Lock":
					HardwareHandle.LockState = true;
					HardwareHandle.UpdateAvailableChannels();
					HardwareHandle.EnabledChannels = HardwareHandle.AvailableChannels;
					GetAllHardwareSettings();
					HardwareHandle.RunContinuousState = true; //Run Fast Updater
					break;
				case "Unlock":
					// This reverses the Lock order: continuous updates stop before the lock is
					// released and the display cleared.
					HardwareHandle.RunContinuousState = false;
					HardwareHandle.LockState = false;
					dmmD.Lock = false;
					break;
			}

		}
		#endregion

		#endregion

		#region Error Handling
		#endregion
		#region DMM Interface Odds and Ends

		#endregion

	}
}
