using System;

namespace PackageGenerator
{
    /// <summary>
    /// A phase's share of the progress bar and its time budget, for the progress estimate.
    /// </summary>
    public class PackingStageInfo
    {
        public PackingStageInfo(PackingPhase packingStage, int startProgress, int endProgress, int excuteMaxSecond, DateTime startDateTime)
        {
            PackingStage = packingStage;
            StartProgress = startProgress;
            EndProgress = endProgress;
            ExcuteMaxSecond = excuteMaxSecond;
            StartDateTime = startDateTime;
        }

        /// <summary>The phase.</summary>
        public PackingPhase PackingStage { get; }
        /// <summary>Progress when the phase begins.</summary>
        public int StartProgress { get; }
        /// <summary>Progress when the phase ends.</summary>
        public int EndProgress { get; }
        /// <summary>Seconds the phase is expected to take.</summary>
        public int ExcuteMaxSecond { get; }
        /// <summary>When the phase was first seen; DateTime.MinValue before.</summary>
        public DateTime StartDateTime { get; set; }
    }
}
