/*
 * Drives a multi-step wizard page for submitting a new entry, plus a follow-up tab that lists
 * earlier entries. The constructor creates the view model and wires its events to handlers. The
 * view model publishes branch, main-KPI and sub-KPI lists, and the page turns each list into
 * tappable rows whose selection is sent back through the view model's select methods. The Next
 * button asks the view model to validate the current step, and the page advances only when the
 * view model raises GoToNextEvent. Photos from the gallery or camera are resized, Base64-encoded
 * and stored on the view model before SendBtn triggers addNewRasd.
 */
using PELDADOR;
using PELDADOR.Forms;
using PELDADOR.Models;
using Microsoft.AppCenter.Analytics;
using CytaRex;
using CytaRex.Localization;
using Plugin.Geolocator;
using Plugin.Connectivity;
using Plugin.DeviceInfo;
using System;
using System.Collections.Generic;
using System.IO;
using Xamarin.Essentials;
using Xamarin.Forms;
using Plugin.Media;
using Plugin.Media.Abstractions;
using XLabs.Forms.Controls;
using Grid = Xamarin.Forms.Grid;

namespace PELDADOR.Forms
{
    public partial class MarsdView : ContentPage
    {

        /// <summary>
        /// Created in the constructor and used as the binding context; it owns the selection
        /// indexes and data lists that the rows on this page reflect.
        /// </summary>
        private MarsdViewModel marsadViewModel;
        /// <summary>
        /// Zero-based index of the visible child of the wizard layout; GoToNext, GoToPrevious and
        /// the reset handler are the only code that changes it.
        /// </summary>
        private int stepIndex;
        /// <summary>
        /// Index of the last tapped main-KPI row, passed along when the sub-KPI list is rebuilt.
        /// </summary>
        private int selectedCategory;
        /// <summary>
        /// Supplied by the caller and used only by the two photo handlers to shrink image bytes
        /// before encoding.
        /// </summary>
        private IImageResizerInterface imageResizerInterface;

        public MarsdView(IImageResizerInterface imageResizerInterface)
        {
            // The named controls used below exist only after InitializeComponent has run.
            InitializeComponent();
            Analytics.TrackEvent("Marsad-View");
            marsadViewModel = new MarsdViewModel();
            // The handlers are attached before the view model becomes the binding context, so
            // every event it raises from then on reaches the page.
            bindViewModel();
            BindingContext = marsadViewModel;
            this.imageResizerInterface = imageResizerInterface;
        }

