/*
 * Lists the stages a package build passes through, numbered in hundreds for each main stage and in
 * tens for sub-steps, ending in Finished, Cancel or Failed.
 */
namespace PackageGenerator
{
    /// <summary>
    /// Package generating phase.
    /// </summary>
    public enum PackingPhase
    {
        None = 0,
        Start = 100,
        ClearCache = 200,
        PrepareCompile = 300,
        PrepareInstallFile = 310,
        StartCompileRuntime = 400,
        GetRuntimeFromCache = 410,
        CompileRuntimeFinished = 420,
        StartCompileUserProject = 500,
        CompileUserProjectFinished = 510,
        CopyFileToOutputDir = 600,
        Finished = 700,
        Cancel = 800,
        Failed = 900,
    }
}
