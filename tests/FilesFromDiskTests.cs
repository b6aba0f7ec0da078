/*
 * Tests FilesFromDisk against real temporary folders. Each test points the static settings at its
 * own metil and analysis subfolders and writes a few files. It then checks listing, base-name
 * pairing and reading of both texts, reaching the texts through a DocPublication built from a
 * listed item.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ConverterToDataTransfertObjectFromFiles.Repositories;
using CruiserToPcDMis.Core;
using Models;
using Xunit;

namespace ConverterToDataTransfertObjectFromFiles.Tests
{
    // One class: the settings are static, so these tests must not run at once.
    public class FilesFromDiskTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets a new GUID, so every test writes into its own folder, which
        /// Dispose deletes with all its contents.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        private readonly string metilDir;
        private readonly string analysisDir;

        public FilesFromDiskTests()
        {
            // These are only paths, and the folders exist only after WriteFiles runs, so a test
            // can start with no metil folder.
            metilDir = Path.Combine(root, "metil");
            analysisDir = Path.Combine(root, "analysis");
            ApplicationSettings.ActiveMetilPathName = metilDir;
            ApplicationSettings.ActiveAnalysisPathName = analysisDir;
        }

        public void Dispose()
        {
            if (Directory.Exists(root))
            {
                Directory.Delete(root, true);
            }
        }

        private void WriteFiles()
        {
            Directory.CreateDirectory(metilDir);
            Directory.CreateDirectory(analysisDir);
            File.WriteAllText(Path.Combine(metilDir, "part1.metil.json"), "metil 1");
            File.WriteAllText(Path.Combine(metilDir, "part2.metil.json"), "metil 2");
            // notes.txt lacks the metil suffix, so the listing should skip it, and only part1 gets
            // an analysis file.
            File.WriteAllText(Path.Combine(metilDir, "notes.txt"), "other");
            File.WriteAllText(Path.Combine(analysisDir, "part1.analysis.json"), "analysis 1");
        }

        private static async Task<DocPublication> ListedDoc(FilesFromDisk files, string metilName)
        {
            // Single fails the test if the name is listed zero times or more than once.
            var item = (await files.GetFilesInfoAsync()).Single(i => i.MetilName == metilName);
            return new DocPublication(item.DisplayName, item.MetilName, DateTime.Now) { AnalysisName = item.AnalysisName };
        }

        [Fact]
        public async Task ListsMetilFilesPairedByBaseName()
        {
            WriteFiles();
            File.WriteAllText(Path.Combine(metilDir, "Part3.METIL.json"), "metil 3");
            File.WriteAllText(Path.Combine(analysisDir, "Part3.Analysis.json"), "analysis 3");
            // Ordinal order puts 'P' before 'p', so Part3 comes first. Its upper-case suffixes
            // show that matching ignores case, and display names drop the metil part, so
            // part1.metil.json becomes part1.json.
            var items = (await new FilesFromDisk().GetFilesInfoAsync()).OrderBy(i => i.MetilName, StringComparer.Ordinal).ToList();
            Assert.Equal(new[] { "Part3.json", "part1.json", "part2.json" }, items.Select(i => i.DisplayName));
            Assert.Equal("Part3.Analysis.json", items[0].AnalysisName);
            Assert.Equal("part1.analysis.json", items[1].AnalysisName);
            Assert.Null(items[2].AnalysisName);
        }

        [Fact]
        public async Task ListsNoneForMissingMetilFolderThenSeesItOnceCreated()
        {
            var files = new FilesFromDisk();
            // A missing metil folder lists nothing, and the same instance sees files written
            // later.
            Assert.Empty(await files.GetFilesInfoAsync());
            WriteFiles();
            Assert.Equal(2, (await files.GetFilesInfoAsync()).Count());
        }

        [Fact]
        public async Task ReadsMetilText()
        {
            WriteFiles();
            var files = new FilesFromDisk();
            Assert.Equal("metil 2", files.ReadMetilContentAsync(await ListedDoc(files, "part2.metil.json")));
        }

        [Fact]
        public async Task ReadsPairedAnalysisTextAndEmptyWithoutPair()
        {
            WriteFiles();
            var files = new FilesFromDisk();
            Assert.Equal("analysis 1", files.ReadAnalysisContent(await ListedDoc(files, "part1.metil.json")));
            // A document with no pair and a null document both read as empty text.
            Assert.Equal("", files.ReadAnalysisContent(await ListedDoc(files, "part2.metil.json")));
            Assert.Equal("", files.ReadAnalysisContent(null));
        }
    }
}
