// Stand-in for Plugin.Fingerprint (not served): the phone has no fingerprint sensor, so nothing is available and no one is authenticated.
using System.Threading.Tasks;
using Plugin.Fingerprint.Abstractions;

namespace Plugin.Fingerprint
{
    public sealed class CrossFingerprint
    {
        public static CrossFingerprint Current { get; } = new CrossFingerprint();

        /// <summary>
        /// Always false here; the real plugin reports whether the device can authenticate.
        /// </summary>
        public Task<bool> IsAvailableAsync(bool allowAlternativeAuthentication) => Task.FromResult(false);

        public Task<AuthenticationType> GetAuthenticationTypeAsync() => Task.FromResult(AuthenticationType.None);

        public Task<FingerprintAuthenticationResult> AuthenticateAsync(AuthenticationRequestConfiguration request) =>
            Task.FromResult(new FingerprintAuthenticationResult());
    }
}

namespace Plugin.Fingerprint.Abstractions
{
    public enum AuthenticationType { None }

    public class AuthenticationHelpTexts
    {
        public string MovedTooFast { get; set; }
    }

    public class AuthenticationRequestConfiguration
    {
        /// <summary>
        /// Title and reason are ignored here; the real class stores them.
        /// </summary>
        public AuthenticationRequestConfiguration(string title, string reason)
        {
        }

        public string CancelTitle { get; set; }

        public string FallbackTitle { get; set; }

        public bool AllowAlternativeAuthentication { get; set; }

        public bool ConfirmationRequired { get; set; }

        public AuthenticationHelpTexts HelpTexts { get; } = new AuthenticationHelpTexts();
    }

    public class FingerprintAuthenticationResult
    {
        public bool Authenticated => false;
    }
}
