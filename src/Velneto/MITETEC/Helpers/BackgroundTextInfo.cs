/*
 * Per-background record of an id, font name and optional text color.
 */
using System.Drawing;

namespace Velneto.MITETEC.Helpers
{
	public class BackgroundTextInfo
	{
		public string Id { get; set; }
		public string FontName { get; set; }
		public Color? TextColor { get; set; }
	}
}
