/*
 * Pairs a title with a list of Service items.
 */
using System.Collections.Generic;

namespace CytaRex.ViewModels
{
    public struct Section
    {
        public string title { get; set; }
        public List<Models.Common.Service> items { get; set; }
    }

    
}
