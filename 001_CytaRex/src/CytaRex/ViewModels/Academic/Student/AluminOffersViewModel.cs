/*
 * Fetches the student's graduate offers and prepares each one for display: it decodes the base64
 * product image, builds a date range text, and works out the price after discount. The constructor
 * starts the load without awaiting it. ShowList and IsLoading bracket the load so the list appears
 * only after every offer has been prepared. A tapped image opens in a modal popup.
 */
using CytaRex.Models.Academic.Student;
using CytaRex.Services.Academic.Student;
using CytaRex.Services.Common;
using CytaRex.Views.Academic.Student;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace CytaRex.ViewModels.Academic.Student
{
    internal class AluminOffersViewModel : BaseViewModel
    {
        List<AluminOffers> _GraduateOffers;
        /// <summary>
        /// SetProperty stores the value and raises the change notification through BaseViewModel.
        /// </summary>
        public List<AluminOffers> GraduateOffers
        {
            get => _GraduateOffers;
            set => SetProperty(ref _GraduateOffers, value);
        }

        bool _ShowList;
        /// <summary>
        /// Returns early when the value is unchanged, so no redundant notification fires.
        /// </summary>
        public bool ShowList
        {
            get => _ShowList;
            set
            {
                if (_ShowList == value)
                    return;

                _ShowList = value;
                OnPropertyChanged(nameof(ShowList));
            }
        }

        /// <summary>
        /// Every read builds a new Command. The bound parameter is cast to ImageSource and passed
        /// to the popup.
        /// </summary>
        public ICommand OfferImageCommand
        {
            get
            {
                //To commands are support for passing in parameters
                return new Command(async sender =>
                {
                    ImageSource x = sender as ImageSource;
                    await Shell.Current.Navigation.PushModalAsync(new AluminOfferImagePopup(x));
                });
            }
        }

        /// <summary>
        /// GetData is async void, so the constructor returns before the offers arrive; its errors
        /// are caught inside GetData.
        /// </summary>
        public AluminOffersViewModel()
        {
            try
            {
                GetData();
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }

        }

        public async void GetData()
        {
            try
            {
                ShowList = false;
                IsLoading = true;
                GraduateOffers = await StudentServ.sharedHelper().GetAllOffers();
                // ConvertByteToString returns an already completed Task, so each await continues
                // at once. Every offer is therefore fully prepared before ForEach moves to the
                // next one.
                GraduateOffers?.ForEach(async graduateOffer =>
                {
                    graduateOffer.ProductImgfile = await ConvertByteToString(graduateOffer.ProductImg);
                    graduateOffer.DateRange = graduateOffer.EndDate.ToString("dd/MM/yyy", CultureInfo.InvariantCulture) + " - " + graduateOffer.StartDate.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
                    // DiscountType 1 treats Discount as a percentage. For example, an
                    // OrigenalPrice of 200 with Discount "15" gives 200 * 15 / 100 = 30 off, a
                    // PriceAfterDiscount of 170, and a Discount of "%15". The cast to int drops
                    // any fraction.
                    if (graduateOffer.DiscountType == 1)
                    {
                        double discountPrice;
                        if (double.TryParse(graduateOffer.Discount, out discountPrice))
                        {
                            discountPrice = graduateOffer.OrigenalPrice * discountPrice / 100;
                            graduateOffer.PriceAfterDiscount = (int)(graduateOffer.OrigenalPrice - discountPrice);
                        }
                        graduateOffer.Discount = "%" + graduateOffer.Discount;
                    }
                    else
                    {
                        // Any other DiscountType treats Discount as a fixed amount, so 200 with
                        // "15" gives 185. If Discount does not parse as a number,
                        // PriceAfterDiscount is left untouched.
                        double discountPrice;
                        if (double.TryParse(graduateOffer.Discount, out discountPrice))
                        {
                            graduateOffer.PriceAfterDiscount = (int)(graduateOffer.OrigenalPrice - discountPrice);
                        }
                    }
                });
                ShowList = true;
                IsLoading = false;
            }
            catch (Exception ex)
            {
                IsLoading = false;
                ExceptionHandler.ExcCatch(ex);
            }
        }

        /// <summary>
        /// The work is synchronous; the result is only wrapped in a Task. A null string gives a
        /// null image, and invalid base64 also gives a null image.
        /// </summary>
        public Task<ImageSource> ConvertByteToString(string productImg)
        {
            try
            {
                ImageSource imageSource = null;
                if (productImg != null)
                {
                    byte[] byteArray = System.Convert.FromBase64String(productImg);
                    // The lambda captures the decoded bytes and opens a new MemoryStream on each
                    // call, so the image can be loaded more than once.
                    imageSource = ImageSource.FromStream(() => new MemoryStream(byteArray));

                }
                return Task.FromResult(imageSource);
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
                return Task.FromResult<ImageSource>(null);
            }
        }
    }
}
