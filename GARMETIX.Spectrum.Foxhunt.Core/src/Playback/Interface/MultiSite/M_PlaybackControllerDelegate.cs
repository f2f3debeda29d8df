/*
 * Declares a multi-site playback handler receiving only M_PlaybackControllerEventArgs, without a
 * sender.
 */
using System.Windows.Forms;

namespace GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface.MultiSite
{
	public delegate void M_PlaybackControllerEventHandler(M_PlaybackControllerEventArgs e);
}
