/*
 * Gives MediaSupport's partial audio methods their bodies: each hands the file to AudioHelper and
 * returns its duration through the ref parameter.
 */
using System;

namespace Velneto.RetailPlatform.Media
{
	public partial class MediaSupport
	{
		partial void StartAudio(string fileName, AudioCategory audioCategory, EventHandler handler, ref double duration)
		{
			duration = AudioHelper.StartAudio(fileName, audioCategory, handler);
		}

		partial void MeasureAudioFile(string fileName, ref double duration)
		{
			duration = AudioHelper.MeasureAudio(fileName);
		}
	}
}
