/*
 * Holds one news item's title, description, image and link as public strings.
 */
using System;
using PELDADOR.Models;

namespace CytaRex
{
    public class News
    {
        public String title;
        public String description;
        public String image;
        public String link;
    }
}
