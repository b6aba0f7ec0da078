using System;

namespace Models
{
    /// <summary>
    /// One listed metil file with the name of its paired analysis file, if any.
    /// </summary>
    public class LookUpItem
    {
        public Guid Id { get; set; }
        public string DisplayName { get; set; }
        public string MetilName { get; set; }
        public string AnalysisName { get; set; }
    }
}
