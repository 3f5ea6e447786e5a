/*
 * Builds a GPA calculator page whose list rows are built in code rather than XAML. The constructor
 * sets a view model as binding context and gives the list a row template: a five-column grid with
 * title, course and credit-hours labels, an expected-grade entry and an inclusion switch. When the
 * page appears, it loads the stored student record, asks the view model to load courses for that
 * student's level, then clears the busy flag. Row controls bind to item properties TITLE, COURSE,
 * CREDITHOURS, ExpectedGpa and IsCourseIncluded, so those names must match the item type.
 */
using System;
using CytaRex.Services.Data;
using CytaRex.ViewModels.Academic.Student;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CytaRex.Views.Academic.Student
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GpaCalculatorView : BaseView<GpaCalculatorViewModel>
    {
        /// <summary>
        /// Refreshed from the data store every time the page appears; its Level chooses which
        /// courses are loaded.
        /// </summary>
        private DataObjectModel.Student _student;

        public GpaCalculatorView()
        {
            InitializeComponent();
            // OnAppearing casts this back with "as", so a binding context of another type gives
            // null there and the load call throws.
            BindingContext = new GpaCalculatorViewModel();

            DataTemplate loadDataTemplate()
            {
                // The factory runs for each displayed row, so every row gets its own controls and
                // its own switch.
                return new DataTemplate(() =>
                {
                    // Created first because the entry below binds its enabled state to this switch
                    // before the switch is configured.
                    var includedSwitch = new Switch { StyleId = "switch" };

                    var titleLabel = new Label {
                        VerticalOptions = LayoutOptions.Center,
                        HorizontalOptions = LayoutOptions.Center,
                        FontSize = (double)new FontSizeConverter().ConvertFromInvariantString("Caption"),
                        HorizontalTextAlignment = (TextAlignment)new TextAlignmentConverter().ConvertFromInvariantString("Center")
                    };
                    titleLabel.SetBinding(Label.TextProperty, new Binding("TITLE"));
                    titleLabel.SetDynamicResource(VisualElement.StyleProperty, "blackLabel");
                    Grid.SetColumn(titleLabel, 0);

                    var courseLabel = new Label {
                        VerticalOptions = LayoutOptions.Center,
                        HorizontalOptions = LayoutOptions.Center,
                        FontSize = (double)new FontSizeConverter().ConvertFromInvariantString("Caption"),
                        HorizontalTextAlignment = (TextAlignment)new TextAlignmentConverter().ConvertFromInvariantString("Center")
                    };
                    courseLabel.SetBinding(Label.TextProperty, new Binding("COURSE"));
                    courseLabel.SetDynamicResource(VisualElement.StyleProperty, "blackLabel");
                    Grid.SetColumn(courseLabel, 1);

                    var creditHoursLabel = new Label {
                        VerticalOptions = LayoutOptions.Center,
                        HorizontalOptions = LayoutOptions.Center,
                        FontSize = (double)new FontSizeConverter().ConvertFromInvariantString("Caption"),
                        HorizontalTextAlignment = (TextAlignment)new TextAlignmentConverter().ConvertFromInvariantString("Center")
                    };
                    creditHoursLabel.SetBinding(Label.TextProperty, new Binding("CREDITHOURS"));
                    creditHoursLabel.SetDynamicResource(VisualElement.StyleProperty, "blackLabel");
                    Grid.SetColumn(creditHoursLabel, 2);

                    var expectedGpaEntry = new Entry {
                        VerticalOptions = LayoutOptions.Center,
                        HorizontalOptions = LayoutOptions.Center,
                        Placeholder = "0 -- 100",
                        FontSize = (double)new FontSizeConverter().ConvertFromInvariantString("Caption"),
                        HorizontalTextAlignment = (TextAlignment)new TextAlignmentConverter().ConvertFromInvariantString("Center"),
                        Keyboard = (Keyboard)new KeyboardTypeConverter().ConvertFromInvariantString("Numeric")
                    };
                    // TwoWay sends typed text back into the item's ExpectedGpa; the "0 -- 100"
                    // placeholder is only a hint and this view applies no range check.
                    expectedGpaEntry.SetBinding(Entry.TextProperty, new Binding("ExpectedGpa", BindingMode.TwoWay));
                    expectedGpaEntry.SetDynamicResource(VisualElement.StyleProperty, "Entry");
                    // Bound to the switch itself rather than the item, so switching a course off
                    // disables its grade entry at once.
                    expectedGpaEntry.SetBinding(VisualElement.IsEnabledProperty, new Binding("IsToggled", source: includedSwitch));
                    Grid.SetColumn(expectedGpaEntry, 3);

                    // TwoWay writes the toggle back to the item's IsCourseIncluded, which the
                    // entry above follows through the switch.
                    includedSwitch.SetBinding(Switch.IsToggledProperty, new Binding("IsCourseIncluded", BindingMode.TwoWay));
                    Grid.SetColumn(includedSwitch, 4);

                    // Star widths 30:20:20:20:20 split the row 30% to the title and 20% to each
                    // other column, e.g. 84 and 56 units on a 300-unit row after 10 units of
                    // padding per side.
                    return new Grid
                    {
                        Padding = new Thickness(10),
                        HorizontalOptions = LayoutOptions.CenterAndExpand,
                        VerticalOptions = LayoutOptions.CenterAndExpand,
                        ColumnDefinitions =
                        {
                            new ColumnDefinition {Width = new GridLength(30, GridUnitType.Star)},
                            new ColumnDefinition {Width = new GridLength(20, GridUnitType.Star)},
                            new ColumnDefinition {Width = new GridLength(20, GridUnitType.Star)},
                            new ColumnDefinition {Width = new GridLength(20, GridUnitType.Star)},
                            new ColumnDefinition {Width = new GridLength(20, GridUnitType.Star)}
                        },
                        Children =
                        {
                            titleLabel,
                            courseLabel,
                            creditHoursLabel,
                            expectedGpaEntry,
                            includedSwitch
                        }
                    };
                });
            }
            // Assigned after InitializeComponent, which creates the named list view.
            GpaCalculatorListView.ItemTemplate = loadDataTemplate();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // The store is keyed by the type name; a missing or differently typed entry makes this
            // cast or the Level read below throw.
            _student = (DataObjectModel.Student)DataStore.Load(nameof(DataObjectModel.Student));
            await (BindingContext as GpaCalculatorViewModel).LoadGpaCalcultorAsync(_student.Level);
            // Reached only after loading completes; if loading throws, the busy flag stays set.
            ViewModel.IsBusy = false;
        }
    }
}
