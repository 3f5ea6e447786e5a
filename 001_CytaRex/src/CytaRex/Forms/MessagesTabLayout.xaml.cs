/*
 * Builds a tabbed page with two MassagesInboxView tabs, "Sent" then "Inbox", and opens on the
 * "Inbox" tab. Its toolbar handler pushes a third view built with "arch".
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CytaRex.Forms
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MessagesTabLayout : TabbedPage
    {
        public MessagesTabLayout()
        {
            InitializeComponent();
            MassagesInboxView tabTask1 = new MassagesInboxView("Sent") { Title = "الرسائل المرسلة", Icon = "inbox_details_icon" };
            Children.Add(tabTask1);
            MassagesInboxView tabTask2 = new MassagesInboxView("Inbox") { Title = "صندوق الرسائل", Icon = "inbox_solid_icon.png" };
            Children.Add(tabTask2);
            // Index 1 is the second tab added, "Inbox", so reordering the Add calls changes the
            // starting tab.
            CurrentPage = Children[1];
        }

        private void ToolbarItem_Clicked(object sender, EventArgs e)
        {
            // Pushes onto the navigation of XamarinApplication.MDPage.Detail, not this page, and
            // does not await it.
            XamarinApplication.MDPage.Detail.Navigation.PushAsync(new MassagesInboxView("arch"));
        }
    }
}
