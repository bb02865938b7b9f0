/*
 * Holds the volume levels the setup form edits. EnteringForm loads them from AudioHelper. The
 * setters change the held values, and SaveAllSettings writes all of them back. Only the master
 * level also reaches the system at the moment it is set. Call EnteringForm before any getter, or
 * the getters return zeros, with the DVD level at 1.
 */
using Velneto.PM.GUIComponents;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Setup
{
    public class FormSetupVolumeController : KioskFormController, FormSetupVolume.IController
    {
        private LoggingHelper _logger;
        private int _masterVol;
        private int _attractVol;
        private int _voiceVol;
        private int _buttonVol;
        private int _masterMin, _masterMax;
        /// <summary>
        /// Starts at 1 and keeps that value only until EnteringForm overwrites it.
        /// </summary>
        private int _dvdVol = 1;

        public FormSetupVolumeController(Navigator navigator)
            : base(navigator)
        {
            _logger = new LoggingHelper("FormSetupVolumeController");
        }

        /// <summary>
        /// Unlike the other setters, this applies the level to the system immediately, so the
        /// operator hears the change before saving.
        /// </summary>
        public virtual void SetMasterVolume(int mv)
        {
            _masterVol = mv;
            AudioHelper.SetSystemVolume(mv);
        }

        public virtual int GetMasterVolume()
        {
            return _masterVol;
        }

        public virtual void SetDVDVolume(int mv)
        {
            _dvdVol = mv;
        }

        public virtual int GetDVDVolume()
        {
            return _dvdVol;
        }

        public virtual void SetAttractVolume(int av)
        {
            _attractVol = av;
        }

        public virtual int GetAttractVolume()
        {
            return _attractVol;
        }

        public virtual void SetVoiceVolume(int vv)
        {
            _voiceVol = vv;
        }

        public virtual int GetVoiceVolume()
        {
            return _voiceVol;
        }

        public virtual void SetButtonVolume(int bv)
        {
            _buttonVol = bv;
        }

        public virtual int GetButtonVolume()
        {
            return _buttonVol;
        }

        public virtual int GetMasterVolMin()
        {
            return _masterMin;
        }

        public virtual int GetMasterVolMax()
        {
            return _masterMax;
        }

        /// <summary>
        /// Restores the system volume before reading it, so the master value shown is the restored
        /// level and not one left over from a prior unsaved change.
        /// </summary>
        public virtual void EnteringForm()
        {
            AudioHelper.RestoreSystemVolume();
            _masterVol = AudioHelper.GetSystemVolume();
            _dvdVol = AudioHelper.GetVolume("DVDUpsell");
            _attractVol = AudioHelper.GetVolume("AttractLoop");
            _voiceVol = AudioHelper.GetVolume("Voice");
            _buttonVol = AudioHelper.GetVolume("Button");
            // Fills both limit fields by reference. They stay 0 if this method never runs.
            AudioHelper.GetSystemVolumeLimits(ref _masterMin, ref _masterMax);
        }

        /// <summary>
        /// Writes the four named channels, then sets and saves the system volume. The set must come
        /// before the save so the stored value is the edited one.
        /// </summary>
        public virtual void SaveAllSettings()
        {
            AudioHelper.SetVolume("DVDUpsell", _dvdVol);
            AudioHelper.SetVolume("AttractLoop", _attractVol);
            AudioHelper.SetVolume("Voice", _voiceVol);
            AudioHelper.SetVolume("Button", _buttonVol);
            AudioHelper.SetSystemVolume(_masterVol);
            AudioHelper.SaveSystemVolume();
        }
    }
}
