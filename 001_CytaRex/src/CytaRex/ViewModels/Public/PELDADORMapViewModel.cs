/*
 * Backs a map screen that shows a fixed, hard-coded set of campus places and lets the user filter
 * them by category or search for a place. The constructor fills the shared `places` collection,
 * one category number per builder method, and then wires the commands. The category commands all
 * go through MakePinsVisible, which toggles `Isvisible` on each entry. A search first matches the
 * built-in entries by address and only calls the Google Places autocomplete service when nothing
 * matches. Picking a suggestion either reuses the built-in entry's coordinates or fetches details
 * by place id, and the pick is tagged with category 6 so the next pick can find and remove it.
 */
using CytaRex.Localization;
using CytaRex.Models.Public;
using CytaRex.Services.Common;
using CytaRex.Services.Public;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;

namespace CytaRex.ViewModels.Public
{
    /// <summary>
    /// View model tied to one Map instance. It moves the map camera directly instead of only
    /// through bindings.
    /// </summary>
    class PELDADORMapViewModel:BaseViewModel
    {
        /// <summary>
        /// Holds every built-in entry plus at most one entry for the current search pick.
        /// Categories are IconNumber 0 to 5, and 6 marks the pick.
        /// </summary>
        public ObservableCollection<Place> places { get; set; }
        private ObservableCollection<Place> _placeSearchAutoComplete;
        /// <summary>
        /// Used for both the autocomplete request and the place-detail request. It is created once
        /// in the constructor.
        /// </summary>
        private GoogleMapsPlacesService googleMapsPlaceService;
        /// <summary>
        /// Last coordinates resolved through GetPlaceDetail. It is not updated when a built-in
        /// place with known coordinates is picked.
        /// </summary>
        public Position SelectedLocation;
        /// <summary>
        /// Receives the chosen suggestion as an object. Anything that is not a Place is ignored
        /// after the previous pick has been cleared.
        /// </summary>
        public ICommand PlacePredictionSelectCommand { get; set; }
        /// <summary>
        /// Runs the suggestion lookup for the current SearchBarText and raises IsBusy while it
        /// runs.
        /// </summary>
        public ICommand AddressSearchCommand { get; set; }
        /// <summary>
        /// Each Show command passes a fixed category number to MakePinsVisible, and ShowAllCommand
        /// passes 7 to show everything.
        /// </summary>
        public ICommand ShowDenshipsCommand { get; set; }
        public ICommand ShowFacultiesCommand { get; set; }
        public ICommand ShowCentersCommand { get; set; }
        public ICommand ShowGatesCommand { get; set; }
        public ICommand ShowServicesCommand { get; set; }
        public ICommand ShowManagementCommand { get; set; }
        public ICommand ShowAllCommand { get; set; }
        private string _searchBarText;
        private bool _isBusy;
        /// <summary>
        /// Map passed in by the constructor. It is recentered by the filter commands and zoomed to
        /// the chosen place on a pick.
        /// </summary>
        Map peldador_map;
        /// <summary>
        /// Built-in entry currently retagged as category 6, kept so the next pick can give back its
        /// category. It is null when the current pick came from Google.
        /// </summary>
        private Place _pickedBuiltInPlace;
        /// <summary>
        /// Category the picked built-in entry had before it was retagged, for example 2 for a
        /// faculty.
        /// </summary>
        private int _pickedBuiltInIconNumber;
        public string SearchBarText
        {
            get => _searchBarText;
            set
            {
                _searchBarText = value;
                // Clearing the text, including setting it to null, replaces the suggestion list
                // with an empty one, so the suggestion view empties as soon as the bar is cleared.
                if (string.IsNullOrEmpty(_searchBarText))
                {
                    PlaceSearchAutoComplete = new ObservableCollection<Place>();
                }

                OnPropertyChanged("SearchBarText");
            }
        }
        /// <summary>
        /// Suggestions shown under the search bar. The setter swaps in whole new collections rather
        /// than clearing the old one, so bindings must follow the property change notification.
        /// </summary>
        public ObservableCollection<Place> PlaceSearchAutoComplete
        {
            get => _placeSearchAutoComplete;
            set
            {
                _placeSearchAutoComplete = value;
                OnPropertyChanged("PlaceSearchAutoComplete");
            }
        }
        /// <summary>
        /// Set around the asynchronous search by AddressSearchCommand so the view can show a busy
        /// state.
        /// </summary>
        public bool IsBusy
        {
            get => _isBusy;

            set
            {
                _isBusy = value;
                OnPropertyChanged(nameof(IsBusy));
            }
        }
        /// <summary>
        /// Builds the place list, then the commands. The order matters because the commands read
        /// `places`. If any step throws, the exception goes to ExceptionHandler.ExcCatch and the
        /// later steps are skipped, which can leave commands unassigned.
        /// </summary>
        public PELDADORMapViewModel(Map peldador_map)
        {
            try
            {
                this.peldador_map = peldador_map;
                // Must exist before the create methods run, since each of them adds to it.
                this.places = new ObservableCollection<Place>();
                this.PlaceSearchAutoComplete = new ObservableCollection<Place>();
                // Routes every cross-thread access to the suggestion collection through
                // ObservableCollectionCallback, which locks on the collection.
                BindingBase.EnableCollectionSynchronization(PlaceSearchAutoComplete, null, ObservableCollectionCallback);
                googleMapsPlaceService = new GoogleMapsPlacesService();
                // The call order fixes the order of `places`: deanships first, then management,
                // services, centers, gates and faculties. Index 0 is the first deanship entry.
                createDenships();
                createManagement();
                createServices();
                createCenters();
                createGates();
                createFaculties();
                // The commands are created last, after `places` is fully populated.
                InitCommands();
            }
            catch (Exception exc)
            {
                ExceptionHandler.ExcCatch(exc);
            }
        }
        /// <summary>
        /// Shows only the entries whose IconNumber equals iconNumber, or every entry when
        /// iconNumber is 7. For example, MakePinsVisible(2) shows the faculty entries and hides
        /// everything else, including a search pick tagged 6. That pick only reappears through
        /// ShowAllCommand.
        /// </summary>
        public void MakePinsVisible(int iconNumber)
        {
            // Recenters on a fixed point with a 1500 m radius before filtering. This point equals
            // the position of the first deanship entry. The call sits outside the try block, so a
            // failure here is not passed to ExceptionHandler.
            peldador_map.MoveToRegion(MapSpan.FromCenterAndRadius(new Position(21.492964, 39.2482371), Distance.FromMeters(1500)));
            try
            {
                // Category 7 is not assigned to any entry, so it serves only as the "show
                // everything" value.
                if(iconNumber == 7)
                {
                    for (int i = 0; i < places.Count; i++)
                    {
                        places[i].Isvisible = true;
                    }
                }
                else
                {
                    // Every entry is written on each call, so the result does not depend on the
                    // previous filter.
                    for (int i = 0; i < places.Count; i++)
                    {
                        if (places[i].IconNumber == iconNumber)
                        {
                            places[i].Isvisible = true;
                        }
                        else
                        {
                            places[i].Isvisible = false;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                ExceptionHandler.ExcCatch(exc);
            }
        }
        /// <summary>
        /// Fills PlaceSearchAutoComplete from the built-in entries when any of them match.
        /// Otherwise it fills the list from Google autocomplete predictions. Exceptions, including
        /// a null SearchBarText reaching string.Contains, are passed to ExceptionHandler.
        /// </summary>
        async Task GetGooglePlaceSuggestions()
        {
            try
            {
                // A fresh collection is created and registered for synchronization on each search,
                // so suggestions from an earlier search never mix with the new ones.
                PlaceSearchAutoComplete = new ObservableCollection<Place>();
                BindingBase.EnableCollectionSynchronization(PlaceSearchAutoComplete, null, ObservableCollectionCallback);
                foreach (var place in places)
                {
                    // This is an ordinal, case-sensitive substring test against Address only.
                    // Searching for text that appears in a shared section label returns every
                    // entry carrying that label.
                    if (place.Address.Contains(SearchBarText))
                    {
                        PlaceSearchAutoComplete.Add(place);
                    }
                }

                // Google is queried only when no built-in entry matched. A single local match is
                // enough to skip the network request.
                if (PlaceSearchAutoComplete.Count == 0)
                {
                    // Predictions are turned into Place objects built from the main text,
                    // description and place id, with no position argument. The selection command
                    // then resolves these through GetPlaceDetail.
                    PlacesAutoComplete result = await googleMapsPlaceService.GetAutoCompleteGooglePlaces(SearchBarText);

                    // The status strings follow the Google Places API response format. "OK" fills
                    // the list, "ZERO_RESULTS" shows a message, and any other status empties the
                    // list.
                    if (result.status == "OK")
                    {
                        foreach (var prediction in result.predictions)
                        {
                            prediction.SuggestionTypeColor = Color.DarkGray;
                            PlaceSearchAutoComplete.Add(new Place(prediction.structured_formatting.main_text, prediction.description, prediction.place_id));
                        }
                    }
                    else if (result.status == "ZERO_RESULTS")
                    {
                        // On no results the list is left as the empty collection created above,
                        // and the user is told.
                        await Application.Current.MainPage.DisplayAlert(String.Empty, ErrorMessages.NoResultError, Messages.Accept);
                    }
                    else
                    {
                        if (PlaceSearchAutoComplete != null)
                        {
                            PlaceSearchAutoComplete = new ObservableCollection<Place>();
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                ExceptionHandler.ExcCatch(exc);
            }
        }
        /// <summary>
        /// Resolves a Google suggestion into coordinates. It then turns the suggestion into the
        /// current pick by giving it the position, category 6 and visibility, appends it to
        /// `places`, and zooms the map to a 100 m radius around it.
        /// </summary>
        async Task GetPlaceDetail(Place SelectedPlace)
        {
            try
            {
                // Looked up by the place_id carried from the autocomplete prediction.
                PlacesDetail result = await googleMapsPlaceService.GetPlaceDetail(SelectedPlace.place_id);
                if (result.status == "OK")
                {
                    var selectedPlaceDetail = result.result;
                    // SelectedLocation is stored on the view model as well as on the place, so
                    // both hold the same coordinates after a successful lookup.
                    SelectedLocation = new Position(selectedPlaceDetail.geometry.location.lat, selectedPlaceDetail.geometry.location.lng);
                    SelectedPlace.Position = SelectedLocation;
                    SelectedPlace.IconNumber = 6;
                    SelectedPlace.Isvisible = true;
                    // Appended at the end, where the selection command's backward scan finds it on
                    // the next pick.
                    places.Add(SelectedPlace);
                    peldador_map.MoveToRegion(MapSpan.FromCenterAndRadius(SelectedLocation, Distance.FromMeters(100)));

                }
                else if (result.status != "OK")
                {
                    // Any status other than "OK" shows a fixed Arabic alert. No place is added and
                    // the map is not moved.
                    await Application.Current.MainPage.DisplayAlert("تحذير", "حدث خطأ ما الرجاء المحاولة لاحقا", "حسنا");
                }
                else
                {
                    if (PlaceSearchAutoComplete != null)
                    {
                        PlaceSearchAutoComplete = new ObservableCollection<Place>();
                    }
                }
            }
            catch (Exception exc)
            {
                ExceptionHandler.ExcCatch(exc);
            }
        }
        /// <summary>
        /// Wires every command. Each lambda captures this instance and reads `places` when it runs,
        /// not when it is created.
        /// </summary>
        private void InitCommands()
        {
            try
            {
                // GetGooglePlaceSuggestions catches its own exceptions, so the await returns
                // normally and IsBusy is always cleared after a search.
                AddressSearchCommand = new Command(async () =>
                {
                    IsBusy = true;
                    // With a single task, Task.WhenAll completes exactly when that task completes.
                    await Task.WhenAll(
                    GetGooglePlaceSuggestions());
                    IsBusy = false;

                });
                // Each pick first removes the previous pick, then adds the new one, so `places`
                // carries at most one category 6 entry added by this command.
                PlacePredictionSelectCommand = new Command<object>(async (object item) => {
                    // Scans from the end toward the front because picks are appended last. It
                    // stops after the first category 6 entry it removes.
                    for (int i = places.Count-1; i > 0; i--)
                    {
                        if(places[i].IconNumber == 6)
                        {
                            var removedPlace = places[i];
                            places.RemoveAt(i);
                            // A built-in pick was added a second time as the same object. Removing
                            // that trailing copy leaves the original entry in its place, and
                            // resetting IconNumber returns it to its category. For example, a
                            // faculty picked earlier goes back from 6 to 2.
                            if (removedPlace == _pickedBuiltInPlace)
                            {
                                removedPlace.IconNumber = _pickedBuiltInIconNumber;
                                _pickedBuiltInPlace = null;
                            }
                            break;
                        }
                    }
                    // A non-Place argument yields null, and the command then ends after the
                    // cleanup above.
                    var prediction = item as Place;
                    if (prediction != null)
                    {
                        // Emptying the text also clears the suggestion list through the
                        // SearchBarText setter.
                        SearchBarText = string.Empty;
                        // A zero latitude or longitude is treated as "no coordinates yet".
                        // Built-in entries all have non-zero coordinates and take this branch,
                        // while suggestions built from a prediction go through GetPlaceDetail.
                        if (prediction.Position.Latitude != 0 && prediction.Position.Longitude != 0 )
                        {
                            // Setting IconNumber to 6 moves a built-in place out of its own
                            // category until the next pick, which restores its category.
                            _pickedBuiltInPlace = prediction;
                            _pickedBuiltInIconNumber = prediction.IconNumber;
                            prediction.IconNumber = 6;
                            peldador_map.MoveToRegion(MapSpan.FromCenterAndRadius(prediction.Position, Distance.FromMeters(100)));
                            places.Add(prediction);
                        }
                        else
                        {
                            // Awaited so the fetched place is added before the command finishes.
                            // Errors are handled inside GetPlaceDetail.
                            await GetPlaceDetail(prediction);
                        }
                    }
                });
                // 7 is the value MakePinsVisible treats as "show every entry", including the
                // current pick.
                ShowAllCommand = new Command(()=> {
                    MakePinsVisible(7);

                });
                // The numbers passed here match those used by the builder methods: 4 for
                // management, 3 for services, 1 for deanships, 2 for faculties, 5 for centers and
                // 0 for gates.
                ShowManagementCommand = new Command(() => {
                    MakePinsVisible(4);

                });

                ShowServicesCommand = new Command(() => {
                    MakePinsVisible(3);

                });
                ShowDenshipsCommand = new Command(() => {
                    MakePinsVisible(1);
                });
                ShowFacultiesCommand = new Command(() => {
                    MakePinsVisible(2);
                });
                ShowCentersCommand = new Command(() => {
                    MakePinsVisible(5);
                });
                // Gates use category 0, the value of the first category number.
                ShowGatesCommand = new Command(() => {
                    MakePinsVisible(0);
                });
                
            }
            catch (Exception exc)
            {
                ExceptionHandler.ExcCatch(exc);
            }
        }
        /// <summary>
        /// Adds the management entries with category 4, all visible. As in the other builder
        /// methods, a failure stops the remaining adds in this method only.
        /// </summary>
        private void createManagement()
        {
            try
            {
                places.Add(new Place("وكالة الجامعة للشؤون التعليمية", "الحرم الأكاديمي", new Position(21.495364, 39.242005), 4, true));
                places.Add(new Place("وكالة الجامعة للمشاريع", "الحرم الأكاديمي", new Position(21.4993272, 39.2350443), 4, true));
                places.Add(new Place("وكالة الجامعة", "الحرم الأكاديمي", new Position(21.4929197, 39.2420234), 4, true));
                places.Add(new Place("وكالة الجامعة للتطوير", "الحرم الأكاديمي", new Position(21.4930703, 39.2414374), 4, true));
                places.Add(new Place("وكالة الجامعة للأعمال والابداع المعرفي", "الحرم الأكاديمي", new Position(21.493227, 39.2410914), 4, true));
                places.Add(new Place("وكالة الجامعة للدراسات العليا والبحث العلمي", "الحرم الأكاديمي", new Position(21.493105, 39.24354), 4, true));
                places.Add(new Place("ادارة الامن والسلامة", "شطر الطالبات-الحرم الأكاديمي", new Position(21.4888224, 39.2403424), 4, true));
                places.Add(new Place("الادارة الطبية", "شطر الطالبات-الحرم الأكاديمي", new Position(21.4873648, 39.2423379), 4, true));
            }
            catch (Exception exc)
            {
                ExceptionHandler.ExcCatch(exc);
            }
        }
        /// <summary>
        /// Adds the research center and institute entries with category 5, all visible.
        /// </summary>
        private void createCenters()
        {
            try
            {
                places.Add(new Place("مركز التميز البحثي في الدراسات البيئية", "الحرم الأكاديمي", new Position(21.4996736, 39.2312765), 5, true));
                places.Add(new Place("مركز الملك فهد للبحوث الطبية", "الحرم الأكاديمي", new Position(21.4986554, 39.2310619), 5, true));
                places.Add(new Place("مركز ابحاث المياه", "الحرم الأكاديمي", new Position(21.4959002, 39.2388725), 5, true));
                places.Add(new Place("مركز مواءمة مخرجات التعليم مع سوق العمل", "الحرم الأكاديمي", new Position(21.4940537, 39.2456213), 5, true));
                places.Add(new Place("مركز الموهبة والإبداع", "الحرم الأكاديمي", new Position(21.4939047, 39.2443547), 5, true));
                places.Add(new Place("مركز الأميرة الجوهرة البراهيم للتميز البحثي في الأمراض الوراثية", "الحرم الأكاديمي", new Position(21.4966589, 39.2364049), 5, true));
                places.Add(new Place("مركز النشر العلمي", "الحرم الأكاديمي", new Position(21.4904895, 39.2643213), 5, true));
                places.Add(new Place("المركز الاستراتيجي لتحقيق رؤية المملكة", "الحرم الأكاديمي", new Position(21.494213, 39.2455243), 5, true));
                places.Add(new Place("مركز تطوير التعليم الجامعي", "الحرم الأكاديمي", new Position(21.4941532, 39.2476594), 5, true));
                places.Add(new Place("مركز الوثائق والمحفوظات", "الحرم الأكاديمي", new Position(21.4946723, 39.2475629), 5, true));
                places.Add(new Place("مركز بوابة الجامعة المعرفية", "الحرم الأكاديمي", new Position(21.4941281, 39.2456048), 5, true));
                places.Add(new Place("مركز التواصل والمعلومات", "الحرم الأكاديمي", new Position(21.4928941, 39.2458526), 5, true));
                places.Add(new Place("مركز الشيخ محمد حسين العمودي للتميز في رعاية سرطان الثدي", "الحرم الأكاديمي", new Position(21.4969733, 39.2364639), 5, true));
                places.Add(new Place("مركز إعداد قيادات المستقبل", "الحرم الأكاديمي", new Position(21.4923835, 39.2421542), 5, true));
                places.Add(new Place("مركز المهارات السريرية", "الحرم الأكاديمي", new Position(21.4972288, 39.2340606), 5, true));
                places.Add(new Place("مركز الحوسبة عالية الأداء", "الحرم الأكاديمي", new Position(21.4942031, 39.2456625), 5, true));
                places.Add(new Place("مركز التدريب والوقاية من الاشعاع", "الحرم الأكاديمي", new Position(21.495238, 39.245136), 5, true));
                places.Add(new Place("مركز سمو الأميرة الدكتورة نجلاء بنت سعود آل سعود للتميز البحثي في التقنية الحيوية", "الحرم الأكاديمي", new Position(21.486498, 39.249321), 5, true));
                places.Add(new Place("مركز ابحاث المخاطر الجيولوجية", "الحرم الأكاديمي", new Position(21.500423, 39.249396), 5, true));
                places.Add(new Place("مركز التميز البحثي في تقنية تحلية المياه", "الحرم الأكاديمي", new Position(21.485778, 39.248167), 5, true));
                // The same name appears twice with different section labels and positions.
                // Name-based lookups would see two separate entries.
                places.Add(new Place("مركز الطوارئ و الكوارث", "شطر الطلاب-الحرم الأكاديمي",new Position(21.499327, 39.237233),5, true));
                places.Add(new Place("مركز الطوارئ و الكوارث", "الحرم الأكاديمي-شطر الطالبات", new Position(21.4883719, 39.2402596), 5, true));
                places.Add(new Place("معهد الامير خالد الفيصل للإعتدال ", "الحرم الأكاديمي", new Position(21.4980175, 39.2281142), 5, true));

            }
            catch (Exception exc)
            {
                ExceptionHandler.ExcCatch(exc);
            }
        }
        /// <summary>
        /// Adds the gate entries with category 0, all visible.
        /// </summary>
        private void createGates()
        {
            try
            {
                places.Add(new Place("بوابة شمالية 1", "شطر الطالبات-الحرم الأكاديمي", new Position(21.4899005, 39.2404497), 0, true));
                places.Add(new Place("بوابة شرقية", "شطر الطالبات-الحرم الأكاديمي", new Position(21.488181, 39.2421395), 0, true));
                places.Add(new Place("بوابة شمالية 3", "شطر الطالبات-الحرم الأكاديمي", new Position(21.489052, 39.242915), 0, true));
                places.Add(new Place("بوابة جنوبية", "شطر الطالبات-الحرم الأكاديمي", new Position(21.4859073, 39.2516828), 0, true));
                places.Add(new Place("بوابة غربية 1", "شطر الطالبات-الحرم الأكاديمي", new Position(21.4860262, 39.2374399), 0, true));
                places.Add(new Place("بوابة غربية 2", "شطر الطالبات-الحرم الأكاديمي", new Position(21.4892417, 39.2396772), 0, true));
                // This gate shares its exact coordinates with a service entry added in
                // createServices, so the two markers coincide when both are shown.
                places.Add(new Place("بوابة الطير", "الحرم الأكاديمي", new Position(21.4968301, 39.2324771), 0, true));

            }
            catch (Exception exc)
            {
                ExceptionHandler.ExcCatch(exc);
            }
        }
        /// <summary>
        /// Adds the service and facility entries with category 3, all visible.
        /// </summary>
        private void createServices()
        {
            try
            {
                places.Add(new Place("مركز الخدمات الطبية الجامعي", "الحرم الأكاديمي", new Position(21.4893398, 39.2430764), 3, true));
                places.Add(new Place("مستشفى الاسنان الجامعي", "الحرم الأكاديمي", new Position(21.4954648, 39.235822), 3, true));
                places.Add(new Place("المستشفى الجامعي", "الحرم الأكاديمي", new Position(21.4968386, 39.2344093), 3, true));
                // Shares its position with a gate entry from createGates.
                places.Add(new Place("ملعب تنس", "الحرم الأكاديمي", new Position(21.4968301, 39.2324771), 3, true));
                places.Add(new Place("مركز الملك فيصل للمؤتمرات", "الحرم الأكاديمي", new Position(21.4923164, 39.2417049), 3, true));
                places.Add(new Place("الخيمة الرياضية", "الحرم الأكاديمي", new Position(21.4924618, 39.2394767), 3, true));
                places.Add(new Place("ملاعب رياضية", "الحرم الأكاديمي", new Position(21.4985112, 39.2443052), 3, true));
                // Has the same coordinates as the entry just above it, and one of the center
                // entries shares coordinates with the theater entry further down. Pins at a shared
                // point stack, and filtering by one category hides only its own entry.
                places.Add(new Place("النادي الجامعي", "الحرم الأكاديمي", new Position(21.4985112, 39.2443052), 3, true));
                places.Add(new Place(" استاذ الحرم الأكاديمي الرياضي", "الحرم الأكاديمي", new Position(21.5004721, 39.2453527), 3, true));
                places.Add(new Place("الوقف العلمي", "الحرم الأكاديمي", new Position(21.4958397, 39.2390187), 3, true));
                places.Add(new Place("مركز الطفولة-الحضانة", "شطر الطالبات-الحرم الأكاديمي", new Position(21.4883132, 39.2396343), 3, true));
                places.Add(new Place("شركة وادي جدة", "الحرم الأكاديمي", new Position(21.4976172, 39.2399991), 3, true));
                places.Add(new Place("مركز الطفولة-الحضانة", "كليات صحية-الحرم الأكاديمي", new Position(21.4920305, 39.2390852), 3, true));
                places.Add(new Place("مسرح العمادة 26", "شطر الطلاب-الحرم الأكاديمي", new Position(21.494213, 39.2455243), 3, true));
                places.Add(new Place("المكتبة المركزية", "شطر الطالبات-الحرم الأكاديمي", new Position(21.4869755, 39.2415333), 3, true));
                places.Add(new Place("المكتبة المركزية", "شطر الطلاب-الحرم الأكاديمي", new Position(21.4869206, 39.246726), 3, true));
                places.Add(new Place("مسبح الحرم الأكاديمي", "الحرم الأكاديمي", new Position(21.4884343, 39.2418884), 3, true));
                places.Add(new Place("بنك سامبا", "شطر الطالبات-الحرم الأكاديمي", new Position(21.4868061, 39.2400212), 3, true));
                places.Add(new Place("طوارئ الامن والسلامة", "شطر الطالبات-الحرم الأكاديمي", new Position(21.4892591, 39.2404309), 3, true));
                places.Add(new Place("البريد", "شطر الطالبات-الحرم الأكاديمي", new Position(21.4879039, 39.242126), 3, true));
                places.Add(new Place("مسرح شطر الطالبات", "شطر الطالبات-الحرم الأكاديمي", new Position(21.4879439, 39.2411041), 3, true));
                places.Add(new Place("الملتقى الغربي", "شطر الطالبات-الحرم الأكاديمي", new Position(21.4860271, 39.2404819), 3, true));
                places.Add(new Place("المطعم المركزي", "شطر الطلاب-الحرم الأكاديمي", new Position(21.4911983, 39.2471659), 3, true));

            }
            catch (Exception exc)
            {
                ExceptionHandler.ExcCatch(exc);
            }
        }
        /// <summary>
        /// Runs first in the constructor, so its entries lead `places`. Each entry gets category 1
        /// and starts visible.
        /// </summary>
        private void createDenships()
        {
            try
            {
                // This position equals the fixed map center used by MakePinsVisible.
                places.Add(new Place("عمادة خدمة المجتمع والتعليم المستمر", "الحرم الأكاديمي - شطر الطالبات", new Position(21.492964, 39.2482371), 1, true));
                places.Add(new Place("عمادة خدمة المجتمع والتعليم المستمر", "الحرم الأكاديمي - شطر الطلاب", new Position(21.492964, 39.2460484), 1, true));
                places.Add(new Place("عمادة القبول والتسجيل", "الحرم الأكاديمي - شطر الطلاب", new Position(21.4938538, 39.2442584), 1, true));
                places.Add(new Place("عمادة القبول والتسجيل", "الحرم الأكاديمي - شطر الطالبات", new Position(21.4884031, 39.2403853), 1, true));
                places.Add(new Place("عمادة شؤون الطلاب", "شطر الطلاب , الحرم الأكاديمي", new Position(21.4940434, 39.2470479), 1, true));
                places.Add(new Place("عمادة شؤون الطلاب", "شطر الطالبات , الحرم الأكاديمي", new Position(21.4896135, 39.2408218), 1, true));
                places.Add(new Place("عمادة شؤون المكتبات", " شطر الطلاب -الحرم الأكاديمي", new Position(21.4943891, 39.2460856), 1, true));
                places.Add(new Place("عمادة شؤون المكتبات", " شطر الطالبات -الحرم الأكاديمي", new Position(21.4868713, 39.2394694), 1, true));
                places.Add(new Place("عمادة تقنية المعلومات", "الحرم الأكاديمي-شطر الطالبات", new Position(21.4859173, 39.2410827), 1, true));
                places.Add(new Place("عمادة تقنية المعلومات", "شطر الطلاب -الحرم الأكاديمي", new Position(21.4940135, 39.2451489), 1, true));
                places.Add(new Place("عمادة البحث العلمي", "الحرم الأكاديمي", new Position(21.4881155, 39.2474566), 1, true));
                places.Add(new Place("عمادة الدراسات العليا", "الحرم الأكاديمي-شطر الطلاب", new Position(21.4881036, 39.2497301), 1, true));
                places.Add(new Place("عمادة الدراسات العليا", "شطر الطالبات -الحرم الأكاديمي", new Position(21.4853682, 39.2415243), 1, true));
                places.Add(new Place("عمادة الجودة والاعتماد الاكاديمي", "الحرم الأكاديمي- شطر الطالبات", new Position(21.489563, 39.2353033), 1, true));
                places.Add(new Place("عمادة الجودة والاعتماد الاكاديمي", "الحرم الأكاديمي- شطر الطلاب", new Position(21.4963363, 39.2380658), 1, true));
                places.Add(new Place("عمادة التعلم الالكتروني والتعليم عن بعد", "شطر الطالبات- الحرم الأكاديمي", new Position(21.4853915, 39.2411958), 1, true));
                places.Add(new Place("عمادة التعلم الالكتروني والتعليم عن بعد", "شطر الطلاب- الحرم الأكاديمي", new Position(21.4867609, 39.24626487), 1, true));
                places.Add(new Place("العمادات مبنى 66", "شطر الطالبات- الحرم الأكاديمي", new Position(21.4856193, 39.2423824), 1, true));

            }
            catch (Exception exc)
            {
                ExceptionHandler.ExcCatch(exc);
            }
        }
        /// <summary>
        /// Adds the faculty and institute entries with category 2, all visible. It runs last, so
        /// these entries end the built-in part of `places`.
        /// </summary>
        private void createFaculties()
        {
            try
            {
                places.Add(new Place("كلية الاقتصاد والادارة", "شطر الطالبات-الحرم الأكاديمي", new Position(21.4885528, 39.2390556), 2, true));
                places.Add(new Place("كلية الاقتصاد والادارة", "شطر الطلاب-الحرم الأكاديمي", new Position(21.4912882, 39.2495048), 2, true));
                places.Add(new Place("كلية الاداب والعلوم الإنسانية", "شطر الطلاب-الحرم الأكاديمي", new Position(21.4891721, 39.2506099), 2, true));
                places.Add(new Place("كلية الاداب والعلوم الإنسانية", "شطر الطالبات-الحرم الأكاديمي", new Position(21.4879538, 39.2397147), 2, true));
                places.Add(new Place("كلية العلوم", "شطر الطلاب-الحرم الأكاديمي", new Position(21.4899904, 39.2493117), 2, true));
                places.Add(new Place("كلية العلوم", "شطر الطالبات-الحرم الأكاديمي", new Position(21.4857875, 39.2422628), 2, true));
                places.Add(new Place("كلية الهندسة", "شطر الطلاب-الحرم الأكاديمي", new Position(21.485458, 39.2467046), 2, true));
                // Shares its coordinates with the last deanship entry from createDenships.
                places.Add(new Place("كلية الهندسة", "شطر الطالبات-الحرم الأكاديمي", new Position(21.4856193, 39.2423824), 2, true));
                places.Add(new Place("كلية العمارة و التخطيط", "شطر الطلاب-الحرم الأكاديمي", new Position(21.4925547, 39.2446154), 2, true));
                places.Add(new Place("كلية الطب", "الحرم الأكاديمي-طلاب", new Position(21.4953212, 39.2378855), 2, true));
                places.Add(new Place("كلية الطب", "طالبات-الحرم الأكاديمي", new Position(21.492585, 39.2363583), 2, true));
                places.Add(new Place("كلية طب الاسنان", "طالبات-الحرم الأكاديمي", new Position(21.495906, 39.2338382), 2, true));
                places.Add(new Place("كلية طب الاسنان", "طلاب-الحرم الأكاديمي", new Position(21.4958203, 39.2362332), 2, true));
                places.Add(new Place("كلية العلوم الطبية التطبيقية", "شطر الطلاب-الحرم الأكاديمي", new Position(21.4997734, 39.2298925), 2, true));
                places.Add(new Place("كلية العلوم الطبية التطبيقية", "شطر الطالبات-الحرم الأكاديمي", new Position(21.4933159, 39.2343419), 2, true));
                places.Add(new Place("كلية علوم البحار", "شطر الطلاب-الحرم الأكاديمي", new Position(21.4852384, 39.2454708), 2, true));
                places.Add(new Place("كلية علوم الارض", "شطر الطلاب-الحرم الأكاديمي", new Position(21.4889621, 39.2478096), 2, true));
                places.Add(new Place("كلية الحقوق", "شطر الطلاب-الحرم الأكاديمي", new Position(21.4887431, 39.2495913), 2, true));
                places.Add(new Place("كلية الحقوق", "شطر الطالبات-الحرم الأكاديمي", new Position(21.4885023, 39.2389298), 2, true));
                places.Add(new Place("كلية التمريض", "شطر الطالبات-الحرم الأكاديمي", new Position(21.4925959, 39.2336905), 2, true));
                places.Add(new Place("كلية تصاميم البيئة", "شطر الطلاب-الحرم الأكاديمي", new Position(21.4855179, 39.2437649), 2, true));
                places.Add(new Place("كلية الارصاد والبيئة", "شطر الطلاب-الحرم الأكاديمي", new Position(21.4849988, 39.2443228), 2, true));
                places.Add(new Place("كلية الدراسات التطبيقية", "شطر الطلاب-الحرم الأكاديمي", new Position(21.4941809, 39.2471146), 2, true));
                places.Add(new Place("كلية الدراسات البحرية", " طلاب-الحرم الأكاديمي", new Position(21.7100519, 39.0948701), 2, true));
                places.Add(new Place("كلية علوم الانسان والتصاميم", "شطر الطالبات-الحرم الأكاديمي", new Position(21.4858014, 39.2413289), 2, true));
                places.Add(new Place("كلية الدراسات العليا التربوية", "شطر الطلاب-الحرم الأكاديمي", new Position(21.4926798, 39.2455841), 2, true));
                places.Add(new Place("كلية الصيدلة", "شطر الطلاب-الحرم الأكاديمي", new Position(21.4962795, 39.238143), 2, true));
                places.Add(new Place("كلية الصيدلة", "شطر الطالبات-الحرم الأكاديمي", new Position(21.493144, 39.2338633), 2, true));
                places.Add(new Place("كلية السياحة", "شطر الطلاب-الحرم الأكاديمي", new Position(21.4986834, 39.22967), 2, true));
                // This entry and the next share the same coordinates while carrying different
                // section labels.
                places.Add(new Place("كلية الاتصال والاعلام", "شطر الطلاب-الحرم الأكاديمي", new Position(21.4885035, 39.2449782), 2, true));
                places.Add(new Place("كلية الاتصال والاعلام", "شطر الطالبات-الحرم الأكاديمي", new Position(21.4885035, 39.2449782), 2, true));
                places.Add(new Place("كلية الحاسبات وتقنية المعلومات", "شطر الطلاب-الحرم الأكاديمي", new Position(21.496514, 39.2452673), 2, true));
                places.Add(new Place("كلية الحاسبات وتقنية المعلومات", "شطر الطالبات-الحرم الأكاديمي", new Position(21.4892822, 39.2462432), 2, true));
                places.Add(new Place("معهد اللغة العربية لغير الناطقين بها", "شطر الطالبات -الحرم الأكاديمي", new Position(21.4885925, 39.2393198), 2, true));
                places.Add(new Place("معهد اللغة العربية لغير الناطقين بها", "شطر الطلاب-الحرم الأكاديمي", new Position(21.4959701, 39.2398918), 2, true));
                places.Add(new Place("معهد الاقتصاد الإسلامي", "شطر الطلاب-الحرم الأكاديمي", new Position(21.491947, 39.2509425), 2, true));
                places.Add(new Place("معهد اللغة الإنجليزية", "شطر الطلاب-الحرم الأكاديمي", new Position(21.497148, 39.2430782), 2, true));
                places.Add(new Place("معهد اللغة الإنجليزية", "شطر الطالبات-الحرم الأكاديمي", new Position(21.4863965, 39.2409968), 2, true));
                places.Add(new Place("مباني السنة التحضيرية", " طالبات-الحرم الأكاديمي", new Position(21.4898762, 39.2351617), 2, true));
                places.Add(new Place("مبنى 420", " طالبات-الحرم الأكاديمي", new Position(21.4891967, 39.24384), 2, true));
            }
            catch (Exception exc)
            {
                ExceptionHandler.ExcCatch(exc);
            }
        }
        /// <summary>
        /// Synchronization callback registered for each suggestion collection. It runs every
        /// access, whether a read or a write, under a lock on the collection object itself. The
        /// context and writeAccess arguments are not used.
        /// </summary>
        private void ObservableCollectionCallback(IEnumerable collection, object context, Action accessMethod, bool writeAccess)
        {
            try
            {
                // Locking on the collection instance serializes all accesses made through this
                // callback, from any thread.
                lock (collection)
                {
                    accessMethod?.Invoke();
                }
            }
            catch (Exception exc)
            {
                ExceptionHandler.ExcCatch(exc);
            }
        }
    }
}
