// Stand-in for the Shockwave Flash ActiveX control (AxShockwaveFlashObjects): a blank WinForms control that keeps the movie and settings it is given and plays nothing.
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace AxShockwaveFlashObjects
{
    public class AxShockwaveFlash : Control, ISupportInitialize
    {
        private readonly Dictionary<string, string> variables = new Dictionary<string, string>();

        public string Movie { get; set; }
        public bool Loop { get; set; }
        public int ScaleMode { get; set; }
        public AxHost.State OcxState { get; set; }

        public void BeginInit() { }
        public void EndInit() { }

        public void LoadMovie(int layer, string url)
        {
            Movie = url;
        }

        public void SetVariable(string name, string value)
        {
            variables[name] = value;
        }

        private bool playing;

        public void Play() { playing = true; }
        public void Stop() { playing = false; }
        public void StopPlay() { playing = false; }
        public void Rewind() { }

        public bool IsPlaying()
        {
            return playing;
        }
    }
}
