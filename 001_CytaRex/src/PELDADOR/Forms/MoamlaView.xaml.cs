/*
 * Runs a transaction inquiry page. The constructor logs an analytics event and binds a new
 * MoamlaViewModel. It fills the type picker from that view model and wires the view model's events
 * to an alert dialog and to the results panel's visibility. Text typed into the editor is kept to
 * four characters.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CytaRex;
using CytaRex.ViewModels;
using Microsoft.AppCenter.Analytics;
using CytaRex.Localization;

namespace PELDADOR.Forms
{
    public partial class MoamlaView : ContentPage
    {
        MoamlaViewModel moamlaViewModel;
        public MoamlaView()
        {
            InitializeComponent();

            Analytics.TrackEvent("Transaction-inquiry-view");
            moamlaViewModel = new MoamlaViewModel();
            BindingContext = moamlaViewModel;
            // PickerItems must hold at least two entries, or indexing throws; only the first two
            // are shown.
            typePicker.Items.Add(moamlaViewModel.PickerItems[0]);
            typePicker.Items.Add(moamlaViewModel.PickerItems[1]);
            // Set after the items are added, because SelectedIndex refers to positions in Items.
            typePicker.SelectedIndex = moamlaViewModel.PickerIndex;
            BindViewModel();
        }
        void BindViewModel()
        {
            moamlaViewModel.fireAlert += (title,text) =>
            {
                DisplayAlert(title, text, Messages1.Accept);
            };

            moamlaViewModel.showResultView += (bool show) =>
            {
                // The view model decides when results appear; the page only mirrors the flag.
                ResultsView.IsVisible = show;
            };
        }

        void Editor_OnTextChanged(object sender, TextChangedEventArgs c)
        {
            UIHelper.LimitEntryToNumOfCharacters(sender, 4);
        }
    }
}
