/*
 * Plays sound files for the kiosk through Windows Media Player objects that all live on one
 * dedicated STA thread running a Windows Forms message loop. Public calls package their arguments
 * into an AudioRequest and post it through that thread's SynchronizationContext, optionally
 * blocking up to one second for the audio's duration. Each ActiveAudio wraps one player, tracks
 * its play state and raises Stopping when playback ends. The static handler then runs the client's
 * callback and either pools the object for reuse or disposes it. Volume levels come from
 * configuration, clamped to 0..100, and system volume is set through AudioMixerHelper.
 */
namespace Velneto.RetailPlatform.Media
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Threading;
    using System.Windows.Forms;

    using WMPLib;
    using Velneto.RetailPlatform.Logging;
    using Velneto.RetailPlatform.Config;

    /// <summary>
    /// AudioHelper plays all sounds for the kiosk application. Audio will be managed from one spot.
    /// </summary>
    public partial class AudioHelper
    {
        /// <summary>
        /// Raised by an ActiveAudio once its player has closed; discard true (error paths) makes
        /// ActiveAudiosRemove dispose the object instead of returning it to the pool.
        /// </summary>
        delegate void AudioStoppedHandler(AudioHelper.ActiveAudio aa, bool discard);

        partial class ActiveAudio : IDisposable
        {
            /// <summary>
            /// One player per ActiveAudio, kept across plays when the object is pooled and reused.
            /// </summary>
            WMPLib.WindowsMediaPlayer _player;
            EventHandler _handler;
            /// <summary>
            /// Duration in seconds, valid once _haveDuration is true; _haveDuration is the flag
            /// Play's wait loop polls, and _wantDuration decides whether Play waits at all.
            /// </summary>
            double _duration;
            bool _haveDuration;
            bool _wantDuration;
            static int _idCounter = 0;
            int _id;
            /// <summary>
            /// Set by Stop so that a later Ready state is treated as the end of playback.
            /// </summary>
            bool _askedToStop = false;
            /// <summary>
            /// Set at the end of AudioEnded so state changes arriving afterwards are ignored; Play
            /// clears it.
            /// </summary>
            bool _audioEnded;

            public event AudioStoppedHandler Stopping;

            /// <summary>
            /// True once audio_Stopping has unsubscribed, or if nothing ever subscribed;
            /// InnerActiveAudiosStopAll then removes the entry directly because no end event will
            /// be handled for it.
            /// </summary>
            public bool NoStoppingListener
            {
                get
                {
                    return Stopping == null;
                }
            }


            public double Duration
            {
                get { return _duration; }
                set { _duration = value; }
            }

            public bool WantDuration
            {
                get { return _wantDuration; }
                set { _wantDuration = value; }
            }

            public string Filename { get; set; }

            /// <summary>
            /// A media error records a zero duration so any waiting Play loop exits, then ends the
            /// audio with discard true so the object is disposed rather than pooled.
            /// </summary>
            void _audio_MediaError(object pMediaObject)
            {
                AudioHelper._log.LogWarn("ActiveAudio {0} audio error encountered playing {1}", _id, Filename);

                _duration = 0;
                _haveDuration = true;

                AudioEnded(true);
            }

            /// <summary>
            /// Receives the player's state as an int, cast to WMPPlayState; Transitioning is
            /// frequent and is not logged.
            /// </summary>
            void _audio_PlayStateChange(int NewState)
            {
                if (_audioEnded)
                    return;

                WMPPlayState ps = (WMPPlayState)NewState;
                if (ps != WMPPlayState.wmppsTransitioning)
                    AudioHelper._log.LogDebug("ActiveAudio {0} state change; new state={1}", _id, ps.ToString());

                switch (ps)
                {
                    // Both natural end and an explicit stop end the audio with discard false, so
                    // the object goes back to the pool.
                    case WMPPlayState.wmppsMediaEnded:
                    case WMPPlayState.wmppsStopped:
                        AudioEnded(false);
                        break;

                    case WMPPlayState.wmppsPlaying:
                        // The duration is read only once playback has really started, and setting
                        // _haveDuration is what releases Play's wait loop.
                        _duration = _player.controls.currentItem.duration;
                        _haveDuration = true;
                        break;

                    case WMPPlayState.wmppsReady:
                        // After Stop the player may report Ready instead of Stopped; _askedToStop
                        // lets that count as the end.
                        if (_askedToStop)
                            AudioEnded(false);
                        break;

                    case WMPPlayState.wmppsPaused:
                    case WMPPlayState.wmppsTransitioning:
                        break;
                }
            }

            /// <summary>
            /// Closes the player, waits for the close, guarantees a duration value, raises
            /// Stopping, then marks the audio ended. Called from the state handler, the error
            /// handler and the catch blocks of Play and Stop.
            /// </summary>
            private void AudioEnded(bool discard)
            {
                AudioHelper._log.LogDebug("ActiveAudio {0} AudioEnded() called.", _id);
                _player.close();

                ////wait for the close to happen  
                while (_player.openState == WMPOpenState.wmposMediaOpen)
                {
                    // DoEvents keeps this thread's message loop pumping so the player can finish
                    // closing and deliver its events while the loop spins.
                    Application.DoEvents();  // ...wait for the Audio to Stop
                }   


                if (!_haveDuration)
                {
                    _duration = 0;
                    _haveDuration = true; // paranoid - have waiting code exit so we don't hang
                }

                // Stopping may be null here, for example for a measuring instance, in which case
                // nothing else is notified.
                if (Stopping != null)
                    Stopping(this, discard);

                _audioEnded = true;
            }

            public EventHandler Handler {
                get { return _handler; }
                set { _handler = value; }
            }

            /// <summary>
            /// Resets the end flags, sets the player's volume, URL and starts playback. When
            /// WantDuration is set it pumps messages until the Playing state supplies a duration or
            /// 500 ms pass; otherwise it returns right after play(). Any exception ends the audio
            /// with discard true.
            /// </summary>
            public void Play(int volume)
            {
                try
                {
                    _askedToStop = false;
                    _audioEnded = false;
                    AudioHelper._log.LogDebug("ActiveAudio {0} being asked to play={1}", _id, Filename.ToString());

                    _haveDuration = false;

                    _player.settings.volume = volume;
                    _player.URL = Filename;
                    _player.controls.play();

                    if (WantDuration)
                    {
                        //check that we have a duration, but for no longer than 500 millisecond - don't hang if there is no duration
                        DateTime start = DateTime.Now;
                        while (!_haveDuration && !TimesUp(start, 500))
                        {
                            Application.DoEvents();  // ...wait for the Audio to start
                        }
                    }                    
                }
                catch (Exception ex)
                {
                    AudioHelper._log.LogWarn("Could not start audio.\n\n{0}", ex.ToString());

                    AudioEnded(true);
                }
            }

            /// <summary>
            /// Elapsed time is seconds*1000 plus milliseconds; 0.6 s gives 0*1000+600 = 600 &gt;
            /// 500, so true.
            /// </summary>
            bool TimesUp(DateTime start, int milliseconds)
            {
                TimeSpan diff = DateTime.Now - start;
                
                bool timesUp = (diff.Seconds * 1000 + diff.Milliseconds > milliseconds);

                return timesUp;
            }

            /// <summary>
            /// Requests a stop; the end itself is handled later in the state-change handler when
            /// Stopped or Ready arrives. Messages are pumped while the player is Transitioning
            /// before stop() is issued. On an exception the audio is ended at once with discard
            /// true.
            /// </summary>
            public void Stop()
            {
                _askedToStop = true;
                try
                {
                    AudioHelper._log.LogDebug("Stop: _id={0} playState={1} openState={2}",
                             _id, _player.playState.ToString(), _player.openState.ToString());

                    AudioHelper._log.LogDebug("ActiveAudio {0} being asked to stop.", _id);
                    while (_player.playState == WMPPlayState.wmppsTransitioning)
                    {
                        Application.DoEvents();  // ...wait for the Audio to Start
                    }
                    _player.controls.stop(); //causes PlayStateChange event to be fired

                }
                catch (Exception ex)
                {
                    AudioHelper._log.LogWarn("ActiveAudio {0} could not stop audio.\n\n{1}", _id, ex.ToString());

                    AudioEnded(true);
                }
            }

            /// <summary>
            /// Calls the client handler with this ActiveAudio as sender; its exceptions are logged
            /// and swallowed so audio_Stopping can still remove the audio afterwards.
            /// </summary>
            public void InvokeHandler()
            {
                try
                {
                    if (_handler != null)
                        _handler(this, new EventArgs());
                }
                catch (Exception ex)
                {
                    AudioHelper._log.LogErr("ActiveAudio {0}: exception invoking client handler; {1}", _id, ex.ToString());
                }
            }

            /// <summary>
            /// The numeric id is what all log messages use to identify an instance.
            /// </summary>
            public override string ToString()
            {
                return _id.ToString();
            }
        }

        /// <summary>
        /// Audio currently playing, guarded by _audiosLock; InnerStartAudio with stopAll waits for
        /// this list to empty.
        /// </summary>
        static List<ActiveAudio> _audios = new List<ActiveAudio>();
        static string _audiosLock = "AudioHelper-audios-lock";

        /// <summary>
        /// Finished ActiveAudio objects kept for reuse, guarded by _poolLock and capped at
        /// MaximumAudioPoolSize.
        /// </summary>
        static Stack<ActiveAudio> _pool = new Stack<ActiveAudio>();
        static string _poolLock = "AudioHelper-pool-lock";

        static LoggingHelper _log = new LoggingHelper("AudioHelper");

        /// <summary>
        /// The single audio thread, created once under _audioHelperThreadLock.
        /// </summary>
        static Thread _audioHelperThread = null;
        static string _audioHelperThreadLock = "spt_lock";

        /// <summary>
        /// Set by the audio thread when it starts; null until then, and _contextAvailable is
        /// signalled when it is ready.
        /// </summary>
        static SynchronizationContext context = null;
        static AutoResetEvent _contextAvailable = new AutoResetEvent(false);

        /// <summary>
        /// Carries a request to the audio thread and the duration back; DurationSet is set in the
        /// handler's finally block, so a waiting caller wakes on success or failure.
        /// </summary>
        class AudioRequest : IDisposable
        {
            public AudioRequest()
            {
                // Defaults: zero duration, stop other audio, and do not wait for a duration.
                Duration = 0;
                DurationSet = new AutoResetEvent(false);

                StopAll = true;
                WaitForDuration = false;

            }

            public string Filename { get; set; }
            public int Volume { get; set; }
            public bool StopAll { get; set; }
            public EventHandler Handler { get; set; }
            public bool WaitForDuration { get; set; }

            public double Duration { get; set; }
            public AutoResetEvent DurationSet { get; private set; }

            public void Dispose()
            {
                if (DurationSet != null)
                    DurationSet.Dispose();
            }
        }

        /// <summary>
        /// Read once at type initialization; defaults to 3 pooled objects.
        /// </summary>
        static int MaximumAudioPoolSize = Cfg.GetInt("Velneto.RetailPlatform.Media\\Cache Settings", "MaximumAudioPoolSize", 3);

        /// <summary>
        /// The audio thread starts on first use of AudioHelper, before any other static member
        /// runs.
        /// </summary>
        static AudioHelper()
        {
            Initialize();
        }

        /// <summary>
        /// The thread is STA for the COM media player, background so it does not keep the process
        /// alive, and started only if none exists yet.
        /// </summary>
        private static void Initialize()
        {
            lock (_audioHelperThreadLock)
            {
                try
                {
                    if (AudioHelper._audioHelperThread == null)
                    {
                        AudioHelper._audioHelperThread = new Thread(new ThreadStart(AudioHelperThreadMain));
                        AudioHelper._audioHelperThread.TrySetApartmentState(ApartmentState.STA);
                        AudioHelper._audioHelperThread.IsBackground = true;
                        AudioHelper._audioHelperThread.Name = "AudioHelper";
                        AudioHelper._audioHelperThread.Start();
                    }
                }
                catch (Exception ex)
                {
                    _log.LogErr("Failed to create AudioHelper thread: {0}", ex.ToString());
                }
            }
        }

        /// <summary>
        /// Installs a WindowsFormsSynchronizationContext so callbacks posted to context run on this
        /// thread, signals waiters, then runs a form-less message loop for the rest of the process.
        /// </summary>
        private static void AudioHelperThreadMain()
        {
            context = new WindowsFormsSynchronizationContext();
            SynchronizationContext.SetSynchronizationContext(context);
            _contextAvailable.Set();

            Application.Run();
        }

        private static ActiveAudio CreateActiveAudio()
        {
            _log.LogDebug("Creating an ActiveAudio; {0} already playing", _audios.Count);

            ActiveAudio aa = new ActiveAudio(null);

            return aa;
        }

        /// <summary>
        /// Reuses the most recently pooled object if there is one, otherwise creates a new one.
        /// </summary>
        private static ActiveAudio ActiveAudioPoolGet()
        {
            ActiveAudio result;

            lock (_poolLock)
            {
                if (_pool.Count > 0)
                {
                    result = _pool.Pop();
                }
                else
                {
                    result = CreateActiveAudio();
                }
            }

            return result;
        }
        /// <summary>
        /// Ignores an object already in the pool. Below the cap it is pushed for reuse; at the cap
        /// its disposal is posted to the audio thread instead of running inline. With the default
        /// cap of 3, a fourth returned object is disposed.
        /// </summary>
        private static void ActiveAudioPoolReturn(ActiveAudio activeAudio)
        {
            lock (_poolLock)
            {
                if (!_pool.Contains(activeAudio))
                {
                    if (_pool.Count < MaximumAudioPoolSize)
                    {
                        _log.LogDebug("Placing ActiveAudio {0} into the pool", activeAudio.ToString());
                        _pool.Push(activeAudio);
                    }
                    else
                    {
                        _log.LogDebug("Disposing of ActiveAudio {0}; {1} playing; {2} in pool", activeAudio.ToString(), _audios.Count, _pool.Count);

                        context.Post(new SendOrPostCallback(DeferredDispose), activeAudio);
                    }
                }
                else
                {
                    _log.LogDebug("Pool already contains ActiveAudio {0}", activeAudio.ToString());
                }
            }
        }

        /// <summary>
        /// Runs on the audio thread; anything that is not an ActiveAudio is ignored.
        /// </summary>
        static void DeferredDispose(object state)
        {
            ActiveAudio activeAudio = state as ActiveAudio;
            if (activeAudio != null)
                ((IDisposable)activeAudio).Dispose();
        }

        private static void ActiveAudiosAdd(ActiveAudio activeAudio)
        {
            lock (_audiosLock)
            {
                _audios.Add(activeAudio);
            }
        }

        /// <summary>
        /// Removes the audio from the playing list, then disposes or pools it; the pool lock is
        /// taken while the list lock is held.
        /// </summary>
        private static void ActiveAudiosRemove(ActiveAudio activeAudio, bool discard)
        {
            lock (_audiosLock)
            {
                _log.LogDebug("ActiveAudiosRemove called for ActiveAudio {0}", activeAudio.ToString());
                _audios.Remove(activeAudio);
                if (discard)
                    ((IDisposable)activeAudio).Dispose();
                else
                    ActiveAudioPoolReturn(activeAudio);
            }
        }

        /// <summary>
        /// Returns immediately; the stopping happens later on the audio thread.
        /// </summary>
        public static void ActiveAudiosStopAll()
        {
            context.Post(new SendOrPostCallback(ActiveAudiosStopAllHandler), null);
        }

        private static void ActiveAudiosStopAllHandler(object state)
        {
            try
            {
                InnerActiveAudiosStopAll();
            }
            catch (Exception ex)
            {
                _log.LogErr("Error stopping currently playing sounds: {0}", ex.ToString());
            }
        }

        //must be called in AudioHelperThread
        private static void InnerActiveAudiosStopAll()
        {
            // The list is copied under the lock because stopping an audio can remove it from
            // _audios while the loop runs.
            _log.LogDebug("in InnerActiveAudiosStopAll");

            ActiveAudio[] activeAudios;
            lock (_audiosLock)
            {
                activeAudios = new ActiveAudio[_audios.Count];
                _audios.CopyTo(activeAudios);
            }

            foreach (ActiveAudio activeAudio in activeAudios)
            {
                if (activeAudio.NoStoppingListener) // the player must be closed already
                {
                    _log.LogWarn("InnerActiveAudiosStopAll: audio {0} has no Stopping listener, calling ActiveAudiosRemove on it instead of Stop", activeAudio.ToString());
                    ActiveAudiosRemove(activeAudio, true);
                }
                else
                    activeAudio.Stop();
            }
        }

        /// <summary>
        /// Looks up the volume setting name and stop-all flag from the category's configuration.
        /// Waiting for the duration is chosen when the FlagWantDuration bit survives masking with
        /// FlagsMask.
        /// </summary>
        public static double StartAudio(string filename, AudioCategory audioCategory, EventHandler audioDoneHandler)
        {
            AudioCategory baseCategory = audioCategory & AudioCategory.FlagsMask;
            bool waitForDuration = (baseCategory & AudioCategory.FlagWantDuration) != 0;
            Int32 volume = GetAudioCategoryVolume(audioCategory);
            bool stopAll = GetAudioCategoryStopsAll(audioCategory);

            return StartAudio(filename, volume, stopAll, audioDoneHandler, waitForDuration);
        }

        /// <summary>
        /// Stops all other audio, has no completion handler and does not wait for a duration.
        /// </summary>
        public static double StartAudio(string filename, int volume)
        {
            return StartAudio(filename, volume, true, null);
        }

        public static double StartAudio(string filename, int volume, bool stopAll, EventHandler audioDoneHandler)

        {
            return StartAudio(filename, volume, stopAll, audioDoneHandler, false);
        }

        /// <summary>
        /// Waits up to one second for the audio thread's context and returns 0 if it never appears.
        /// The request is posted; with waitForDuration the caller blocks up to one second more.
        /// Otherwise Duration is read at once and is usually still 0 unless the audio thread has
        /// already written it.
        /// </summary>
        static double StartAudio(string filename, int volume, bool stopAll, EventHandler audioDoneHandler, bool waitForDuration)
        {
            // only do this once, and we may have to wait a little bit... (at app startup...)
            if (context == null)
            {
                _log.LogInfo("Waiting for context...");

                _contextAvailable.WaitOne(1000); //give time for thread creation...

                if (context == null)    // it ain't gonna happen...
                {
                    _log.LogWarn("Context is null -- can't play audio!");
                    return 0;
                }
            }

            AudioRequest audioRequest = new AudioRequest
            {
                Filename = filename,
                Handler = audioDoneHandler,
                Volume = volume,
                StopAll = stopAll,
                WaitForDuration = waitForDuration
            };

            context.Post(new SendOrPostCallback(StartAudioHandler), audioRequest);

            if (waitForDuration)
                audioRequest.DurationSet.WaitOne(1000); //give time for actual playing...

            return audioRequest.Duration;
        }

        /// <summary>
        /// Runs on the audio thread; the finally block always sets DurationSet so a waiting caller
        /// is released even on an exception.
        /// </summary>
        private static void StartAudioHandler(object state)
        {
            AudioRequest audioRequest = (AudioRequest)state;
            try
            {
                double duration = InnerStartAudio(audioRequest.Filename, audioRequest.Volume, audioRequest.StopAll, audioRequest.Handler, audioRequest.WaitForDuration);
                audioRequest.Duration = duration;
            }
            catch (Exception ex)
            {
                _log.LogErr("Error playing sound '{0}': {1}", audioRequest.Filename, ex.ToString());
            }
            finally
            {
                audioRequest.DurationSet.Set();
            }
        }

        //run in the AudioHelperThread
        private static double InnerStartAudio(string filename, Int32 volume, bool stopAll, EventHandler audioDoneHandler, bool waitForDuration)
        {
            ActiveAudio activeAudio = null;
            if (!File.Exists(filename))
            {
                AudioHelper._log.LogWarn("Audio file does not exist: {0}", filename);
                return 0;
            }

            if (stopAll)
            {
                AudioHelper.InnerActiveAudiosStopAll();
                
                while (_audios.Count > 0)
                {
                    Application.DoEvents();
                }
            }

            try
            {
                activeAudio = ActiveAudioPoolGet();
                activeAudio.WantDuration = waitForDuration;
                activeAudio.Filename = filename;
                activeAudio.Handler = audioDoneHandler;
                // Subscribed on every start; audio_Stopping unsubscribes, so a reused object
                // carries one subscription at a time.
                activeAudio.Stopping += audio_Stopping;
                ActiveAudiosAdd(activeAudio);

                activeAudio.Play(volume);

                return activeAudio.Duration;
            }
            catch (Exception ex)
            {
                AudioHelper._log.LogWarn("Could not start audio: {0}\n\n{1}", filename, ex.ToString());
                if (activeAudio != null)
                {
                    ActiveAudiosRemove(activeAudio, true);
                }
                return 0;
            }
        }

        /// <summary>
        /// Always blocks up to one second for the measured duration, returning 0 if the thread is
        /// unavailable or the wait times out.
        /// </summary>
        public static double MeasureAudio(string filename)
        {
            AudioRequest audioRequest = new AudioRequest
            {
                Filename = filename,
                StopAll = false
            };

            if (context == null)
            {
                _contextAvailable.WaitOne(1000); //give time for thread creation...

                if (context == null)
                {
                    _log.LogWarn("Context is null -- can't measure audio!");
                    return 0;
                }
            }

            context.Post(new SendOrPostCallback(MeasureAudioHandler), audioRequest);

            audioRequest.DurationSet.WaitOne(1000); //give time for actual playing...

            return audioRequest.Duration;
        }

        private static void MeasureAudioHandler(object state)
        {
            AudioRequest audioRequest = (AudioRequest)state;
            try
            {
                double duration = InnerMeasureAudio(audioRequest.Filename);
                audioRequest.Duration = duration;
            }
            catch (Exception ex)
            {
                _log.LogErr("Error measuring sound '{0}': {1}", audioRequest.Filename, ex.ToString());
            }
            finally
            {
                audioRequest.DurationSet.Set();
            }
        }
        /// <summary>
        /// Uses a fresh object that is neither pooled nor listed as playing and has no Stopping
        /// subscriber. It plays at volume 0 with WantDuration so Play waits for the duration, stops
        /// it, then disposes it.
        /// </summary>
        private static double InnerMeasureAudio(string filename)
        {
            ActiveAudio activeAudio = null;
            if (!File.Exists(filename))
            {
                AudioHelper._log.LogWarn("Audio file does not exist: {0}", filename);
                return 0;
            }

            try
            {                
                activeAudio = CreateActiveAudio();
                activeAudio.WantDuration = true;
                activeAudio.Filename = filename;

                activeAudio.Play(0); //play with zero volume

                activeAudio.Stop();
                double duration = activeAudio.Duration;

                activeAudio.Dispose();                

                return duration;
            }
            catch (Exception ex)
            {
                AudioHelper._log.LogWarn("Could not measure audio: {0}\n\n{1}", filename, ex.ToString());
                if (activeAudio != null)
                {
                    ActiveAudioPoolReturn(activeAudio);
                }
                return 0;
            }
        }

        /// <summary>
        /// Reads the category's volume setting name, default "Voice", then that setting's clamped
        /// value.
        /// </summary>
        private static Int32 GetAudioCategoryVolume(AudioCategory audioCategory)
        {
            string volSetting = GetAudioCategoryVolumeSetting(audioCategory);
            Int32 volume = GetVolume(volSetting);

            return volume;
        }

        /// <summary>
        /// Maps 0..100 to an attenuation with a steeper slope at low volumes: 50 gives -13*50 =
        /// -650, 10 gives -20*90 = -1800, 3 gives -30*97 = -2910, and 0 gives -10000.
        /// </summary>
        public static Int32 AttenuationFromVolume(Int32 volume)
        {
            if (volume == 0)
            {
                return -10000;
            }

            Int32 deltaFrom100 = 100 - volume;

            Int32 att;
            if (volume > 12)
                att = -13 * deltaFrom100;
            else
                if (volume > 4)
                    att = -20 * deltaFrom100;
                else
                    att = -30 * deltaFrom100;
    
            return att;
        }

        /// <summary>
        /// Defaults to 100 when unset and clamps to 0..100; a stored 150 returns 100, and -5
        /// returns 0.
        /// </summary>
        public static Int32 GetVolume(string volSetting)
        {
            Int32 vol = Cfg.GetInt("AudioSettings\\Volume\\", volSetting, 100);
            if (vol < 0)
                vol = 0;
            if (vol > 100)
                vol = 100;
            return vol;
        }

        public static Int32 GetVolume(string volSetting, Int32 defaultval)
        {
            Int32 vol = Cfg.GetInt("AudioSettings\\Volume\\", volSetting, defaultval);
            if (vol < 0)
                vol = 0;
            if (vol > 100)
                vol = 100;
            return vol;
        }
    
        /// <summary>
        /// The value is clamped to 0..100 before it is stored, so a request for 120 stores 100.
        /// </summary>
        public static void SetVolume(string volSetting, Int32 volValue)
        {
            Int32 value = volValue;
            if (value < 0)
                value = 0;
            if (value > 100)
                value = 100;
            Cfg.SetInt("AudioSettings\\Volume\\", volSetting, value);
        }

        /// <summary>
        /// The configuration key is built from the category's ToString name; when unset, the
        /// category stops all other audio.
        /// </summary>
        private static bool GetAudioCategoryStopsAll(AudioCategory audioCategory)
        {
            string category = "Velneto.RetailPlatform.Media\\Audio Categories\\" + audioCategory.ToString();

            return Cfg.GetBool(category, "StopsAll", true);
        }

        private static string GetAudioCategoryVolumeSetting(AudioCategory audioCategory)
        {
            string category = "Velneto.RetailPlatform.Media\\Audio Categories\\" + audioCategory.ToString();
            string retval = Cfg.GetString(category, "VolumeSetting", "Voice");

            return retval;
        }

        /// <summary>
        /// Unsubscribes first and clears Handler after calling it, so a pooled object neither calls
        /// this again nor calls an old client's handler on reuse. Removal comes last, and discard
        /// decides pool or dispose.
        /// </summary>
        static void audio_Stopping(ActiveAudio aa, bool discard)
        {
            _log.LogDebug("Stopping event reveived from ActiveAudio {0}", aa.ToString());

            if (aa != null)
            {
                aa.Stopping -= audio_Stopping;
                aa.InvokeHandler();
                aa.Handler = null;
                ActiveAudiosRemove(aa, discard);
            }
        }

        /// <summary>
        /// Passes the limits through from AudioMixerHelper; the ref values go in as defaults.
        /// </summary>
        public static void GetSystemVolumeLimits(ref int minVol,ref int maxVol)
        {
            AudioMixerHelper.GetVolumeLimits(ref minVol, ref maxVol);

        }

        public static int GetSystemVolume()
        {
            return AudioMixerHelper.GetVolume();
        }

        /// <summary>
        /// The midpoint of the mixer limits is the default for the saved "System Volume" setting;
        /// with limits 0 and 65535 it is 32767.
        /// </summary>
        static int GetDefaultSystemVolume()
        {
            int minVol = 0;
            int maxVol = 65535;
            AudioHelper.GetSystemVolumeLimits(ref minVol, ref maxVol);
            int defVol = (minVol+maxVol)/2;
            Int32 vol = Cfg.GetInt("AudioSettings\\Volume\\", "System Volume", defVol);
            return vol;
        }

        public static void SetSystemVolume(int volume)
        {
            try
            {
                AudioMixerHelper.SetVolume(volume);
            }
            catch (Exception ex)
            {
                _log.LogErr("Could not set system volume: {0}", ex.ToString());
            }
        }


        /// <summary>
        /// Stores the current mixer volume as "System Volume", the value RestoreSystemVolume and
        /// the percentage methods use as the base.
        /// </summary>
        public static void SaveSystemVolume()
        {
            Int32 curvol = AudioHelper.GetSystemVolume();
            Cfg.SetInt("AudioSettings\\Volume\\", "System Volume", curvol);
        }

        public static void RestoreSystemVolume()
        {
            Int32 curvol = AudioHelper.GetDefaultSystemVolume();
            AudioHelper.SetSystemVolume(curvol);
        }

        /// <summary>
        /// Scales the saved system volume by the "AttractLoop" volume setting.
        /// </summary>
        public static void SetVolumeForAttractLoop()
        {
            AudioHelper.MatchSystemVolumeToVolumeSetting("AttractLoop");
        }

        /// <summary>
        /// Uses the clamped "PictureDVDMovie" setting as the percentage.
        /// </summary>
        public static void SetVolumeForPictureDVD()
        {
            AudioHelper.SetVolumeForPictureDVD(AudioHelper.GetVolume("PictureDVDMovie"));
        }

        public static void SetVolumeForPictureDVD(int percent)
        {
            AudioHelper.SetSystemVolumeBasedOnPercentOfMaster(percent);
        }

        /// <summary>
        /// Scales the saved system volume by percent: a base of 32767 at 50 percent gives
        /// (int)(32767*0.5) = 16383.
        /// </summary>
        public static void SetSystemVolumeBasedOnPercentOfMaster(int percent)
        {
            int defVol = GetDefaultSystemVolume();

            double percentvol = (double)percent / (double)100;
            int vol = (int)((double)defVol * percentvol);
            AudioHelper.SetSystemVolume(vol);
        }

        /// <summary>
        /// Same scaling as SetSystemVolumeBasedOnPercentOfMaster, with the percentage taken from
        /// the clamped volume setting.
        /// </summary>
        public static void MatchSystemVolumeToVolumeSetting(string volSetting)
        {
            int defVol = GetDefaultSystemVolume();
            Int32 appvol = AudioHelper.GetVolume(volSetting);

            double volpct = (double)appvol / (double)100;
            int syndefvol = (int)((double)defVol * volpct);
            AudioHelper.SetSystemVolume(syndefvol);
        }

    }
}
