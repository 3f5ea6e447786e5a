/*
 * Builds a transaction detail page whose attachment list shows each attachment name as an
 * underlined label. When an attachment is selected, its bytes are loaded on demand and passed to a
 * platform service that opens them as a PDF. The list's template, items and selection command are
 * all set up in the constructor after InitializeComponent.
 */
using System;
using CytaRex.Localization.Employee;
using CytaRex.Models;
using CytaRex.Models.Employee.ETransaction;
using CytaRex.ViewModels.Employee.ETransaction;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using static CytaRex.App;
namespace CytaRex.Views.Employee
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ETransactionDetailsView : BaseView
    {
        readonly ETransactionStatusOld tranObject;
        public ETransactionDetailsView(ETransactionStatusOld tranObj, string viewTitle)
        {
            // InitializeComponent must run first so that AttachmentsList exists before it is
            // configured.
            InitializeComponent();

            tranObject = tranObj;
            AttachmentsList.ItemTemplate = new DataTemplate(() =>
           {
               var label = new Label()
               {
                   TextDecorations = TextDecorations.Underline,
                   LineBreakMode = LineBreakMode.WordWrap,
                   Padding = new Thickness(0, 8),
               };

               label.SetBinding(Label.TextProperty, nameof(ETransactionStatusOld.ATTCH_NAME));
               label.SetDynamicResource(StyleProperty, "greenLabel");
               return label;
           });

            // A null or empty attachment collection leaves ItemsSource unset, so the list shows
            // nothing.
            if (tranObj.ATTACHMENTS != null && tranObj.ATTACHMENTS.Count > 0)
                AttachmentsList.ItemsSource = tranObj.ATTACHMENTS;

            AttachmentsList.SelectionChangedCommand = new Command((obj) =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {

                    // If nothing is selected, or the item is of another type, the handler ends
                    // without opening anything.
                    if (AttachmentsList.SelectedItem == null)
                        return;

                    if (!(AttachmentsList.SelectedItem is ETransactionStatusOld selectedObj))
                        return;

                    // Bytes are loaded once and kept on the item, so selecting it again reuses
                    // them.
                    if (selectedObj.ATTCH_DATA == null)
                    {
                        // When DID is "A", PTH is decoded as Base64 content; otherwise it is read
                        // as a file path.
                        if (selectedObj.DID == "A")
                            selectedObj.ATTCH_DATA = Convert.FromBase64String(selectedObj.PTH);
                        else
                            selectedObj.ATTCH_DATA = FileManager.ReadBytesFromFile(selectedObj.PTH);
                    }
                    MyDependancyService.Get<IToPng>().OpenPDF(selectedObj.ATTCH_NAME, selectedObj.ATTCH_DATA);
                });

            });
        }
    }
}
