using System;
using System.CodeDom.Compiler;
using Xamarin.Forms;
using Microsoft.AppCenter.Analytics;
using Xamarin.Forms.Xaml;
using PELDADOR.Models;
using CytaRex.ViewModels;

namespace PELDADOR.Forms
{
    [XamlFilePath("Forms\\InboxDetailsView.xaml")]
    public class InboxDetailsView : ContentPage
    {
        public string msgId
        { get; set; }

        public string msgType
        { get; set; }

        private bool _isArchive;
        private bool _isSent;

        private CytaRex.IFormNavigation navigation;

        [GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private Xamarin.Forms.TapGestureRecognizer replyGesture;

        [GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private XLabs.Forms.Controls.ExtendedLabel replyButton;

        [GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private Xamarin.Forms.TapGestureRecognizer CopyTextMsgGesture;

        [GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private XLabs.Forms.Controls.ExtendedLabel titleLbl;

        [GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private Xamarin.Forms.Image msgImage1;

        [GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private CytaRex.CustomViews.AutoDetectedLabel msgLbl;

        [GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private Xamarin.Forms.StackLayout sender;

        [GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private XLabs.Forms.Controls.ExtendedLabel senderLbl;

        [GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private XLabs.Forms.Controls.ExtendedLabel LabelSender;

        [GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private Xamarin.Forms.StackLayout receiver;

        [GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private XLabs.Forms.Controls.ExtendedLabel receiverLbl;

        [GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private XLabs.Forms.Controls.ExtendedLabel dateLbl;

        [GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private Xamarin.Forms.StackLayout section;

        [GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private XLabs.Forms.Controls.ExtendedLabel sectionLbl;

        [GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private Xamarin.Forms.StackLayout subj;

        [GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private XLabs.Forms.Controls.ExtendedLabel courseLbl;

        public InboxDetailsView(Table detailsTable, bool IsArchive, bool IsSent)
        {
            InboxViewModel viewModel = new InboxViewModel();
            
            InitializeComponent();

            _isArchive = IsArchive;
            _isSent = IsSent;
            commonInit(detailsTable);

            CytaRex.XamarinApplication.s.refreshMsgCounter(detailsTable.Status);
            
            // To get message information if reply or not
            viewModel.getmsginfoRply(detailsTable);
        }

        public InboxDetailsView(Table detailsTable, CytaRex.IFormNavigation navigation)
        {
            InitializeComponent();
            Analytics.TrackEvent("InboxDetails-View");
            commonInit(detailsTable);

            this.navigation = navigation;
        }

        void commonInit(Table detailsTable)
        {
            if (_isArchive )
            {
                replyButton.IsVisible = false;
            }

            if(_isSent)
            {
                replyButton.IsVisible = false;
                sender.IsVisible = false;
                receiver.IsVisible = true;
            }

            if(detailsTable.Msg_Type == "P" || detailsTable.IsSectionMsg)
            {
                replyButton.IsVisible = false;
                sender.IsVisible = false; 
                section.IsVisible = false;
                subj.IsVisible = false;
            }

            titleLbl.Text = detailsTable.MSG;
            msgLbl.Text = detailsTable.MSG;
            senderLbl.Text = detailsTable.SENDER_NAME;
            receiverLbl.Text = detailsTable.Recipient_Name;
            if (string.IsNullOrEmpty(detailsTable.Recipient_Name))
            {
                receiver.IsVisible = false;
            }
            else
            {
                receiver.IsVisible = true;
            }
            
            dateLbl.Text = detailsTable.Sent_Date;
            sectionLbl.Text = detailsTable.SECTION;
            courseLbl.Text = detailsTable.COURSE;
            msgId = detailsTable.Msg_ID.ToString() ?? "";
            msgType = detailsTable.Msg_Type;

            if (CytaRex.UserHelper.sharedHelper().userType == 3)
            {
                LabelSender.Text = CytaRex.Localization.LocalInboxDetails.LBLDr;
            }
            else if (CytaRex.UserHelper.sharedHelper().userType == 2)
            {
                LabelSender.Text = CytaRex.Localization.LocalInboxDetails.LBLStd;
            }
            else
            {
                LabelSender.Text = CytaRex.Localization.LocalInboxDetails.LBLSender;
            }
        }

        private void SendReply_OnTapped(object sender, EventArgs e)
        {
            Analytics.TrackEvent("InboxDetails-View-Reply-Action");
            
            CytaRex.SendDoctorMessage sendDoctorMessage = new CytaRex.SendDoctorMessage( new CytaRex.SendMsgViewModel(null){isReply = true, msgId = msgId, msgType = msgType});
            if (navigation != null)
            {
                navigation.PushForm(sendDoctorMessage);
            }
            else
            {
                CytaRex.XamarinApplication.MDPage.Detail.Navigation.PushAsync(sendDoctorMessage);
            }
        }

        private void CopyTextMsg(object sender, EventArgs e)
        {
            string str = ((Label)sender).Text;
            Xamarin.Forms.DependencyService.Get<CytaRex.Interfaces.ICopyClipBoard>().CopyToClipboard(str);
        }

        [GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private void InitializeComponent()
        {
            this.LoadFromXaml(typeof(InboxDetailsView));
            titleLbl = this.FindByName<XLabs.Forms.Controls.ExtendedLabel>("titleLbl");
            msgImage1 = this.FindByName<Xamarin.Forms.Image>("msgImage1");
            msgLbl = this.FindByName<CytaRex.CustomViews.AutoDetectedLabel>("msgLbl");
            CopyTextMsgGesture = this.FindByName<Xamarin.Forms.TapGestureRecognizer>("CopyTextMsgGesture");
            sender = this.FindByName<Xamarin.Forms.StackLayout>("sender");
            senderLbl = this.FindByName<XLabs.Forms.Controls.ExtendedLabel>("senderLbl");
            LabelSender = this.FindByName<XLabs.Forms.Controls.ExtendedLabel>("LabelSender");
            receiver = this.FindByName<Xamarin.Forms.StackLayout>("receiver");
            receiverLbl = this.FindByName<XLabs.Forms.Controls.ExtendedLabel>("receiverLbl");
            dateLbl = this.FindByName<XLabs.Forms.Controls.ExtendedLabel>("dateLbl");
            section = this.FindByName<Xamarin.Forms.StackLayout>("section");
            sectionLbl = this.FindByName<XLabs.Forms.Controls.ExtendedLabel>("sectionLbl");
            subj = this.FindByName<Xamarin.Forms.StackLayout>("subj");
            courseLbl = this.FindByName<XLabs.Forms.Controls.ExtendedLabel>("courseLbl");
            replyButton = this.FindByName<XLabs.Forms.Controls.ExtendedLabel>("replyButton");
            replyGesture = this.FindByName<Xamarin.Forms.TapGestureRecognizer>("replyGesture");
        }
    }
}
