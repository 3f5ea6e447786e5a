/*
 * Contract for placing a phone call to a given number string.
 */
using System;
namespace CytaRex
{
    public interface ICallInterface
    {
        void callNumber(String phoneNumber);
    }
}
