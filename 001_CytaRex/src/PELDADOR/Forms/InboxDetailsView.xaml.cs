using System;
using Xamarin.Forms;
using Microsoft.AppCenter.Analytics;
using Xamarin.Forms.Xaml;
using PELDADOR.Enums;
using PELDADOR.Models;
using CytaRex.ViewModels;

namespace PELDADOR.Forms
{
    public partial class InboxDetailsView : ContentPage
    {
        public string msgId
        { get; set; }

        public string msgType
        { get; set; }

        private bool _isArchive;
        private bool _isSent;

        private CytaRex.IFormNavigation navigation;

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

            if (CytaRex.UserHelper.sharedHelper().userType == (int)UserType.Student)
            {
                LabelSender.Text = CytaRex.Localization.LocalInboxDetails.LBLDr;
            }
            else if (CytaRex.UserHelper.sharedHelper().userType == (int)UserType.Doctor)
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
    }
}
