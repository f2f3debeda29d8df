/*
 * Exposes one public, writable static string field shared program-wide.
 */
using System.Xml.Serialization;

namespace GARMETIX.Spectrum.Foxhunt.Core.NetLibrary
{
    public static class MasterPasscode
    {
        public static string PassCode = "MASTER_PASSCODE_PLACEHOLDER";
    }
}
