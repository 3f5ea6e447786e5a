/*
 * Declares one awaitable operation for viewing a PDF given its path.
 */
using System.Threading.Tasks;

namespace CytaRex.Interfaces
{
    public interface IViewPDF
    {
        Task ViewPDF(string filePath);
    }
}