        private void bindViewModel()
        {
            // Each data-changed event rebuilds its row list from scratch with the view model's
            // current list.
            marsadViewModel.BranchesDataChangedEvent += () =>
            {
                List<Table> dataSource = marsadViewModel.branches;
                FillBranchesList(dataSource, BranchesList);

            };
            marsadViewModel.MainKPIDataChangedEvent += () =>
            {
                List<Table> dataSource = marsadViewModel.mainKPIs;
                FillCategoriesList(dataSource, categoriesContainer);
            };
            marsadViewModel.SubKPIDataChangedEvent += () =>
            {
                List<Table> dataSource = marsadViewModel.subKPIs;
                // selectedCategory holds the main-KPI row tapped most recently, so the rebuilt
                // activity list belongs to that category.
                FillActivityList(dataSource, ActivitiesContainer, selectedCategory);
            };
            marsadViewModel.MarsadAddedEvent += () =>
            {
            };
            // Returns the photo area to its empty state by hiding the preview and showing the
            // upload controls.
            marsadViewModel.clearData += () =>
            {
                ImageCntnr.IsVisible = false;
                UploadCntnr.IsVisible = true;
            };
            marsadViewModel.fireAlert += (title, alert) =>
            {
                DisplayAlert(title, alert, Messages1.Accept);

            };
            // Puts the wizard back to its first step and clears every check mark. The casts expect
            // each child of the three row containers to be a row built by the Fill methods, where
            // child 2 is the check-box grid and its child 1 is the fill image.
            marsadViewModel.resetEvent += () =>
            {
                for (int i = 0; i < wizard.Children.Count; i++)
                {
                    wizard.Children[i].IsVisible = false;
                }
                wizard.Children[0].IsVisible = true;
                prevBtn.IsVisible = false;
                SendBtn.IsVisible = false;
                nxtBtn.IsVisible = true;
                stepIndex = 0;
                for (int i = 0; i < BranchesList.Children.Count; i++)
                {
                    (((BranchesList.Children[i] as StackLayout).Children[2] as Grid).Children[1]).IsVisible = false;
                }
                for (int i = 0; i < categoriesContainer.Children.Count; i++)
                {
                    (((categoriesContainer.Children[i] as StackLayout).Children[2] as Grid).Children[1]).IsVisible = false;
                }
                for (int i = 0; i < ActivitiesContainer.Children.Count; i++)
                {
                    (((ActivitiesContainer.Children[i] as StackLayout).Children[2] as Grid).Children[1]).IsVisible = false;
                }
            };
            marsadViewModel.MarsadHistoryDataChangedEvent += () =>
            {
                // The label is set here as well as in Tab_OnClickedFollow, so it stays correct
                // when the history arrives later than the tab switch.
                Requests.ItemsSource = marsadViewModel.history;
                if (marsadViewModel.history == null || marsadViewModel.history.Count <= 0)
                {
                    NoResultLabel.IsVisible = true;
                }
                else
                {
                    NoResultLabel.IsVisible = false;
                }
            };
            // The only route to GoToNext; nxtBtn_OnTapped just asks the view model, and that
            // request ends up here.
            marsadViewModel.GoToNextEvent += () =>
            {

                GoToNext();
            };
        }

