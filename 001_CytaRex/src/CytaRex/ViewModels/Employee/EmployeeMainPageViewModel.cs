/*
 * Feeds the employee home screen: the first three electronic transactions, circulars, decisions,
 * up to three news items from an RSS feed, and an unread-message count. GetData, GetNews and
 * getUnReadCount are public and are not called within this class. GetData and getUnReadCount
 * report back through the reload, fireAlert and showNotificationIndicator events, while GetNews
 * returns its list. Selecting a transaction runs Navigation, which pushes a details page and then
 * clears the selection.
 */
using CytaRex.Models.Employee;
using CytaRex.Services.Common;
using CytaRex.Services.Employee;
using CytaRex.Localization;
using CytaRex.Views.Employee;
using PELDADOR.Helpers;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace CytaRex.ViewModels.Employee
{
    class EmployeeMainPageViewModel : BaseViewModel
    {
        private List<ElectronicTransactionsModel> _ETransInbox;
        public List<ElectronicTransactionsModel> ETransInbox
        {
            get { return _ETransInbox; }
            set { _ETransInbox = value; OnPropertyChanged("ETransInbox"); }
        }

        private ElectronicTransactionsModel _SelectedTransaction;
        public ElectronicTransactionsModel SelectedTransaction
        {
            get { return _SelectedTransaction; }
            set { _SelectedTransaction = value; OnPropertyChanged("SelectedTransaction"); }
        }
        
        public ICommand SelectedTransactionCommand { get; set; }

        /// <summary>
        /// Each of these events is raised with ?., so raising one that has no subscribers does
        /// nothing.
        /// </summary>
        public delegate void ShowNotificationIndicator(int unReadMsgs);
        public event ShowNotificationIndicator showNotificationIndicator;
        public delegate void FireAlert(string title, string alert);
        public event FireAlert fireAlert;
        public event Action reload;

        private List<CircularsModel> _circulars;
        public List<CircularsModel> circulars
        {
            get { return _circulars; }
            set { _circulars = value; OnPropertyChanged("circulars"); }
        }

        private List<DecisionsModel> _decisions;
        public List<DecisionsModel> decisions
        {
            get { return _decisions; }
            set { _decisions = value; OnPropertyChanged("decisions"); }
        }

        private string _userName;
        public string userName
        {
            get
            {
                // Reads the name from the EmployeeServ shared instance on every get. The backing
                // field only holds the last value read, and there is no setter or change
                // notification.
                _userName = EmployeeServ.sharedHelper().employeeName;
                return _userName;
            }
        }

        /// <summary>
        /// The image is held in the application-wide Resources under the UserImage key, so it is
        /// shared with anything else that reads that key.
        /// </summary>
        public ImageSource userImage
        {
            get
            {
                try
                {
                    // The indexer on Resources throws when the key is absent, so the key is
                    // checked first. The default image is stored when the key is absent or
                    // holds a null value.
                    if (Application.Current.Resources.ContainsKey("UserImage") && Application.Current.Resources["UserImage"] != null)
                        return (ImageSource)Application.Current.Resources["UserImage"];
                    else
                    {
                        Application.Current.Resources["UserImage"] = ImageSource.FromFile("defualt_img.png");
                        return (ImageSource)Application.Current.Resources["UserImage"];
                    }
                }
                catch (Exception ex)
                {
                    ExceptionHandler.ExcCatch(ex);
                    return null;
                }
            }
            set
            {
                // The setter ignores its value and only raises a change, which makes bindings read
                // the getter again.
                OnPropertyChanged("userImage");
            }
        }

        public EmployeeMainPageViewModel()
        {
            try
            {
                SelectedTransactionCommand = new Command(Navigation);
            }catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }

        public async void Navigation()
        {
           
            try
            {
                // Clearing the selection after the push lets the same transaction be chosen again.
                // The null check skips any run with nothing selected, including one triggered by
                // that clearing.
                if (SelectedTransaction != null)
                {
                    await Shell.Current.Navigation.PushAsync(new ETransactionDetailsView(SelectedTransaction));
                    SelectedTransaction = null;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
            
        }

        /// <summary>
        /// Loads transactions, then circulars, then decisions, one after another, and then raises
        /// reload. A failure at any step skips the remaining loads and reload, and raises fireAlert
        /// with the network error text instead.
        /// </summary>
        public async void GetData()
        {

            try
            {
                IsLoading = true;
                List<ElectronicTransactionsModel> ETransactions = new List<ElectronicTransactionsModel>();
                List<ElectronicTransactionsModel> Etransaction = new List<ElectronicTransactionsModel>();
                ETransactions = await EmployeeServ.sharedHelper().GetUserETrans();
                if (ETransactions != null)
                {
                    foreach (var t in ETransactions)
                    {
                        // Collapses each run of whitespace to one space, so "A  \n B" becomes "A
                        // B". A null SENDERNAME throws into the catch.
                        t.SENDERNAME = Regex.Replace(t.SENDERNAME, @"\s+", " ");
                    }

                    // Keeps at most the first three entries. With three or fewer, the service list
                    // itself is stored.
                    if (ETransactions.Count > 3)
                    {
                        for (int i = 0; i < 3; i++)
                        {
                            Etransaction.Add(ETransactions[i]);
                        }
                    }
                    else
                    {
                        Etransaction = ETransactions;
                    }

                    // ETransInbox is left unchanged when the service returns null.
                    ETransInbox = Etransaction;
                }

                circulars = await EmployeeServ.sharedHelper().GetCirculars(null);
                decisions = await EmployeeServ.sharedHelper().GetDescisions(null);
                reload?.Invoke();
                IsLoading = false;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
                IsLoading = false;
                fireAlert?.Invoke("", Messages.NetworkError);

            }
        }

        /// <summary>
        /// Returns up to three items from the first channel, stopping as soon as the third is
        /// added. On any failure, including a feed with no channels, it returns whatever was
        /// collected so far, which may be an empty list.
        /// </summary>
        public async Task<List<CytaRex.News>> GetNews()
        {
            List<CytaRex.News> news = new List<CytaRex.News>();
            try
            {
                PELDADOR.Models.Rss rssFeed = await PublicServicesHelper.sharedHelper().GetNews();
                if (rssFeed != null)
                {
                    foreach (var item in rssFeed.channels[0].items)
                    {
                        news.Add(new CytaRex.News { title = item.title, description = item.description, image = item.imageLink, link = item.link });
                        if (news.Count == 3)
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
            return news;
        }

        public async void getUnReadCount()
        {
            try
            {
                // Only the first element's UnReadCount is passed on. A null or empty result throws
                // into the catch, and no indicator event is raised.
                var unread = await UserServices.sharedHelper().GetUnReadcount("count");
                showNotificationIndicator?.Invoke(unread[0].UnReadCount);
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }
    }
}
