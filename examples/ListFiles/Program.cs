/*
 * Points the shared folder settings at the two folders given on the command line, lists each metil
 * file with its paired analysis file through the disk repository, and prints both texts. The
 * settings are set first because the repository works from these static folders.
 */
using System;
using System.Threading.Tasks;
using ConverterToDataTransfertObjectFromFiles.Repositories;
using CruiserToPcDMis.Core;
using Models;

namespace ListFiles
{
    /// <summary>
    /// Lists the metil files of a folder with their analysis pairs and prints both texts.
    /// Usage: ListFiles METIL_FOLDER ANALYSIS_FOLDER
    /// </summary>
    public static class Program
    {
        public static async Task Main(string[] args)
        {
            ApplicationSettings.ActiveMetilPathName = args[0];
            ApplicationSettings.ActiveAnalysisPathName = args[1];
            IFilesRepository files = new FilesFromDisk();
            foreach (var item in await files.GetFilesInfoAsync())
            {
                Console.WriteLine($"{item.DisplayName}: metil {item.MetilName}, analysis {item.AnalysisName ?? "(none)"}");
                // The read methods take a DocPublication, not a listing item, so AnalysisName is
                // copied over to keep the pairing.
                var doc = new DocPublication(item.DisplayName, item.MetilName, DateTime.Now)
                {
                    AnalysisName = item.AnalysisName
                };
                Console.WriteLine("  metil text: " + files.ReadMetilContentAsync(doc));
                Console.WriteLine("  analysis text: " + files.ReadAnalysisContent(doc));
            }
        }
    }
}
