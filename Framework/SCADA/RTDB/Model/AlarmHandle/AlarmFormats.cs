using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Media;
using System.Threading.Tasks;
using Newtonsoft.Json;
using SCADA.RTDB.Model.Alarm;

namespace SCADA.RTDB.Model.AlarmHandle
{
    /// <summary>
    /// One property of an alarm shown or spoken in an alarm message.
    /// </summary>
    public class AlarmPropertyFormat
    {
        public string Name { get; set; }

        /// <summary>
        /// The property of the alarm record.
        /// </summary>
        public string PropertyName { get; set; }

        /// <summary>
        /// The name shown for it.
        /// </summary>
        public string NickName { get; set; }

        public string Content { get; set; } = string.Empty;

        public bool IsVisiable { get; set; } = true;

        public bool IsSpeech { get; set; }

        public AlarmPropertyFormat Clone()
        {
            return (AlarmPropertyFormat)MemberwiseClone();
        }
    }

    /// <summary>
    /// A text of the user's own in an alarm message (its Content is written as it is).
    /// </summary>
    public class UserCustomAlarmFormat : AlarmPropertyFormat
    {
    }

    /// <summary>
    /// What an alarm message holds and how its time is written.
    /// </summary>
    public class AlarmContentFormat
    {
        private static readonly string[] DefaultProperties =
        {
            "AlarmTime", "AlarmName", "VariablePath", "AlarmValue", "AlarmType", "AlarmLevel", "AlarmContent", "AlarmStatus"
        };

        public TimeFormatType TimeFormat { get; set; }

        public DateFormatType DataFormat { get; set; }

        public List<AlarmPropertyFormat> AlarmPropertyFormats { get; set; } = GetDefaultAlarmPropertyFormats();

        /// <summary>
        /// The properties of an alarm message as first set: every property shown, none spoken but the content.
        /// </summary>
        public static List<AlarmPropertyFormat> GetDefaultAlarmPropertyFormats()
        {
            return DefaultProperties.Select(p => new AlarmPropertyFormat
            {
                Name = p,
                PropertyName = p,
                NickName = p,
                IsVisiable = true,
                IsSpeech = p == "AlarmContent"
            }).ToList();
        }

        public AlarmContentFormat Clone()
        {
            var copy = (AlarmContentFormat)MemberwiseClone();
            copy.AlarmPropertyFormats = AlarmPropertyFormats.Select(p => p.Clone()).ToList();
            return copy;
        }
    }

    /// <summary>
    /// A sound file kept in the project's Sound folder.
    /// </summary>
    public class AudioFile
    {
        /// <summary>
        /// The name the file is chosen by.
        /// </summary>
        public string ResourceName { get; set; }

        public string FileName { get; set; }

        public string FilePath { get; set; }

        public long Size { get; set; }

        public DateTime ModifyTime { get; set; }
    }

    /// <summary>
    /// The sound files of the project.
    /// </summary>
    public class AudioFileCollection : List<AudioFile>
    {
        /// <summary>
        /// The file of that name; null when there is none.
        /// </summary>
        public AudioFile this[string fileName]
        {
            get { return Find(f => string.Equals(f.FileName, fileName, System.StringComparison.OrdinalIgnoreCase)); }
        }
    }

    /// <summary>
    /// How an alarm sounds, and the player that sounds it (the designer plays it to test it).
    /// </summary>
    public class AlarmAudioFormat
    {
        [JsonIgnore]
        private SoundPlayer _player;

        [JsonIgnore]
        private volatile bool _stopSystemSound;

        [JsonIgnore]
        private volatile bool _stopBeep;

        /// <summary>
        /// Stops the speech under way (a delegate, so that the class's fields name no System.Speech type).
        /// </summary>
        [JsonIgnore]
        private Action _stopSpeech;

        public SoundAlarmType SoundAlarmType { get; set; } = SoundAlarmType.Silent;

        public SystemSoundType SystemSound { get; set; }

        public AudioFile AudioFile { get; set; }

        public AlarmContentFormat AlarmContentFormat { get; set; } = new AlarmContentFormat();

        public bool IsLoopSystemSound { get; set; }

        public bool IsLoopSpeech { get; set; }

        public bool IsLoopBeep { get; set; }

        public bool IsLoopAudioFile { get; set; }

        public event EventHandler PlayFileStart;
        public event EventHandler PlayFileComplete;
        public event EventHandler PlayAudioStart;
        public event EventHandler PlayAudioComplete;
        public event EventHandler PlaySystemSoundStart;
        public event EventHandler PlaySystemSoundComplete;
        public event EventHandler PlayBeepStart;
        public event EventHandler PlayBeepComplete;

