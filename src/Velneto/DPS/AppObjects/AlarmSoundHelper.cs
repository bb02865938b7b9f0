namespace Velneto.DPS.AppObjects
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Media;

    using Velneto.RetailPlatform.Config;
    using Velneto.RetailPlatform.Logging;
    using System.IO;

    /// <summary>
    /// Helper to play alarm sound.
    /// </summary>
    public class AlarmSoundHelper : IAlarmSounder
    {
        private LoggingHelper _log;
        private const string CFG_PRIVATE = @"AlarmSound\Private";

        [DllImport("kernel32.dll")]
        public static extern bool Beep(int freq, int duration);

        private bool cfgEnabled = false;
        private string CFG_SETTINGS = @"AlarmSound\Settings";
        private int cfgPlayFor = 60;                        // hardcoded // (sec) default = 60
        private int cfgSnoozeFor = 30;                        // hardcoded // (sec) default = 30
        private int cfgSnoozeWaitBetween = 500;             // hardcoded // (ms) default = 500
        private bool cfgNewAlarmCancelsSnooze = false;      // hardcoded // default = false
        private int cfgBeepFrequency = 900;                 // hardcoded // (hz) default = 900
        private int cfgBeepDuration = 500;                  // hardcoded // (ms) default = 500
        private int cfgBeepWaitBetween = 200;               // hardcoded // (ms) default = 200

        private bool cfgBeepWavEnabled = false;
        private string cfgBeepWavFilename = "";
        private SoundPlayer _soundPlayer = null;

        private List<string> alarmIdList = null;
        private bool cancelSound = false;
        private bool cancelSnooze = false;
        private int soundGeneration = 0;

        public AlarmSoundHelper(string strConfigKey)
        {
            try
            {
                this._log = new LoggingHelper("AlarmSoundHelper");
                this._log.LogInfo("Constructor");

                this._soundPlayer = new SoundPlayer();

                alarmIdList = new List<string>();
                LoadConfigData(strConfigKey);
            }
            catch (Exception ex)
            {
                this._log.LogErr(ex.ToString());
            }
        }

        private void DoAlarmSound(object notUsed)
        {
            try
            {
                this._log.LogInfo("DoAlarmSound started");

                var playStart = System.DateTime.Now;
                var snoozeStart = System.DateTime.Now;
                bool snoozing = false;
                int generation = (int)notUsed;

                while (true)
                {
                    if (generation != this.soundGeneration)
                    {
                        // a newer sound loop has taken over.
                        break;
                    }

                    if (this.cancelSound)
                    {
                        // immediately cancel.
                        this.cancelSound = false;
                        break;
                    }

                    if (snoozing)
                    {
                        // check for cancel snooze.
                        if (this.cancelSnooze)
                        {
                            // cancel it.
                            this.cancelSnooze = false;
                            snoozing = false;
                            playStart = System.DateTime.Now;
                        }
                        else
                        {
                            // nobody cancelling, check for time elapsed.
                            TimeSpan snoozeTime = System.DateTime.Now - snoozeStart;
                            if (snoozeTime.TotalSeconds >= this.cfgSnoozeFor)
                            {
                                // done snoozing, short circuit back to playing
                                snoozing = false;
                                playStart = System.DateTime.Now;
                                continue;
                            }
                            // sleep and then we fall to checking for cancel.
                            Thread.Sleep(cfgSnoozeWaitBetween);
                        }
                    }
                    else
                    {
                        // check to see if enough time has elapsed for snooze.
                        TimeSpan playTime = System.DateTime.Now - playStart;
                        if (playTime.TotalSeconds < this.cfgPlayFor)
                        {
                            this.DoSound();
                        }
                        else
                        {
                            // time to start snoozing
                            snoozing = true;
                            snoozeStart = System.DateTime.Now;
                            Thread.Sleep(cfgSnoozeWaitBetween);
                            continue;
                        }
                        // fall to play wait time and if nobody cancels
                        // we'll go throuth the loop again and either sound or snooze.
                        Thread.Sleep(cfgBeepWaitBetween);
                    }
                }
                this._log.LogInfo("DoAlarmSound finished");
            }
            catch (Exception e) { }
        }

        private void DoSound()
        {
            try
            {
                if (cfgBeepWavEnabled && File.Exists(cfgBeepWavFilename))
                {
                    this._soundPlayer.SoundLocation = cfgBeepWavFilename;
                    this._soundPlayer.PlaySync();
                }
                else
                {
                    AlarmSoundHelper.Beep(this.cfgBeepFrequency, this.cfgBeepDuration);
                }

            }
            catch (Exception e)
            {
                this._log.LogErr(@"Error in DoSound: {0}", e.ToString());
            }
        }

        private void LoadConfigData(string strConfigKey)
        {
            try
            {
                CFG_SETTINGS = strConfigKey;

                this.cfgEnabled = Cfg.GetBool(CFG_SETTINGS, "Enabled");
                this.cfgPlayFor = Cfg.GetInt(CFG_SETTINGS, "PlayFor");
                this.cfgSnoozeFor = Cfg.GetInt(CFG_SETTINGS, "SnoozeFor");
                this.cfgBeepFrequency = Cfg.GetInt(CFG_SETTINGS, "BeepFrequency");
                this.cfgBeepWaitBetween = Cfg.GetInt(CFG_SETTINGS, "BeepWaitBetween");

                this.cfgNewAlarmCancelsSnooze = Cfg.GetBool(CFG_SETTINGS, "NewAlarmCancelsSnooze");

                this.cfgBeepWavEnabled = Cfg.GetBool(CFG_SETTINGS, "BeepWavEnabled");
                this.cfgBeepWavFilename = PathAccessor.Qualify(Cfg.GetString(CFG_SETTINGS, "BeepWavFilename"));

                this.cfgSnoozeWaitBetween = Cfg.GetInt(CFG_PRIVATE, "SnoozeWaitBetween");
                this.cfgBeepDuration = Cfg.GetInt(CFG_PRIVATE, "BeepDuration");
            }
            catch (Exception e)
            {
                this._log.LogErr(@"Error in LoadConfigData: {0}", e.ToString());
            }
        }

        /// <summary>
        /// Is alarm sound enabled.
        /// </summary>
        public bool IsEnabled
        {
            get
            {
                cfgEnabled = Cfg.GetBool(CFG_SETTINGS, "Enabled");
                return cfgEnabled;
            }
            set
            {
                // only used by external party.
                cfgEnabled = value;
                Cfg.SetBool(CFG_SETTINGS, "Enabled", cfgEnabled);
            }
        }

        /// <summary>
        /// What is the alarm sound play duration in seconds.
        /// </summary>
        public int AlarmDuration
        {
            get
            {
                cfgPlayFor = Cfg.GetInt(CFG_SETTINGS, "PlayFor");
                return cfgPlayFor;
            }
            set
            {
                // only used by external party.
                cfgPlayFor = value;
                Cfg.SetInt(CFG_SETTINGS, "PlayFor", cfgPlayFor);
            }
        }

        /// <summary>
        /// Starts the alarm sound. Can only start one sound at a time.
        /// No multiple thread support...
        /// </summary>
        /// <param name="alarmId"></param>
        public void StartSound(string alarmId)
        {
            this.cancelSound = false;
            this.cancelSnooze = false;

            if (!this.IsEnabled)
            {
                this._log.LogWarn(@"StartSound: Sounds are disabled via config data. See configset ""{0}""", CFG_SETTINGS);
                return;
            }

            this._log.LogInfo("StartSound: {0}. Collection Count: {1}", alarmId, alarmIdList.Count);
            try
            {
                if (alarmIdList.Contains(alarmId) == false)
                {
                    if (alarmIdList.Count == 0)
                    {
                        // have to reload every time we start because there may EXHAUST rows.
                        // and those should affect this settings.
                        this.LoadConfigData(CFG_SETTINGS);
                        ThreadPool.QueueUserWorkItem(DoAlarmSound, ++this.soundGeneration);
                    }
                    else
                    {
                        // collect count is not zero, is a sound already in progress.
                        // considered a 'sound beginning' event, if flag is true, snooze will be cancelled...
                        if (this.cfgNewAlarmCancelsSnooze)
                        {
                            this._log.LogInfo(@"Snooze Cancel enabled", alarmId);
                            this.cancelSnooze = true;
                        }
                    }
                    alarmIdList.Add(alarmId);
                }
                else
                {
                    this._log.LogInfo(@"StartSound: Already have alarmId ""{0}"" in collection", alarmId);
                }
            }
            catch (Exception e)
            {
                this._log.LogErr(@"Exception while starting the alarm sound. {0}", e.ToString());
            }
        }

        /// <summary>
        /// Stops the alarm sound based on specific alarmId.
        /// </summary>
        /// <param name="alarmId"></param>
        public void StopSound(string alarmId)
        {
            this._log.LogInfo("StopSound: {0}. Collection Count: {1}", alarmId, alarmIdList.Count);
            try
            {
                if (alarmIdList.Contains(alarmId))
                {
                    alarmIdList.Remove(alarmId);
                }

                if (alarmIdList.Count == 0)
                {
                    // Only stop the sound if all of the alarms have been snoozed.
                    this.cancelSound = true;
                    // otherwise, the sound will continue until all alarms are snoozed
                    // or a new alarm comes in.
                }
            }
            catch (Exception e)
            {
                this._log.LogErr(@"Exception while stopping the alarm sound. {0}", e.ToString());
            }
        }

        /// <summary>
        /// Silence the alarm (stop the sound) for all alarms currently sounding.
        /// </summary>
        public void Quiet()
        {
            this._log.LogInfo("Quiet");
            try
            {
                alarmIdList.Clear();
                this.cancelSound = true;
            }
            catch (Exception e)
            {
                this._log.LogErr(@"Exception while quieting the alarm sound. {0}", e.ToString());
            }
        }

        /// <summary>
        /// Get list of alarms currently sounding (or snoozing).
        /// </summary>
        public List<string> AlarmIDs
        {
            get
            {
                return alarmIdList;
            }
        }

        /// <summary>
        /// If the sound machinery is feeling semi-busy.
        /// </summary>
        public bool IsSoundActive
        {
            get
            {
                return (alarmIdList != null && alarmIdList.Count > 0);
            }
        }
    }
}
