/*
 * Exception carrying a PPExceptionType and its own ErrorMessage, both set only by the constructor;
 * callers should read ErrorMessage, since the text is not passed to the base Exception and Message
 * keeps its framework default.
 */
using System;
using PELDADOR.Enums;

namespace PELDADOR.Exceptions
{
    public class PPException : Exception
    {
        public PPExceptionType ExceptionType
        {
            get;
            private set;
        }

        public string ErrorMessage
        {
            get;
            private set;
        }

        public PPException(PPExceptionType exceptionType, string errorMessage)
        {
            ExceptionType = exceptionType;
            ErrorMessage = errorMessage;
        }
    }
}