        /// <summary>
        /// Builds one horizontal row per item, made of four children in fixed order: name label,
        /// image, check-box grid, and a hidden label holding the row's zero-based position. The
        /// choose handlers read child 3 to get the position and child 2's second image to show the
        /// check mark. A null list leaves the container empty.
        /// </summary>
        public void FillBranchesList(List<Table> dataTable, StackLayout containerLayout)
        {
            containerLayout.Children.Clear();
            if (dataTable != null)
            {
                int index = 0;
                foreach (Table dr in dataTable)
                {
                    StackLayout category = new StackLayout();
                    category.HorizontalOptions = LayoutOptions.End;
                    category.Orientation = StackOrientation.Horizontal;
                    category.GestureRecognizers.Add(new TapGestureRecognizer(chooseBranch));
                    category.Children.Add(new ExtendedLabel
                    {
                        Text = dr.BrancheNameAr,
                        HeightRequest = 30,
                        FontName = "DroidKufi-Regular.ttf",
                        FontFamily = "Droid Arabic Kufi",
                        XAlign = Xamarin.Forms.TextAlignment.End,
                        YAlign = Xamarin.Forms.TextAlignment.Center,
                        VerticalOptions = LayoutOptions.Center,
                        Style = Resources["FormLabel"] as Style

                    });
                    category.Children.Add(new Image
                    {
                        Source = dr.IMG_NAME,
                        WidthRequest = 100,
                    });
                    category.Children.Add(new Grid()
                    {
                        WidthRequest = 25,
                        HeightRequest = 25,

                        Children ={
                          new Image { Source = "form_chkbox.png", WidthRequest = 25},
                          new Image
                          {
                            Source = "form_chkfill.png",
                              IsVisible = false ,

                            WidthRequest = 23,
                            HorizontalOptions = LayoutOptions.Center,
                            VerticalOptions = LayoutOptions.Center,
                            }
                        }

                    });
                    // The hidden label is how a tap handler learns which row was tapped: it parses
                    // this text back to an int.
                    category.Children.Add(new Label
                    {
                        IsVisible = false,
                        Text = index.ToString(),
                    });
                    containerLayout.Children.Add(category);
                    index = index + 1;
                }

            }

        }
        /// <summary>
        /// Same row layout as FillBranchesList, but filled with main-KPI names and tap handling
        /// done by chooseCategory.
        /// </summary>
        public void FillCategoriesList(List<Table> dataTable, StackLayout containerLayout)
        {
            containerLayout.Children.Clear();
            if (dataTable != null)
            {
                int index = 0;
                foreach (Table dr in dataTable)
                {
                    StackLayout category = new StackLayout();
                    category.HorizontalOptions = LayoutOptions.End;
                    category.Orientation = StackOrientation.Horizontal;
                    category.GestureRecognizers.Add(new TapGestureRecognizer(chooseCategory));
                    category.Children.Add(new ExtendedLabel
                    {
                        Text = dr.MainKpiName,
                        HeightRequest = 30,
                        FontName = "DroidKufi-Regular.ttf",
                        FontFamily = "Droid Arabic Kufi",
                        XAlign = Xamarin.Forms.TextAlignment.End,
                        YAlign = Xamarin.Forms.TextAlignment.Center,
                        VerticalOptions = LayoutOptions.Center,
                        Style = Resources["FormLabel"] as Style
                    });
                    category.Children.Add(new Image
                    {
                        Source = dr.IMG_NAME,
                        WidthRequest = 100,
                    });
                    category.Children.Add(new Grid()
                    {
                        WidthRequest = 25,
                        HeightRequest = 25,

                        Children ={
                          new Image { Source = "form_chkbox.png", WidthRequest = 25},
                          new Image
                          {
                            Source = "form_chkfill.png",
                              IsVisible = false ,

                            WidthRequest = 23,
                            HorizontalOptions = LayoutOptions.Center,
                            VerticalOptions = LayoutOptions.Center,
                            }
                        }

                    });
                    category.Children.Add(new Label
                    {
                        IsVisible = false,
                        Text = index.ToString(),
                    });
                    containerLayout.Children.Add(category);
                    index = index + 1;
                }

            }

        }
        /// <summary>
        /// Same row layout as FillBranchesList, but filled with sub-KPI names and tap handling done
        /// by chooseActivity.
        /// </summary>
        public void FillActivityList(List<Table> dataTable, StackLayout containerLayout, int groupIndex)
        {
            containerLayout.Children.Clear();
            if (dataTable != null)
            {
                int index = 0;
                foreach (Table dr in dataTable)
                {
                    StackLayout category = new StackLayout();
                    category.HorizontalOptions = LayoutOptions.End;
                    category.Orientation = StackOrientation.Horizontal;
                    category.GestureRecognizers.Add(new TapGestureRecognizer(chooseActivity));
                    category.Children.Add(new ExtendedLabel
                    {
                        Text = dr.SubKpiName,
                        HeightRequest = 30,
                        FontName = "DroidKufi-Regular.ttf",
                        FontFamily = "Droid Arabic Kufi",
                        XAlign = Xamarin.Forms.TextAlignment.End,
                        YAlign = Xamarin.Forms.TextAlignment.Center,
                        VerticalOptions = LayoutOptions.Center,
                        Style = Resources["FormLabel"] as Style
                    });
                    category.Children.Add(new Image
                    {
                        Source = dr.IMG_NAME,
                        WidthRequest = 100,
                    });
                    category.Children.Add(new Grid()
                    {
                        WidthRequest = 25,
                        HeightRequest = 25,

                        Children ={
                          new Image { Source = "form_chkbox.png", WidthRequest = 25},
                          new Image
                          {
                            Source = "form_chkfill.png",
                              IsVisible = false ,

                            WidthRequest = 23,
                            HorizontalOptions = LayoutOptions.Center,
                            VerticalOptions = LayoutOptions.Center,
                            }
                        }

                    });
                    category.Children.Add(new Label
                    {
                        IsVisible = false,
                        Text = index.ToString(),
                    });
                    containerLayout.Children.Add(category);
                    index = index + 1;
                }

            }

        }
        /// <summary>
        /// Single selection. Every other row's check mark is hidden. If the tapped row differs from
        /// the view model's selected index, the view model is told and the row's mark is flipped.
        /// Example: row 1 is selected and row 2 is tapped, so rows 0 and 1 are cleared,
        /// selectBranchAtIndex(2) runs, and row 2's mark shows. Tapping the already selected row
        /// changes nothing.
        /// </summary>
        void chooseBranch(View view)
        {
            var stackLayout = (StackLayout)view;
            // Child 3 is the hidden index label that FillBranchesList adds.
            int index = int.Parse((stackLayout.Children[3] as Label).Text);
            for (int i = 0; i < BranchesList.Children.Count; i++)
            {
                if (i != index)
                {
                    (((BranchesList.Children[i] as StackLayout).Children[2] as Grid).Children[1]).IsVisible = false;
                }
            }
            if (index != marsadViewModel.selectedBranchIndex)
            {
                marsadViewModel.selectBranchAtIndex(index);

                ((stackLayout.Children[2] as Grid).Children[1]).IsVisible = !((stackLayout.Children[2] as Grid).Children[1]).IsVisible;
            }
        }
        /// <summary>
        /// Works like chooseBranch, but also stores the index in selectedCategory, which the
        /// sub-KPI handler uses later.
        /// </summary>
        void chooseCategory(View view)
        {
            var stackLayout = (StackLayout)view;
            selectedCategory = int.Parse((stackLayout.Children[3] as Label).Text);
            for (int i = 0; i < categoriesContainer.Children.Count; i++)
            {
                if (i != selectedCategory)
                {
                    (((categoriesContainer.Children[i] as StackLayout).Children[2] as Grid).Children[1]).IsVisible = false;
                }
            }
            if (selectedCategory != marsadViewModel.selectedMainKPIIndex)
            {
                marsadViewModel.selectMainKPIAtIndex(selectedCategory);

                ((stackLayout.Children[2] as Grid).Children[1]).IsVisible = !((stackLayout.Children[2] as Grid).Children[1]).IsVisible;
            }
        }
        /// <summary>
        /// Works like chooseBranch for the activity rows, compared against the view model's
        /// selected sub-KPI index.
        /// </summary>
        void chooseActivity(View view)
        {
            var stackLayout = (StackLayout)view;
            int index = int.Parse((stackLayout.Children[3] as Label).Text);
            for (int i = 0; i < ActivitiesContainer.Children.Count; i++)
            {
                if (i != index)
                {
                    (((ActivitiesContainer.Children[i] as StackLayout).Children[2] as Grid).Children[1]).IsVisible = false;
                }
            }
            if (index != marsadViewModel.selectedSubKPIIndex)
            {
                marsadViewModel.selectSubKPIAtIndex(index);
                ((stackLayout.Children[2] as Grid).Children[1]).IsVisible = !((stackLayout.Children[2] as Grid).Children[1]).IsVisible;
            }
        }

