namespace PackageGenerator
{
    /// <summary>
    /// A packing phase that begins, raised by SetupService.
    /// </summary>
    public class PackingEventArgs
    {
        /// <summary>The phase.</summary>
        public PackingPhase PackingStage { get; set; }
        /// <summary>Text about it, may be null.</summary>
        public string Message { get; set; }
    }
}
