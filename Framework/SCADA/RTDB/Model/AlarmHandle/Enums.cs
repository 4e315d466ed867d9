using System;

namespace SCADA.RTDB.Model.AlarmHandle
{
    /// <summary>
    /// The priorities of alarms, as bits (Priority1, the lowest, to Priority5, the highest).
    /// </summary>
    [Flags]
    public enum AlarmPriority
    {
        None = 0,
        Priority1 = 1, Low = Priority1, Slight = Priority1,
        Priority2 = 2, MediumLower = Priority2, Light = Priority2,
        Priority3 = 4, Normal = Priority3, General = Priority3,
        Priority4 = 8, MediumHigh = Priority4, Heavy = Priority4,
        Priority5 = 16, High = Priority5, Serious = Priority5
    }

    /// <summary>
    /// How an alarm sounds. The names in one line are the same way.
    /// </summary>
    public enum SoundAlarmType
    {
        SystemSound = 0, SystrmSound = SystemSound, 系统声音 = SystemSound,
        SpeechVoice = 1, Speech = SpeechVoice, PlaySound = SpeechVoice, 语音告警 = SpeechVoice,
        SoundFile = 2, 声音文件 = SoundFile,
        BeepSound = 3, Beep = BeepSound, 蜂鸣音 = BeepSound,
        Silent = 4, Silence = Silent, 静音 = Silent
    }

    /// <summary>
    /// The sounds of the operating system.
    /// </summary>
    public enum SystemSoundType
    {
        Asterisk,
        Beep,
        Exclamation,
        Hand,
        Question
    }

    /// <summary>
    /// How a short message is encoded for the modem.
    /// </summary>
    public enum SendMode
    {
        Auto,
        English,
        Chinese,
        BinaryMode
    }

    /// <summary>
    /// How the time of an alarm is written in a message.
    /// </summary>
    public enum TimeFormatType
    {
        /// <summary>Short time (hours and minutes).</summary>
        短时间数据,
        /// <summary>Long time (with seconds).</summary>
        长时间数据
    }

    /// <summary>
    /// How the date of an alarm is written in a message.
    /// </summary>
    public enum DateFormatType
    {
        /// <summary>Short date (digits).</summary>
        短数据,
        /// <summary>Long date.</summary>
        长数据,
        /// <summary>Date with the month written in words.</summary>
        带月汉字数据
    }
}
