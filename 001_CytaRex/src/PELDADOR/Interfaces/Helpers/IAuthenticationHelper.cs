/*
 * Asynchronous account contract: login yields a User, registration a string, and password change,
 * password reset and profile update an ApiObjectWrapper. Logout and profile lookup take the user's
 * token string.
 */
using System.Threading.Tasks;
using PELDADOR.Models;

namespace PELDADOR.Interfaces.Helpers
{
    public interface IAuthenticationHelper
    {
        Task<User> Login(string email, string password);

        Task<string> Register(User user, string password);

        Task<ApiObjectWrapper> ChangePassword(string userToken, string oldPassword, string newPassword);

        Task<ApiObjectWrapper> ForgotPassword(string email);

        Task<ApiObjectWrapper> UpdateProfile(User user, string token);

        Task<bool> Logout(string userToken);

        Task<User> GetUserProfileInfo(string userToken);
    }
}
