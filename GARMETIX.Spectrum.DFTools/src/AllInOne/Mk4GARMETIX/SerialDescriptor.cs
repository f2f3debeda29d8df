/*
 * Builds a list of serial ports for display, each with a readable description. GetSerialPorts
 * starts from the port names the system reports, each with a placeholder description. It then asks
 * WMI for Plug and Play devices whose caption holds "(COM" and copies their descriptions onto the
 * matching ports. ToString renders one entry as "name : description".
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Management;

namespace GARMETIX.Spectrum.DFTools.AllInOne.Mk4GARMETIX
{
    public class SerialDescriptor
    {
        public string Description { get; set; }
        public string PortName { get; set; }
        public static SerialDescriptor[] GetSerialPorts()
        {
            List<SerialDescriptor> descriptors = new List<SerialDescriptor>();
            foreach (string port in SerialPort.GetPortNames())
            {
                descriptors.Add(new SerialDescriptor { PortName = port, Description = "No Description" });
            }
            using (var searcher = new ManagementObjectSearcher("SELECT * FROM Win32_PnPEntity WHERE Caption like '%(COM%'"))
            {
                foreach (ManagementObject port in searcher.Get())
                {
                    string name = port["Name"].ToString();
                    string desc = port["Description"].ToString();
                    string description = desc;

                    // GetDeviceProperties fills the second slot of this argument array with the
                    // requested properties, and the bus-reported description, when present,
                    // replaces desc in the label.
                    object[] device_properties = new object[] { new string[] { "DEVPKEY_Device_BusReportedDeviceDesc" }, null };
                    port.InvokeMethod("GetDeviceProperties", device_properties);
                    var properties = (System.Management.ManagementBaseObject[])device_properties[1];
                    if (properties.Length > 0)
                    {
                        var dataProperty = properties[0].Properties.OfType<PropertyData>().FirstOrDefault(p => p.Name == "Data");
                        if (dataProperty != null)
                        {
                            description = dataProperty.Value.ToString();
                        }
                    }

                    for (int i = 0;i < descriptors.Count;i++)
                    {
                        // Matching on the name in parentheses keeps "(COM1)" from matching a
                        // device named "USB Serial (COM12)".
                        string portR = $"({descriptors[i].PortName})";
                        if (name.Contains(portR))
                        {
                            descriptors[i].Description = desc;
                            if(description != desc)
                                descriptors[i].Description = description + " (" + desc.Substring(0,Math.Min(18,desc.Length)) + ")";
                            break;
                        }
                    }
                }
            }
            // Sorting uses string order, so COM10 comes before COM2, and ports with no matching
            // device keep "No Description".
            return descriptors.OrderBy(o => o.PortName).ToArray();
        }
        public override string ToString()
        {
            return string.Format("{0} : {1}", PortName, Description);
        }
    }
}
