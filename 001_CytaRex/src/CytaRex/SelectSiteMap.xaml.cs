/*
 * A Xamarin.Forms page lists the given tables, filters them by the string property named at
 * construction, and reports each tapped item through didSelectItemEvent. Both the search bar's
 * text changes and its search button call FilterLocations, which sets the list's ItemsSource to
 * either the full list or a case-insensitive substring match.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace CytaRex
{
    public partial class SelectSiteMap : ContentPage
    {
        ListView searchResultList;
        public delegate void didSelectItem(PELDADOR.Models.Table selectedSiteMap);
        public event didSelectItem didSelectItemEvent;
        SearchBar searchbar;
        List<PELDADOR.Models.Table> siteMapsList;
        /// <summary>
        /// Static, so every instance shares it: constructing another page changes the property the
        /// earlier page filters on.
        /// </summary>
        public static string propertyName;
        public SelectSiteMap(List<PELDADOR.Models.Table> _siteMapsList, string _propertyName)
        {
            InitializeComponent();
            BackgroundImage = "cytarex_bg_homepage.png";
            Title = CytaRex.Localization.Messages1.LBLKAU;
            siteMapsList = _siteMapsList;
            propertyName = _propertyName;
            searchResultList = getListView();
            searchbar = new SearchBar { Placeholder = CytaRex.Localization.Messages1.Search };
            searchbar.TextChanged += (object sender, TextChangedEventArgs e) => { FilterLocations(searchbar.Text); };
            searchbar.SearchButtonPressed += (object sender, System.EventArgs e) => {
                FilterLocations(searchbar.Text);
            };

            var _Layer = new StackLayout { Children = { searchbar, searchResultList } };
            Content = _Layer;
        }
        ListView getListView()
        {
            var _listView = new ListView
            {
                ItemTemplate = new DataTemplate(typeof(CustomCell)),
                BackgroundColor = Color.Transparent,
                RowHeight = 65,
                ItemsSource = siteMapsList
            };
            _listView.ItemSelected += (s, e) =>
            {
                // Setting SelectedItem to null below raises ItemSelected again, and this check
                // ends that second call, so subscribers get one event per tap.
                if (_listView.SelectedItem == null)
                    return;

                var _siteMap = (PELDADOR.Models.Table)e.SelectedItem;
                didSelectItemEvent?.Invoke(_siteMap);
                // Clearing the selection lets the same row be tapped again.
                _listView.SelectedItem = null;
            };

            return _listView;
        }
        public void FilterLocations(string filter)
        {
            searchResultList.BeginRefresh();
            if (string.IsNullOrWhiteSpace(filter))
                searchResultList.ItemsSource = siteMapsList;
            else
                searchResultList.ItemsSource = siteMapsList.Where(x => ((string)x.GetType().GetRuntimeProperty(propertyName).GetValue(x)).ToLower().Contains(filter.ToLower()));
            searchResultList.EndRefresh();
        }
    }
}
