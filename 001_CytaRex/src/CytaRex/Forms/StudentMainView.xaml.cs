/*
 * Drives a student home page: the constructor creates the view model, adds a notification toolbar
 * button whose icon follows the view model's unread count, and starts an async load of up to three
 * news items, today's schedule and the GPA. Tap handlers log an analytics event and push a new
 * page onto the shared master-detail navigation stack. OnAppearing clears the news tap guard and
 * calls the view model's getUnReadCount, and the hardware back button is consumed on this page.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using PELDADOR.Models;
using System.Collections.ObjectModel;
using System.Net.NetworkInformation;
using Microsoft.AppCenter.Analytics;
using CytaRex.Localization;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using Microsoft.AppCenter.Crashes;

namespace CytaRex.Forms
{
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class StudentMainView : ContentPage
    {
    StudentHomeViewModel studentHomeViewModel;
    /// <summary>
    /// Static, so every load of any instance of this page replaces it with a fresh collection of
    /// that load's classes.
    /// </summary>
    public static ObservableCollection<Schedule> TodayClasses { get; set; }
    ActivityIndicator activityIndicator = new ActivityIndicator();
    /// <summary>
    /// Guards NewsTapped so repeated taps push only one news list; OnAppearing clears it when the
    /// page shows again.
    /// </summary>
    bool newsOpened;

    public StudentMainView()
    {
      InitializeComponent();
      Analytics.TrackEvent("Student-Home", null);
      studentHomeViewModel = new StudentHomeViewModel();
      BindingContext = studentHomeViewModel;

      var notificationIndicator = new ToolbarItem
      {
        Text = "Notification",
        Icon = "notifications_button.png",
        Command = new Command(ToolbarItem_Clicked)
      };

      this.ToolbarItems.Add(notificationIndicator);
      AutomationProperties.SetIsInAccessibleTree(notificationIndicator, true);
      AutomationProperties.SetName(notificationIndicator, LocalStudentMain.LBLNotificationCenter);

      // Sets the icon each time the view model reports a count: any positive count shows the
      // alternate icon, while zero or less restores the default one.
      studentHomeViewModel.showNotificationIndicator += (int unRedMsgs) =>
      {
        if (unRedMsgs > 0)
        {
          notificationIndicator.Icon = "notifications_button1.png";
        }
        else
        {
          notificationIndicator.Icon = "notifications_button.png";
        }
      };

      studentHomeViewModel.fireAlert += (string title, string text) =>
      {
        DisplayAlert(title, text, Messages1.Accept);
      };
      // Not awaited, so the constructor returns while news, schedule and GPA are still loading.
      configureData();
    }

    private async void configureData()
    {
      List<News> posts = await studentHomeViewModel.GetNews();
      // Only indexes 0, 1 and 2 have label and image slots, so extra posts are skipped and a
      // shorter list leaves the later slots untouched.
      for (int i = 0; i < posts.Count; i++)
      {
        if (i == 0)
        {
          lbl.Text = posts[i].title;
          // A null or relative image string fails TryCreate and gives a null source rather than
          // throwing.
          newsImg.Source = (Uri.TryCreate(posts[i].image, UriKind.Absolute, out var imgUri) ? ImageSource.FromUri(imgUri) : null);
          AutomationProperties.SetIsInAccessibleTree(activityIndicator, true);
          AutomationProperties.SetName(activityIndicator, posts[0].title);
        }
        else if (i == 1)
        {
          lbl1.Text = posts[i].title;
          newsImg1.Source = (Uri.TryCreate(posts[i].image, UriKind.Absolute, out var imgUri) ? ImageSource.FromUri(imgUri) : null);
          AutomationProperties.SetIsInAccessibleTree(activityIndicator, true);
          AutomationProperties.SetName(activityIndicator, posts[1].title);
        }
        else if (i == 2)
        {
          lbl2.Text = posts[i].title;
          newsImg2.Source = (Uri.TryCreate(posts[i].image, UriKind.Absolute, out var imgUri) ? ImageSource.FromUri(imgUri) : null);
          AutomationProperties.SetIsInAccessibleTree(activityIndicator, true);
          AutomationProperties.SetName(activityIndicator, posts[2].title);
        }
      }

      List<Schedule> currentCourses = await studentHomeViewModel.GetTodaySchedule();
      TodayClasses = new ObservableCollection<Schedule>();
      try
      {
        // Only the first entry is checked, so a list whose first COURSE is null is handled the
        // same as an empty list and shows the empty-state view.
        if (currentCourses.Count > 0 && currentCourses[0].COURSE != null)
        {
          for (int cIndex = 0; cIndex < currentCourses.Count; cIndex++)
          {
            TodayClasses.Add(currentCourses[cIndex]);
          }
          EmptySchedule.IsVisible = false;
          scheduleGrid.IsVisible = true;
        }
        else
        {
          EmptySchedule.IsVisible = true;
          scheduleGrid.IsVisible = false;
        }
        // The GPA is fetched inside the try, so a failure here or in the schedule step reaches the
        // catch, which only reveals the empty-state view and leaves scheduleGrid as it was.
        gpa.Text = await studentHomeViewModel.GetGPA();
      }
      catch (Exception ex)
      {
        EmptySchedule.IsVisible = true;
      }
    }

    protected override void OnAppearing()
    {
      newsOpened = false;
      studentHomeViewModel.getUnReadCount();
    }

    private void TestResults_OnTapped(object sender, EventArgs e)
        {
          Analytics.TrackEvent("Student-Home-Transcript-Action", null);
          XamarinApplication.MDPage.Detail.Navigation.PushAsync(new TranscriptView());
        }

        private void IdOnTapped(object sender, EventArgs e)
        {
          Analytics.TrackEvent("Student-Home-StudentCard-Action", null);
          XamarinApplication.MDPage.Detail.Navigation.PushAsync(new PELDADOR.Forms.StudentCardView());
    }

    private void NewsTapped(object sender, EventArgs e)
    {
      if (!newsOpened)
      {
        Analytics.TrackEvent("Student-Home-News-Action", null);
        NewsListView newsListView = new NewsListView(new NewsDetailsView());
        XamarinApplication.MDPage.Detail.Navigation.PushAsync(newsListView);
        newsOpened = true;
      }
    }

    private void ToolbarItem_Clicked(object sender, EventArgs args)
    {
      XamarinApplication.MDPage.Detail.Navigation.PushAsync(new NotificationCenterView());
    }

    protected override bool OnBackButtonPressed()
    {
      // Returning true consumes the hardware back press, so back cannot leave this page.
      return true;
    }
    
    private void ToolbarItem_Clicked()
    {
      XamarinApplication.MDPage.Detail.Navigation.PushAsync(new NotificationCenterView());
    }

    private void SendMessage_Clicked(object sender, EventArgs e)
    {
        Analytics.TrackEvent("Student-Home-SendMessageToDoctor-Action", null);
        // The tapped button's BindingContext is cast to the Schedule row it belongs to, and that
        // row seeds the message view model.
        SendDoctorMessage sendDoctorMessage = new SendDoctorMessage(new SendMsgViewModel((Schedule)((Button)sender).BindingContext));
        XamarinApplication.MDPage.Detail.Navigation.PushAsync(sendDoctorMessage);
    }



    private async void FindDirection_Clicked(object sender, EventArgs e)
    {
      var bUILDING_LOCATION = ((Schedule)((Button)sender).BindingContext).BUILDING_LOCATION;


      // Null, empty and a single space count as no link; any other text, including other
      // whitespace, is handed to the browser.
      if (bUILDING_LOCATION !="" && bUILDING_LOCATION != null && bUILDING_LOCATION != " ")
      {
        await Browser.OpenAsync(bUILDING_LOCATION, BrowserLaunchMode.SystemPreferred);
      }
      else
      {
        // Runs when the row has no usable location; the alert is not awaited.
        DisplayAlert("", "لايوجد رابط متاح لموقع القاعة" , "إلغاء");
      }
    }
  }
}
