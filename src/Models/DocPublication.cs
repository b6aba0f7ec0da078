using System;

namespace Models
{
    /// <summary>
    /// A metil file under its base name, with the analysis file paired to it, if any.
    /// </summary>
    public class DocPublication
    {
        public DocPublication(string name, string metilName, DateTime date)
        {
            Id = Guid.NewGuid();
            Name = name;
            MetilName = metilName;
            Date = date;
        }
        public Guid Id { get; }
        public string Name { get; }
        public string MetilName { get; }
        public DateTime Date { get; }
        public string AnalysisName { get; set; }
    }
}