        private void prevBtn_OnTapped(object sender, EventArgs e)
        {
            GoToPrevious();
        }

        /// <summary>
        /// Does not move the wizard itself; the view model decides whether the step at stepIndex
        /// may advance.
        /// </summary>
        private void nxtBtn_OnTapped(object sender, EventArgs e)
        {
            marsadViewModel.GoToNextFromStepIndex(stepIndex);
        }

        /// <summary>
        /// Moves back one step. Example: from step 5, step 4 becomes visible, Send is hidden and
        /// Next shown again; from step 1, step 0 becomes visible and Previous is hidden.
        /// </summary>
        void GoToPrevious()
        {
            wizard.Children[stepIndex].IsVisible = false;
            wizard.Children[stepIndex - 1].IsVisible = true;
            stepIndex = stepIndex - 1;
            if (stepIndex < 5)
            {
                SendBtn.IsVisible = false;
                nxtBtn.IsVisible = true;
            }
            if (stepIndex < 1)
            {
                prevBtn.IsVisible = false;
            }
        }
        /// <summary>
        /// Moves forward one step. Previous appears once past step 0. On reaching step 5 (for
        /// example coming from step 4), Next is replaced by Send, so step 5 is where the entry is
        /// sent.
        /// </summary>
        void GoToNext()
        {
            wizard.Children[stepIndex].IsVisible = false;
            wizard.Children[stepIndex + 1].IsVisible = true;
            stepIndex = stepIndex + 1;
            if (stepIndex > 0)
            {
                prevBtn.IsVisible = true;
            }
            if (stepIndex > 4)
            {
                nxtBtn.IsVisible = false;
                SendBtn.IsVisible = true;
            }
        }

