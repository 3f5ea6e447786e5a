/*
 * Exception carrying a PPExceptionType and a message; the message is stored in ErrorMessage only
 * and is not passed to the base Exception.
 */
using System;

namespace CytaRex.Exceptions
{
    class PPException : Exception
    {
        public PELDADOR.Enums.PPExceptionType ExceptionType { get; private set; }
        public string ErrorMessage { get; private set; }
        public PPException(PELDADOR.Enums.PPExceptionType exceptionType, string errorMessage)
        {
            ExceptionType = exceptionType;
            ErrorMessage = errorMessage;
        }

    }
}
