/*
 * Fetches alumni offers and prepares each one for display with a decoded image, a formatted date
 * range and a price after discount. fillDateAsync runs from the constructor and sets
 * noResultVisibilty when the list is null or empty. Otherwise it rewrites every offer in place
 * before clearing IsLoading. Any exception is passed to the shared exception handler after
 * IsLoading is cleared.
 */
using CytaRex.ViewModels;
using PELDADOR.Helpers;
using CytaRex.Models;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace CytaRex.ViewModels
{
    class AluminOffersViewModel : BaseViewModel
    {
        public List<AluminOffer> graduateOffersList
        {
            get { return _graduateOffersList; }
            set => SetProperty(ref _graduateOffersList, value);
        }
        private List<AluminOffer> _graduateOffersList;
        private bool _noResultVisibilty;
        public bool noResultVisibilty
        {
            get { return _noResultVisibilty; }
            set => SetProperty(ref _noResultVisibilty, value);
        }
        public AluminOffersViewModel()
        {
            fillDateAsync();
        }
        /// <summary>
        /// async void started from the constructor; exceptions here are caught and clear the
        /// busy state, and with no offers only the empty-result flag is set.
        /// </summary>
        public async void fillDateAsync()
        {
            
            try
            {
            IsLoading = true;
            graduateOffersList = await StudentServicesHelper.sharedHelper().ViewAllOffers();
            // noResultVisibilty is only ever set to true here, never back to false.
            if (graduateOffersList == null || graduateOffersList.Count <= 0)
            {
                noResultVisibilty = true;
                IsLoading = false;
            }
            else
            {
                foreach(AluminOffer graduateOffer in graduateOffersList)
                {
                    graduateOffer.ProductImgfile = await convertBytesToImage(graduateOffer.ProductImg);
                    // Both dates use the invariant dd.MM.yyyy pattern, with the day and month
                    // padded to two digits and dot-separated regardless of device culture, joined
                    // by " - ".
                    graduateOffer.DateRange = graduateOffer.StartDate.ToString("dd.MM.yyyy",CultureInfo.InvariantCulture) + " - " + graduateOffer.EndDate.ToString("dd.MM.yyyy", CultureInfo.InvariantCulture);
                    // DiscountType 1 treats Discount as a percentage. With OrigenalPrice 200 and
                    // Discount "15", the reduction is 200*15/100 = 30 and priceAfterDiscount is
                    // 170. The int cast truncates, so 199.5 becomes 199. Parsing uses the current
                    // culture.
                    if (graduateOffer.DiscountType == 1)
                    {
                        if (Double.TryParse(graduateOffer.Discount, out var number))
                        {
                            number = (graduateOffer.OrigenalPrice * number) / 100;
                            graduateOffer.priceAfterDiscount = (int)(graduateOffer.OrigenalPrice- number);
                        }
                        // The percent sign is added after the price is computed, so parsing sees
                        // the raw text. It is added even when parsing failed.
                        graduateOffer.Discount = "%"+graduateOffer.Discount;
                    }
                    else
                    {
                        // Any other DiscountType treats Discount as a fixed amount: OrigenalPrice
                        // 200 with Discount "30" gives 170. An unparseable Discount leaves
                        // priceAfterDiscount unchanged.
                        if (Double.TryParse(graduateOffer.Discount, out var number))
                        {
                            graduateOffer.priceAfterDiscount = (int)(graduateOffer.OrigenalPrice - number);
                        }
                    }
                }
                IsLoading = false;
            }         
            }
            catch (Exception ex)
            {
                IsLoading = false;
                CytaRex.Services.Common.ExceptionHandler.ExcCatch(ex);
            }
            
        }
        /// <summary>
        /// Null input or invalid base64 gives a null image. The bytes are
        /// decoded once, and each stream request wraps them in a new MemoryStream.
        /// </summary>
        public async Task<ImageSource> convertBytesToImage(string value)
        {
            // The body has no await, so the method completes synchronously and the Task only lets
            // fillDateAsync await it.
            try
            {
            ImageSource imageSource = null;
            if (value != null)
            {
                var imageBytes = Convert.FromBase64String(value);
                imageSource = ImageSource.FromStream(() => new MemoryStream(imageBytes));
            }
            return imageSource;
            }
            catch (Exception ex)
            {
                CytaRex.Services.Common.ExceptionHandler.ExcCatch(ex);
                return null;
            }
        }
    }
}