        private void SendBtn_OnTapped(object sender, EventArgs e)
        {
            // Submitting is left to the view model; the page only reacts to the events it raises
            // afterwards, such as clearData and resetEvent.
            marsadViewModel.addNewRasd();
        }

        /// <summary>
        /// A cancelled picker yields null, which leaves the page unchanged.
        /// </summary>
        private async void uploadBtn_OnTapped(object sender, EventArgs e)
        {
            MediaFile file = await CrossMedia.Current.PickPhotoAsync();
            if (file == null)
                return;
            Stream stream = file.GetStream();
            // The bytes are read from their own stream, while the stream taken on the line above
            // feeds the preview image.
            byte[] resizedbuf = ReadToEnd(file.GetStream());

            // The resized bytes, with 400 and 400 passed to the resizer, are Base64-encoded; that
            // string is what fileTitle ends up holding.
            var bufString = System.Convert.ToBase64String(imageResizerInterface.ResizeImage(resizedbuf, 400, 400));
            marsadImage.Source = ImageSource.FromStream(() => stream);
            file.Dispose();
            ImageCntnr.IsVisible = true;
            UploadCntnr.IsVisible = false;
            marsadViewModel.fileTitle = bufString;
        }


        /// <summary>
        /// The camera path matches the gallery path, but first checks that a camera exists and
        /// photo capture is supported, and shows an alert if not.
        /// </summary>
        private async void captureBtn_OnTapped(object sender, EventArgs e)
        {
            if (!CrossMedia.Current.IsCameraAvailable || !CrossMedia.Current.IsTakePhotoSupported)
            {
                await DisplayAlert(LocalMarsd.LBLAlert, LocalMarsd.LBLNoCam, Messages1.Accept);
                return;
            }

            // The photo is saved under the given directory and file name, so each capture uses the
            // same name.
            MediaFile file = await CrossMedia.Current.TakePhotoAsync(new StoreCameraMediaOptions
            {
                Directory = "Sample",
                Name = "capturedImageMarsad.jpg"
            });

            if (file == null)
                return;
            byte[] resizedbuf;
            Stream stream = file.GetStream();
            resizedbuf = ReadToEnd(file.GetStream());
            var bufString = Convert.ToBase64String(imageResizerInterface.ResizeImage(resizedbuf, 400, 400));
            marsadViewModel.fileTitle = bufString;
            marsadImage.Source = ImageSource.FromStream(() => stream);
            ImageCntnr.IsVisible = true;
            UploadCntnr.IsVisible = false;
        }

        /// <summary>
        /// Clearing fileTitle drops the attached photo from the view model and brings back the
        /// upload controls.
        /// </summary>
        private void DeleteBtn_OnTapped(object sender, EventArgs e)
        {
            marsadViewModel.fileTitle = null;
            ImageCntnr.IsVisible = false;
            UploadCntnr.IsVisible = true;
        }

        /// <summary>
        /// Only warns: tapping the sub-KPI picker before a main KPI is chosen shows an alert with
        /// an empty title.
        /// </summary>
        private async void subKPIPickerTapped(object sender, EventArgs e)
        {
            if (marsadViewModel.selectedMainKPI == null)
            {
                await DisplayAlert("", LocalMarsd.LBLEnterType, Messages1.Accept);
            }
        }

