/*
 * Defines the file access contract: list lookup items, and read metil or analysis text for a
 * publication.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Models;


namespace ConverterToDataTransfertObjectFromFiles.Repositories
{
    public interface IFilesRepository
    {
        Task<IEnumerable<LookUpItem>> GetFilesInfoAsync();
        string ReadMetilContentAsync(DocPublication doc);
        string ReadAnalysisContent(DocPublication doc);        
    }
}
