/*
 * Declares one async call that returns all documents as StaticContentItem entries.
 */
using System.Collections.Generic;
using Talteto.Models.Shared.StaticContent;
using System.Threading.Tasks;

namespace Talteto.Shared.Services.Restaurant.Interfaces
{
    public interface IDocumentService
    {
        Task<List<StaticContentItem>> GetAllDocuments();
    }
}
