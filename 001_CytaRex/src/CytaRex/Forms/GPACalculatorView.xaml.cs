/*
 * Builds a GPA prediction page. It loads the current GPA, the schedule and the current term from
 * the view model, drops repeated term-and-CRN rows, and builds one grid row per course with
 * labels, a grade entry and an exclusion switch. Per-row controls are kept in parallel lists
 * filled in the same order, so index i in each list, in distinctList and in the grid refer to the
 * same course. Toggling any switch re-evaluates every row, swapping the entry used for calculation
 * with a sentinel whose text is "RemoveEntry". The calculate button validates each row's grade
 * through the view model and sends the courses that are not excluded to be calculated.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using XLabs.Forms.Controls;
using PELDADOR.Models;
using Plugin.Connectivity;
using CytaRex.Localization;
using CytaRex.Models;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;

namespace CytaRex.Forms
{
    public partial class GpaCalculatorView : ContentPage

    {
        /// <summary>
        /// Grades read at calculation time; index i holds either the row's real Entry or the
        /// "RemoveEntry" sentinel set in SwitchExclusionToggled.
        /// </summary>
        private List<Entry> _entriesList = new List<Entry>();
        /// <summary>
        /// One switch per row, at the same index as that row's entries and labels.
        /// </summary>
        private List<Switch> _switchessList = new List<Switch>();
        /// <summary>
        /// Keeps each row's original Entry so that a switch turned off can put it back into
        /// _entriesList.
        /// </summary>
        private List<Entry> _entriesListSwitchedExclusion = new List<Entry>();
        private GpaCalculatorViewModel _gpacalculatorViewModel;
        private List<Schedule> _schedule;
        /// <summary>
        /// Schedule rows with unique TERM-CRN keys in first-seen order; its indexes match the grid
        /// rows and every per-row list.
        /// </summary>
        private List<Schedule> distinctList = new List<Schedule>();
        /// <summary>
        /// These four fields only hold the most recently created control; the handlers work through
        /// the per-row lists instead.
        /// </summary>
        private Switch _switchExclusion;
        private Label coruseName;
        private Label courseTitle;
        private Label creditHours;
        private List<Label> _creditHoursLabelList = new List<Label>();
        private List<Label> _courseTitleLabelList = new List<Label>();
        private List<Label> _courseNameLabelList = new List<Label>();
        /// <summary>
        /// Holds the same Entry objects as _entriesList but is never swapped, so toggling can
        /// always reach the visible control to clear or disable it.
        /// </summary>
        private List<Entry> entrylist = new List<Entry>();
        /// <summary>
        /// Lets the result scroll happen only after the first successful calculation.
        /// </summary>
        private bool scrollingFlag = true;

        public GpaCalculatorView()
        {
           

            // fireAlert is subscribed before ConfigureData starts, so alerts the view model raises
            // while loading can be displayed.
            InitializeComponent();
            Analytics.TrackEvent($"GPACalculator-View");
            _gpacalculatorViewModel = new GpaCalculatorViewModel();
            BindingContext = _gpacalculatorViewModel;
            _gpacalculatorViewModel.fireAlert += (string title, string text) =>
            {
                DisplayAlert(title, text, Messages1.Accept);
            };
            // ConfigureData is async void, so the constructor returns before the data arrives and
            // the grid is filled in later.
            ConfigureData();
        }

        private async void ConfigureData()
        {
            try
            {
                // The three loads run one after another. If one throws, the later ones are
                // skipped: a failure before LoadScheduleItems completes leaves _schedule null and
                // shows the no-courses layout, while a failure in GetCurrentTerm still builds the
                // course grid.
                gpa.Text = await _gpacalculatorViewModel.GetGpa();
                _schedule = await _gpacalculatorViewModel.LoadScheduleItems();
                currentterm.Text = await _gpacalculatorViewModel.GetCurrentTerm();
            }
            catch(Exception exc)
            {
                Crashes.TrackError(exc);
                await DisplayAlert(Messages.Error, Messages1.ServiceNotAvailable, Messages1.Accept);
            }
            
            if (_schedule != null)
            {
                var scheduleList = _schedule;
                var list = new List<string>();
                for (var i = 0; i < scheduleList.Count; i++)
                {
                    // Keeps only the first row for each TERM-CRN key. For example, rows T1-100,
                    // T1-100 and T1-200 give two rows.
                    if (i == 0 || list.IndexOf(scheduleList[i].TERM + "-" + scheduleList[i].CRN) == -1)
                    {
                        distinctList.Add(scheduleList[i]);
                        list.Add(scheduleList[i].TERM + "-" + scheduleList[i].CRN);
                    }
                }

                // Rows are built from distinctList rather than _schedule, so the grid indexes
                // match what OnCalcButtonClicked reads.
                CreateGrid(currentScheduleGrid, distinctList);
            }
            else
            {
                CreateGrids(currentScheduleGrid);
            }
        }

        /// <summary>
        /// Replaces the grid's row definitions with one auto-height row per course. Row i then gets
        /// the course at column 5, the title at 4, credit hours at 3, the grade entry at 2 and the
        /// switch spanning columns 0 and 1. Each control is appended to its list as it is made,
        /// which keeps the indexes aligned.
        /// </summary>
        private Grid CreateGrid(Grid grid, List<Schedule> list)
        {
            //Setup rows for grid
            var rowDefinitions = new RowDefinitionCollection();
            for (var i = 0; i < list.Count; i++)
            {
                rowDefinitions.Add(new RowDefinition {Height = GridLength.Auto});
            }

            grid.RowDefinitions = rowDefinitions;
            //End setup rows
            for (var i = 0; i < list.Count; i++)
            {
                coruseName = new Label
                {
                    TextColor = Color.FromHex("#B5CA02"),
                    FontSize = 12,
                    FontAttributes = FontAttributes.Bold,
                    
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.Fill,
                    XAlign = TextAlignment.Center,
                    YAlign = TextAlignment.Center,
                    BackgroundColor = Color.FromHex("#13FFFFFF"),
                    Text = list[i].COURSE
                };
                _courseNameLabelList.Add(coruseName);
                grid.Children.Add(coruseName, 5, i);

                courseTitle = new Label
                {
                    TextColor = Color.FromHex("#B5CA02"),
                    FontSize = 12,
                    FontAttributes = FontAttributes.Bold,
                    
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.Fill,
                    XAlign = TextAlignment.Center,
                    YAlign = TextAlignment.Center,
                    BackgroundColor = Color.FromHex("#13FFFFFF"),
                    Text = list[i].TITLE
                };
                _courseTitleLabelList.Add(courseTitle);
                grid.Children.Add(courseTitle, 4, i);

                creditHours = new Label
                {
                    TextColor = Color.FromHex("#B5CA02"),
                    FontSize = 12,
                    FontAttributes = FontAttributes.Bold,
                    
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.Fill,
                    XAlign = TextAlignment.Center,
                    YAlign = TextAlignment.Center,
                    BackgroundColor = Color.FromHex("#13FFFFFF"),
                    Text = list[i].CREDITHOURS
                };
                _creditHoursLabelList.Add(creditHours);
                grid.Children.Add(creditHours, 3, i);

                var entry = new Entry
                {
                    Placeholder = "0-100",
                    HorizontalTextAlignment = TextAlignment.Center,
                    PlaceholderColor = Color.DarkSlateGray,
                    Keyboard = Keyboard.Telephone,
                    TextColor = Color.White,
                    BackgroundColor = Color.FromHex("40ffffff")
                };
                // Allows two characters, or three when the text is exactly "100" or empty; an
                // overlong value loses its last character. For example, "456" becomes "45", "100"
                // stays and "1000" becomes "100". Setting entry.Text raises TextChanged again, so
                // longer text is trimmed one character per pass until it fits.
                entry.TextChanged += (sender, args) =>
                {
                    int length;
                    if (entry.Text == "100" || entry.Text == "")
                    {
                        length = 3;
                    }
                    else
                    {
                        length = 2;
                    }

                    var text = entry.Text;
                    if (text.Length > length)
                    {
                        text = text.Remove(text.Length - 1);
                        entry.Text = text;
                    }
                };

                // The same Entry goes into _entriesList, entrylist and
                // _entriesListSwitchedExclusion.
                _entriesList.Add(entry);
                entrylist.Add(entry);
                grid.Children.Add(entry, 2, i);

                _switchExclusion = new Switch()
                {
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Center
                };
     
                // Every switch shares one handler, which re-evaluates all rows rather than just
                // the toggled one.
                _switchExclusion.Toggled += SwitchExclusionToggled;

                _switchessList.Add(_switchExclusion);

                grid.Children.Add(_switchExclusion, 0, i);
                Grid.SetColumnSpan(_switchExclusion, 2);
                
                _entriesListSwitchedExclusion.Add(entry);
              
            }
            // Sets 40 per course, so five courses give a Height of 200.
            _gpacalculatorViewModel.Height = list.Count * 40;
            return grid;
        }

        /// <summary>
        /// Fallback when no schedule was loaded. It hides the step texts, the term and the semester
        /// frame, disables the calculate button, and adds a single label spanning six columns with
        /// the no-courses message.
        /// </summary>
        private Grid CreateGrids(Grid grid)
        {
            step1Text.IsVisible = false;
            step2Text.IsVisible = false;
            step3Text.IsVisible = false;
            CalcButton.IsEnabled = false;
            currentterm.IsVisible = false;
            SemesterFrame.IsVisible = false;

            var firstLabel = new Label
            {
                TextColor = Color.FromHex("#B5CA02"),
                FontSize = 11,
                FontAttributes = FontAttributes.Bold,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.Fill,
                BackgroundColor = Color.FromHex("#13FFFFFF"),
                HeightRequest = 40,
                Text = Messages1.NoCourses,
                XAlign = TextAlignment.Center,
                YAlign = TextAlignment.Center
            };
            Grid.SetColumnSpan(firstLabel, 6);
            grid.Children.Add(firstLabel);

            return grid;
        }

        /// <summary>
        /// Ignores which switch fired and rebuilds the state of every row. A toggled row gets a
        /// sentinel Entry with text "RemoveEntry" in _entriesList (one sentinel is shared by all
        /// rows in a call), and its visible entry is cleared and disabled with grey labels. An
        /// untoggled row gets its original Entry back, re-enabled, with green labels.
        /// </summary>
        public void SwitchExclusionToggled(object sender, ToggledEventArgs e)
        {
            var emptyEntry = new Entry();
            for (var i = 0; i < _switchessList.Count; ++i)
            {
                if (_switchessList[i].IsToggled)
                {
                    emptyEntry.Text = "RemoveEntry";
                    _entriesList[i] = emptyEntry;
                    // Clearing the visible entry means a row that is included again starts with an
                    // empty grade.
                    entrylist[i].Text = "";
                    entrylist[i].IsEnabled = false;
                    _courseTitleLabelList[i].TextColor = Color.LightGray;
                    _courseNameLabelList[i].TextColor = Color.LightGray;
                    _creditHoursLabelList[i].TextColor = Color.LightGray;
                }
                else
                {
                    entrylist[i].IsEnabled = true;
                    entrylist[i].TextColor = Color.White;
                    _entriesList[i] = _entriesListSwitchedExclusion[i];
                    _courseTitleLabelList[i].TextColor = Color.FromHex("#B5CA02");
                    _courseNameLabelList[i].TextColor = Color.FromHex("#B5CA02");
                    _creditHoursLabelList[i].TextColor = Color.FromHex("#B5CA02");
                }
            }
        }

        /// <summary>
        /// Walks distinctList, checking each row's text (sentinel included) with IsEntryCorrect.
        /// The first failing row stops the loop with correctInput false. Each other row that does
        /// not hold the sentinel becomes a CalculateGPAInputModel with its grade, CRN and
        /// TERM_CODE.
        /// </summary>
        private async void OnCalcButtonClicked(object sender, EventArgs eventArgs)
        {
            var courses = new List<CalculateGPAInputModel>();
            bool correctInput = true;
            for (var i = 0; i < distinctList.Count; i++)
            {
                CalculateGPAInputModel tmpModel = new CalculateGPAInputModel();
                correctInput = _gpacalculatorViewModel.IsEntryCorrect(_entriesList[i].Text);
                if (!correctInput)
                {
                    break;
                }
                if (_entriesList[i].Text != "RemoveEntry")
                {
                    tmpModel.CourseGrade = _entriesList[i].Text;
                    tmpModel.CourseCRN = distinctList[i].CRN;
                    tmpModel.TermCode = distinctList[i].TERM_CODE;
                    courses.Add(tmpModel);
                }
           }

            if (correctInput)
            {
                try
                {
                    // If every row is excluded, courses is empty, and that case is reported
                    // instead of calling the view model.
                    if (courses.Count != 0)
                    {
                        _gpacalculatorViewModel.IsLoading = true;
                        predictedgpa.Text = await _gpacalculatorViewModel.CalculatGpa(courses);
                        if (scrollingFlag == true)
                        {
                            scrollingFlag = false;
                            // The offset grows by 25 per row, so eight rows scroll to y = 200.
                            // Clearing scrollingFlag first means this happens only once.
                            await scrollview.ScrollToAsync(0, 25 * _switchessList.Count, true);
                        }
                        _gpacalculatorViewModel.IsLoading = false;
                    }
                    else
                    {
                        predictedgpa.Text = "";
                        await DisplayAlert(Messages.Error, Messages1.CantExcludeAllCourses, Messages1.Accept);
                    }
                }
                catch (Exception exc)
                {
                    Crashes.TrackError(exc);
                    // Resets the loading state here too, because the exception skips the reset
                    // after the calculation.
                    _gpacalculatorViewModel.IsLoading = false;
                    await DisplayAlert(Messages.Error, Messages.NetworkError, Messages1.Accept);
                }
            }
            else
            {
                predictedgpa.Text = "";
                await DisplayAlert(Messages.Error, Messages1.CheckGradesEntry, Messages1.Accept);
            }
        }
    }
}
