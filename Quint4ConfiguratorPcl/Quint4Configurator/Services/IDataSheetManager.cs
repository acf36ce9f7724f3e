/*
 * Asynchronously gets a data-sheet string for a product id and language.
 */
using System.Threading.Tasks;
using Quint4Configurator.Model;

namespace Quint4Configurator.Services
{
    public interface IDataSheetManager
    {
        string LastDataSheetUrl { get; }
        Task<string> GetDataSheet(string productId, string language);
    }
}
