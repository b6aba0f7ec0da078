/*
 * Scans two configured folders for files ending in metil.json and analysis.json and keeps their
 * FileInfo entries in two lists. GetFilesInfoAsync rebuilds both lists on each call, then pairs
 * each metil file with an analysis file by stripped name. The read methods map a DocPublication
 * back to a path through the same lists, so they only see files found by the latest scan.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Models;
using CruiserToPcDMis.Core;

namespace ConverterToDataTransfertObjectFromFiles.Repositories
{
    public class FilesFromDisk : IFilesRepository
    {
        public DirectoryInfo rootDir;
        public DirectoryInfo rootAnalysisDir;
        const string metilPostFix = "metil.json";
        const string analysisPostFix = "analysis.json";
        /// <summary>
        /// Only InitilizeFromRootDir fills these lists, and it appends, so callers must clear them
        /// first or entries are duplicated.
        /// </summary>
        private List<FileInfo> fileInfoList = new();
        private List<FileInfo> fileAnalysisInfoList = new();

        public FilesFromDisk()
        {
            rootDir = null;
            rootAnalysisDir = null;
            // Fills both lists at construction, so the read methods can resolve names before any
            // GetFilesInfoAsync call.
            InitilizeFromRootDir();
        }
        public static string GetMetlFileName(string fileName)
        {
            // Removes every '.metil', ignoring case, so 'Part.METIL.json' becomes 'Part.json', the
            // key that analysis files are matched on.
            return fileName.Replace(".metil", "", StringComparison.OrdinalIgnoreCase);
        }
        public async Task<IEnumerable<LookUpItem>> GetFilesInfoAsync()
        {
            // Checks the configured folder as it is now, so one created after the last scan is seen.
            if (!Directory.Exists(ApplicationSettings.ActiveMetilPathName))
            {
                return new List<LookUpItem>();
            }
            // The scan appends, so both lists are emptied first; without this each call would add
            // another copy of every entry.
            this.fileInfoList.Clear();
            this.fileAnalysisInfoList.Clear();
            this.InitilizeFromRootDir();
            List<DocPublication> publications = new List<DocPublication>();
            int fileInfoCount = fileInfoList.Count;
            if (fileInfoCount == 0)
            {
                return new List<LookUpItem>();
            }
            for (int i = 0; i < fileInfoCount; i++)
            {
                // Each metil file yields one publication stamped with the current time, not the
                // file's own timestamp.
                DocPublication docPublication = new DocPublication(GetMetlFileName(this.fileInfoList[i].Name),
                                                                   this.fileInfoList[i].Name, DateTime.Now);
                publications.Add(docPublication);
            }
            int fileAnalysisInfoCount = fileAnalysisInfoList.Count;
            for (int i = 0; i < fileAnalysisInfoCount; i++)
            {
                // 'Part.analysis.json' becomes 'Part.json', which matches the publication built
                // from 'Part.metil.json'; case is ignored and only the first match is updated.
                string docName =
                    fileAnalysisInfoList[i].Name.Replace(".analysis", "", StringComparison.OrdinalIgnoreCase);
                foreach (var item in publications)
                {
                    // this test should select the DocPublication and update
                    // AnalysisName accordingly
                    if (item.Name.Equals(docName, StringComparison.OrdinalIgnoreCase))
                    {
                        item.AnalysisName = fileAnalysisInfoList[i].Name;
                        break;
                    }
                }
            }
            // The projection is deferred and runs when the caller enumerates the result.
            return (from p in publications
                    select new LookUpItem
                    {
                        Id = p.Id,
                        DisplayName = p.Name,
                        MetilName = p.MetilName,
                        AnalysisName = p.AnalysisName
                    });
        }
        public string ReadMetilContentAsync(DocPublication doc)
        {
            if (doc == null)
            {
                return "";
            }
            // MetilName must match a scanned file name exactly, with case; First throws
            // InvalidOperationException when none does.
            string fullFilePath = (from p in fileInfoList
                                   where p.Name == doc.MetilName
                                   select p).First().FullName;
            string fileContent;
            try
            {
                fileContent = File.ReadAllText(fullFilePath);
            }
            catch (FileNotFoundException)
            {
                return "";
            }
            return fileContent;
        }
        public string ReadAnalysisContent(DocPublication doc)
        {
            if (doc == null)
            {
                return "";
            }
            // A publication with no paired analysis file reads as empty text.
            if (doc.AnalysisName == null)
            {
                return "";
            }
            string fullFilePath = (from p in this.fileAnalysisInfoList
                                   where p.Name == doc.AnalysisName
                                   select p).First().FullName;
            string fileContent;
            try
            {
                fileContent = File.ReadAllText(fullFilePath);
            }
            catch (FileNotFoundException)
            {
                return "";
            }
            return fileContent;
        }
        public void InitilizeFromRootDir()
        {

            // Paths are read from settings on each call, so a changed active folder takes effect
            // at the next scan.
            rootDir = new DirectoryInfo(ApplicationSettings.ActiveMetilPathName);
            rootAnalysisDir = new DirectoryInfo(ApplicationSettings.ActiveAnalysisPathName);
            if (rootDir.Exists)
            {
                // GetFiles lists only the top level, so subfolders are not scanned.
                var files = rootDir.GetFiles();
                foreach (var file in files)
                {
                    // Lower-casing makes the suffix test ignore case; the suffix has no leading
                    // dot, so any name ending in 'metil.json' qualifies.
                    string f = file.FullName.ToLower();
                    if (f.EndsWith(metilPostFix))
                    {
                        fileInfoList.Add(file);
                    }
                }
            }
            if (rootAnalysisDir.Exists)
            {
                var files = rootAnalysisDir.GetFiles();
                foreach (var file in files)
                {
                    string f = file.FullName.ToLower();
                    if (f.EndsWith(analysisPostFix))
                    {
                        fileAnalysisInfoList.Add(file);
                    }
                }
            }
        }
    }
}