        /// <summary>
        /// Reads a whole stream into an array sized exactly to its length. A seekable stream is
        /// read from position 0, and its old position is put back in the finally block even when
        /// reading throws.
        /// </summary>
        public static byte[] ReadToEnd(System.IO.Stream stream)
        {
            long originalPosition = 0;

            if (stream.CanSeek)
            {
                originalPosition = stream.Position;
                stream.Position = 0;
            }

            try
            {
                byte[] readBuffer = new byte[4096];

                int totalBytesRead = 0;
                int bytesRead;

                // Each Read fills the rest of the buffer; the loop ends when Read returns 0.
                while ((bytesRead = stream.Read(readBuffer, totalBytesRead, readBuffer.Length - totalBytesRead)) > 0)
                {
                    totalBytesRead += bytesRead;

                    // When the buffer is exactly full, one extra byte is read to tell end of
                    // stream from more data. If more data comes, the buffer doubles and that byte
                    // is kept. Example with 5000 bytes: 4096 are read, the probe returns byte
                    // 4097, the buffer grows to 8192, and the last 903 bytes follow for a total of
                    // 5000.
                    if (totalBytesRead == readBuffer.Length)
                    {
                        int nextByte = stream.ReadByte();
                        if (nextByte != -1)
                        {
                            byte[] temp = new byte[readBuffer.Length * 2];
                            Buffer.BlockCopy(readBuffer, 0, temp, 0, readBuffer.Length);
                            Buffer.SetByte(temp, totalBytesRead, (byte)nextByte);
                            readBuffer = temp;
                            totalBytesRead++;
                        }
                    }
                }

                // The result is trimmed to the bytes read: an empty stream gives an empty array,
                // while a stream of exactly 4096 bytes returns the read buffer itself with no
                // copy.
                byte[] buffer = readBuffer;
                if (readBuffer.Length != totalBytesRead)
                {
                    buffer = new byte[totalBytesRead];
                    Buffer.BlockCopy(readBuffer, 0, buffer, 0, totalBytesRead);
                }
                return buffer;
            }
            finally
            {
                if (stream.CanSeek)
                {
                    stream.Position = originalPosition;
                }
            }
        }

        void Info_OnTapped(object sender, EventArgs e)
        {
            Analytics.TrackEvent("Marsad-View-Info-Action");
            InfoPopup.IsVisible = true;
        }

        /// <summary>
        /// Only hides the info popup; nothing is awaited.
        /// </summary>
        private async void CancelBtn_OnTapped(object sender, EventArgs e)
        {
            InfoPopup.IsVisible = false;
        }

        /// <summary>
        /// Switches to the follow-up tab and asks the view model to load the history. The
        /// empty-result label is set from whatever history is there right after the call.
        /// </summary>
        void Tab_OnClickedFollow(object sender, EventArgs e)
        {
            Analytics.TrackEvent("Marsad-View-Open Follow up");
            FollowUpSelected.IsVisible = true;
            NewRequestSelected.IsVisible = false;
            RequestsList.IsVisible = true;
            NewRequestForm.IsVisible = false;
            marsadViewModel.getHistory();
            if (marsadViewModel.history == null || marsadViewModel.history.Count <= 0)
            {
                NoResultLabel.IsVisible = true;
            }
            else
            {
                NoResultLabel.IsVisible = false;
            }
        }

        /// <summary>
        /// Switches back to the entry form; the wizard keeps its current step and selections.
        /// </summary>
        void Tab_OnClickedNewReq(object sender, EventArgs e)
        {

            Analytics.TrackEvent("Marsad-View-Open Add New Rasd");
            FollowUpSelected.IsVisible = false;

            NewRequestSelected.IsVisible = true;
            RequestsList.IsVisible = false;
            NewRequestForm.IsVisible = true;
        }
    }
}
