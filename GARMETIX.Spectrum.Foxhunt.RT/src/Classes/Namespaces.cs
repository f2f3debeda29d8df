// Namespaces that files of this part import without using any type of them (SettingsContainer.cs,
// StringUtils.cs, NodeSettingsLive.cs); declared here so the imports resolve.
namespace GARMETIX.Spectrum.Foxhunt.RT.Views { }

namespace GARMETIX.Spectrum.Foxhunt.RT.DataSet { }