        /// <summary>
        /// Plays the chosen sound file (once, or looping while IsLoopAudioFile).
        /// </summary>
        public void PlayAudioFile()
        {
            StopPlayer();
            if (AudioFile == null || string.IsNullOrEmpty(AudioFile.FilePath) || !File.Exists(AudioFile.FilePath))
            {
                return;
            }
            PlayFileStart?.Invoke(this, EventArgs.Empty);
            PlayAudioStart?.Invoke(this, EventArgs.Empty);
            _player = new SoundPlayer(AudioFile.FilePath);
            if (IsLoopAudioFile)
            {
                _player.PlayLooping();
                return;
            }
            var player = _player;
            Task.Run(() =>
            {
                try
                {
                    player.PlaySync();
                }
                catch (Exception)
                {
                    // A file the player can't read plays nothing.
                }
                PlayFileComplete?.Invoke(this, EventArgs.Empty);
                PlayAudioComplete?.Invoke(this, EventArgs.Empty);
            });
        }

        public void StopPlayer()
        {
            if (_player != null)
            {
                _player.Stop();
                _player.Dispose();
                _player = null;
                PlayAudioComplete?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Plays the chosen system sound (repeating while IsLoopSystemSound, until stopped).
        /// </summary>
        public void PlaySystemSound()
        {
            _stopSystemSound = false;
            PlaySystemSoundStart?.Invoke(this, EventArgs.Empty);
            var sound = GetSystemSound(SystemSound);
            Task.Run(() =>
            {
                do
                {
                    sound.Play();
                    System.Threading.Thread.Sleep(1000);
                }
                while (IsLoopSystemSound && !_stopSystemSound);
                PlaySystemSoundComplete?.Invoke(this, EventArgs.Empty);
            });
        }

        public void StopSystemSound()
        {
            _stopSystemSound = true;
        }

        /// <summary>
        /// Sounds the beep (repeating while IsLoopBeep, until stopped).
        /// </summary>
        public void Beep()
        {
            _stopBeep = false;
            PlayBeepStart?.Invoke(this, EventArgs.Empty);
            Task.Run(() =>
            {
                do
                {
                    SystemSounds.Beep.Play();
                    System.Threading.Thread.Sleep(500);
                }
                while (IsLoopBeep && !_stopBeep);
                PlayBeepComplete?.Invoke(this, EventArgs.Empty);
            });
        }

        public void StopBeep()
        {
            _stopBeep = true;
        }

        /// <summary>
        /// Speaks the text with the system's voice (again and again while IsLoopSpeech, until stopped).
        /// </summary>
        public void SpeechVoice(string text)
        {
            StopSpeechVoice();
            var synthesizer = new System.Speech.Synthesis.SpeechSynthesizer();
            Action stop = synthesizer.SpeakAsyncCancelAll;
            synthesizer.SpeakCompleted += (sender, e) =>
            {
                if (IsLoopSpeech && !e.Cancelled)
                {
                    synthesizer.SpeakAsync(text);
                    return;
                }
                if (_stopSpeech == stop)
                {
                    _stopSpeech = null;
                }
                synthesizer.Dispose();
                PlayAudioComplete?.Invoke(this, EventArgs.Empty);
            };
            _stopSpeech = stop;
            PlayAudioStart?.Invoke(this, EventArgs.Empty);
            synthesizer.SpeakAsync(text);
        }

        /// <summary>
        /// Stops the speech; its end is told when the voice has stopped.
        /// </summary>
        public void StopSpeechVoice()
        {
            var stop = _stopSpeech;
            _stopSpeech = null;
            stop?.Invoke();
        }

        public AlarmAudioFormat Clone()
        {
            var copy = (AlarmAudioFormat)MemberwiseClone();
            copy._player = null;
            copy._stopSpeech = null;
            copy.PlayFileStart = null;
            copy.PlayFileComplete = null;
            copy.PlayAudioStart = null;
            copy.PlayAudioComplete = null;
            copy.PlaySystemSoundStart = null;
            copy.PlaySystemSoundComplete = null;
            copy.PlayBeepStart = null;
            copy.PlayBeepComplete = null;
            copy.AlarmContentFormat = AlarmContentFormat?.Clone();
            return copy;
        }

        private static SystemSound GetSystemSound(SystemSoundType type)
        {
            switch (type)
            {
                case SystemSoundType.Asterisk: return SystemSounds.Asterisk;
                case SystemSoundType.Exclamation: return SystemSounds.Exclamation;
                case SystemSoundType.Hand: return SystemSounds.Hand;
                case SystemSoundType.Question: return SystemSounds.Question;
                default: return SystemSounds.Beep;
            }
        }
    }
}
