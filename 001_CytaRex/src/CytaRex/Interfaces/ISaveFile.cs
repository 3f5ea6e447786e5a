/*
 * Asynchronous contract for writing a byte array to a file under a given name.
 */
using System.Threading.Tasks;

namespace CytaRex.Interfaces
{
    public interface ISaveFile
    {
        Task SaveFiles(string filename, byte[] bytes);
    }
}
