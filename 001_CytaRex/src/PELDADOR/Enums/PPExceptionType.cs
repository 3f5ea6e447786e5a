/*
 * Enumerates error categories, each pinned to an explicit integer from 0 to 26 with no gaps.
 */
namespace PELDADOR.Enums
{
    /// <summary>
    /// The types of ppexceptions.
    /// </summary>
    public enum PPExceptionType
    {
        /// <summary>
        /// Zero is NetworkException, so an unassigned PPExceptionType field or
        /// default(PPExceptionType) reads as a network exception.
        /// </summary>
        NetworkException = 0,
        InvalidCredentialsException = 1,
        SytemError = 2,
        NetworkNotAvailableException = 3,
        ForgotPasswordError = 4,
        ChangePasswordError = 5,
        RegistrationError = 6,
        UserProfileInfoError = 7,
        ServicesGroupsError = 8,
        RequestStatusError = 9,
        RelationsWithCaseError = 10,
        ContactUsError = 11,
        SocialMediaLinksError = 12,
        GetRequestDetailsError = 13,
        GetAboutPPError = 14,
        AttachFileException = 15,
        ImageSizeTooLargeException = 16,
        UnAutherizedUSerException = 17,
        SearchCaseError = 18,
        SearchSessionScheduleError = 19,
        SearchTranslatorError = 20,
        SearchExpertError = 21,
        SearchLawyerError = 22,
        SearchProcurationError = 23,
        SearchProsecutionDetailsError = 24,
        SearchProsecutionsByCityError = 25,
        /// <summary>
        /// Explicit values keep each member's integer fixed if members are reordered; a new member
        /// needs 27 onward, since a duplicate value would make two names share one integer.
        /// </summary>
        SearchDirectoryError = 26
    }
}
