/*
 * Plain data holder for one offer: company, product, category and status names, the product image
 * as a string and as a Xamarin.Forms ImageSource, start and end dates plus a text range, and
 * discount and price values.
 */
using System;
using Xamarin.Forms;

namespace CytaRex.Models.Academic.Student
{
    public class AluminOffers
    {
        public int TargetCustomersID { get; set; }
        public string CompanyName { get; set; }
        public string ProductName { get; set; }
        public string CategoryName { get; set; }
        public string StatusName { get; set; }
        public string ProductImg { get; set; }
        public ImageSource ProductImgfile { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public string DateRange { get; set; }
        public int DiscountType { get; set; }
        public string Discount { get; set; }
        public double OrigenalPrice { get; set; }
        public int PriceAfterDiscount { get; set; }
    }
}
