using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using PELDADOR;
using PELDADOR.Models;
using CytaRex.ViewModels;
using Xamarin.Forms;
using static CytaRex.ViewModels.TranscriptViewModel;
using LocalTranscript = CytaRex.Localization.Academic.Student.LocalTranscript;
using Messages = CytaRex.Localization.Messages;
using Messages1 = CytaRex.Localization.Messages1;
using Analytics = Microsoft.AppCenter.Analytics.Analytics;

namespace CytaRex.Forms
{
    public partial class TranscriptView : ContentPage
    {
        private TranscriptViewModel transcriptViewModel;

        public TranscriptView()
        {
            this.InitializeComponent();
            Analytics.TrackEvent("Transcript-View");
            transcriptViewModel = new TranscriptViewModel() ;
            this.BindingContext = transcriptViewModel;

            transcriptViewModel.loadData += async delegate () {
                // Wraps the single selected term's courses in a one-entry dictionary keyed by that
                // term's text, so one-term and all-terms loads share the same rendering path.
                var listOfList = new Dictionary<string , List<StudentTranscript>> (){
                    [transcriptViewModel.StudentTransTerms[picker.SelectedIndex].TERM_TEXT] = transcriptViewModel.studentTranscript
                };
                await UpdateStacklayout(listOfList);
            };
            transcriptViewModel.loadDataDictionary += delegate () {
                UpdateStacklayout(transcriptViewModel.studentTranscriptDictionary);
            };
            transcriptViewModel.showLoadingEvent += text =>
            {
            };
            transcriptViewModel.dismissLoadingEvent += () =>
            {
            };

            this.transcriptViewModel.fireAlert +=(title, text) => DisplayAlert(title, text, CytaRex.Localization.Messages1.Accept);
            ConfigureDropdown();
        }

        async void ConfigureDropdown()
        {
            picker.Title = LocalTranscript.LBLTitle;
        }

        /// <summary>
        /// Rebuilds the whole transcript area from scratch; each dictionary entry becomes a term
        /// heading, a header row and a course table, in dictionary order.
        /// </summary>
        async Task UpdateStacklayout(Dictionary<string, List<StudentTranscript>> listOfList)
        {
            var stackLayout = TransLayout;
            // Clearing first keeps a repeated load from stacking a second copy of the tables under
            // the old ones.
            stackLayout.Children.Clear();
            foreach (KeyValuePair<string, List<StudentTranscript>> keyValuePair in listOfList)
            {
                var list = keyValuePair.Value;

                stackLayout.Children.Add(new Label()
                {
                    FontFamily = "Droid Arabic Kufi",
                    Text = keyValuePair.Key,
                    TextColor = Color.FromHex("#B5CA02"),
                    FontSize = 16,
                    Font = Font.Default,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.Center,
                    YAlign = TextAlignment.Center,
                    HeightRequest = 40
                });

                // These four star widths must stay equal to the ones in CreateGrid, or the header
                // captions and course cells will not line up. The total is 11 shares, so the
                // course name gets 5/11 of the width.
                var ColumnDefinitions = new ColumnDefinitionCollection();
                ColumnDefinitions.Add(new ColumnDefinition()
                {
                    Width = new GridLength(1.5, GridUnitType.Star)
                });
                ColumnDefinitions.Add(new ColumnDefinition()
                {
                    Width = new GridLength(2.5, GridUnitType.Star)
                });
                ColumnDefinitions.Add(new ColumnDefinition()
                {
                    Width = new GridLength(5, GridUnitType.Star)
                });
                ColumnDefinitions.Add(new ColumnDefinition()
                {
                    Width = new GridLength(2, GridUnitType.Star)
                });

                var RowDefinitions = new RowDefinitionCollection();
                RowDefinitions.Add(new RowDefinition()
                {
                    Height = GridLength.Auto
                });

                var grid = new Grid
                {
                    ColumnDefinitions = ColumnDefinitions,
                    RowDefinitions = RowDefinitions
                };

                //Create and add grid labels
                grid.Children.Add(CreateLabel(Messages.CourseCode), 3, 0);
                grid.Children.Add(CreateLabel(Messages.CourseName), 2, 0);
                grid.Children.Add(CreateLabel(Messages.Credits), 1, 0);
                grid.Children.Add(CreateLabel(LocalTranscript.LBLCSGrade), 0, 0);

                stackLayout.Children.Add(grid);

                stackLayout.Children.Add(CreateGrid(list));
            }
        }

        //This will create the table with the data that we fetched from the student transcript
        Grid CreateGrid(List<StudentTranscript> list)
        {
            var RowDefinitions = new RowDefinitionCollection();
            if (list.Count != 0)
            {
                RowDefinitions.Add(new RowDefinition()
                {
                    Height = GridLength.Auto
                });
            }

            for (int i = 0; i < list.Count; i++)
            {
                RowDefinitions.Add(new RowDefinition()
                {
                    Height = GridLength.Auto
                });
            }

            var ColumnDefinitions = new ColumnDefinitionCollection();
            ColumnDefinitions.Add(new ColumnDefinition()
            {
                Width = new GridLength(1.5, GridUnitType.Star)
            });
            ColumnDefinitions.Add(new ColumnDefinition()
            {
                Width = new GridLength(2.5, GridUnitType.Star)
            });
            ColumnDefinitions.Add(new ColumnDefinition()
            {
                Width = new GridLength(5, GridUnitType.Star)
            });
            ColumnDefinitions.Add(new ColumnDefinition()
            {
                Width = new GridLength(2, GridUnitType.Star)
            });

            // Create grid
            var grid = new Grid();
            grid.Children.Clear();
            grid.RowDefinitions = RowDefinitions;
            grid.ColumnDefinitions = ColumnDefinitions;

            // Create and add grid labels
            for (int i = 0; i < list.Count; i++)
            {
                // The course code is the only cell drawn in bold and accent colour, to mark where
                // each row starts.
                string courseCode = list[i].COURSE;
                grid.Children.Add(new Label()
                {
                    TextColor = Color.FromHex("#B5CA02"),
                    FontSize = 13,
                    FontAttributes = FontAttributes.Bold,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.Center,
                    Text = courseCode
                }, 3, i + 1);
                grid.Children.Add(CreateLabel(list[i].COURSE_TITLE), 2, i + 1);
                grid.Children.Add(CreateLabel(list[i].TOTAL_CREDIT_HOURS), 1, i + 1);
                grid.Children.Add(CreateLabel(list[i].GRDE_CODE), 0, i + 1);
            }

            return grid;
        }

        //Create one label with white text
        Label CreateLabel(string text)
        {
            return CreateLabel(text, Color.White);
        }

        //Create one label with text color
        Label CreateLabel(string text, Color color)
        {
            return new Label
            {
                TextColor = color,
                FontSize = 13,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.Center,
                Text = text
            };
        }

        void Picker_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            Analytics.TrackEvent("Transcript-View-GetTranscriptForTerm-Action");
            // The view model uses the picker's current index to load that term. The loadData
            // handler above reads the same index to label the result.
            transcriptViewModel.getTranscriptForTermAtIndex(picker.SelectedIndex);
        }
    }
}
