namespace CruiserToPcDMis.Core
{
    /// <summary>
    /// The metil and analysis folders, set by the caller before it creates FilesFromDisk.
    /// </summary>
    public static class ApplicationSettings
    {
        public static string ActiveMetilPathName { get; set; }
        public static string ActiveAnalysisPathName { get; set; }
    }
}
