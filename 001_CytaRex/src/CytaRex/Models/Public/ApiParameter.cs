/*
 * Immutable name and value pair used to build query strings.
 */
using System;

namespace CytaRex.Models.Public
{
    public class ApiParameter
    {
        public string Name { get; }
        public string Value { get; }

        public ApiParameter(string name, string value)
        {
            Name = name;
            Value = value;
        }

        /// <summary>
        /// Percent-encodes both parts and writes a null Value as empty, so q and a b give q=a%20b.
        /// </summary>
        public override string ToString()
        {
            return Uri.EscapeDataString(Name) + "=" + Uri.EscapeDataString(Value ?? "");
        }
    }
}
