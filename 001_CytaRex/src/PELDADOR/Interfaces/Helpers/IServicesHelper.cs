/*
 * Asynchronous contract with one method, GetAboutPP, that yields a string.
 */
using System.Threading.Tasks;

namespace PELDADOR.Interfaces.Helpers
{
    public interface IServicesHelper
    {
        Task<string> GetAboutPP();
    }
}
