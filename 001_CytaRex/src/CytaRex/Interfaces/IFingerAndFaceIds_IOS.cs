/*
 * Declares a synchronous string-returning method and an awaitable boolean authentication call.
 */
using System.Threading.Tasks;

namespace CytaRex.Interfaces
{
    public interface IFingerAndFaceIds_IOS
    {
        string ViewWillAppear();

        Task<bool> AuthenticateMe();
    }
}
