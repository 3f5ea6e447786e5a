using System;
using CytaRex.Localization.Employee;
using CytaRex.Views.Common;
using Xamarin.Forms;

namespace CytaRex.Views.Employee
{
    public partial class ETransactionDetailsView : BaseView
    {
        private CollectionView AttachmentsList;

        public ETransactionDetailsView()
        {
            InitializeComponent();
        }

        #region Layout
        /// <summary>
        /// The loading frame is added to row 0 of rootGrid after the content, so it is drawn over
        /// the content. The details grid uses even rows for title/value pairs and odd rows for
        /// separators, which is why it needs 13 rows.
        /// </summary>
        private void InitializeComponent()
        {
            FlowDirection = FlowDirection.RightToLeft;
            SetDynamicResource(BackgroundColorProperty, "PageBackgroundColor");

            var pageScroll = new ScrollView();
            var pageLayout = new StackLayout();
            var rootGrid = new Grid();
            var contentLayout = new StackLayout();
            Grid.SetRow(contentLayout, 0);

            // Page title
            var headerLabel = new Label
            {
                Text = LocalETransDetails.LBLDetailsTrans,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                FontSize = 18,
                FontAttributes = FontAttributes.Bold
            };
            headerLabel.SetDynamicResource(VisualElement.StyleProperty, "whiteLabel");

            var headerFrame = new Frame { Margin = new Thickness(10), CornerRadius = 10, Content = headerLabel };
            headerFrame.SetDynamicResource(VisualElement.StyleProperty, "GradinateGreenFrame");
            headerFrame.SetDynamicResource(Frame.BorderColorProperty, "PrimaryColor");
            headerFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "SecondaryColor");
            pageLayout.Children.Add(headerFrame);

            // Transaction details
            var detailsGrid = new Grid();
            for (int row = 0; row < 13; row++)
                detailsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            detailsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            detailsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            AddCell(detailsGrid, 0, 0, CreateTitleLabel(LocalETransDetails.LBLSubjectTrans, new Thickness(5, 5, 0, 5))).VerticalOptions = LayoutOptions.Start;
            AddCell(detailsGrid, 0, 1, CreateValueLabel("U_SUBJ")).VerticalOptions = LayoutOptions.Start;
            detailsGrid.Children.Add(CreateSeparator(1));

            AddCell(detailsGrid, 2, 0, CreateTitleLabel(LocalETransDetails.LBLTypeTrans, new Thickness(5, 5, 0, 5)));
            AddCell(detailsGrid, 2, 1, CreateValueLabel("TABLENAME_Text"));
            detailsGrid.Children.Add(CreateSeparator(3));

            AddCell(detailsGrid, 4, 0, CreateTitleLabel(LocalETransDetails.LBLDateSent, new Thickness(5, 5, 0, 5)));
            AddCell(detailsGrid, 4, 1, CreateValueLabel("UX_DATE")).VerticalOptions = LayoutOptions.StartAndExpand;
            detailsGrid.Children.Add(CreateSeparator(5));

            AddCell(detailsGrid, 6, 0, CreateTitleLabel(LocalETransDetails.LBLNumTrans, new Thickness(5, 5, 0, 5)));
            AddCell(detailsGrid, 6, 1, CreateValueLabel("U_NO"));
            detailsGrid.Children.Add(CreateSeparator(7));

            AddCell(detailsGrid, 8, 0, CreateTitleLabel(LocalETransDetails.LBLNumEhala, new Thickness(5, 5, 0, 5)));
            var transNumberLabel = CreateValueLabel("TRANS_NO");
            Grid.SetRow(transNumberLabel, 8);
            Grid.SetColumn(transNumberLabel, 1);
            detailsGrid.Children.Add(transNumberLabel);
            detailsGrid.Children.Add(CreateSeparator(9));

            AddCell(detailsGrid, 10, 0, CreateTitleLabel(LocalETransDetails.LBLFacultySend, new Thickness(5, 5, 0, 5)));
            AddCell(detailsGrid, 10, 1, CreateValueLabel("OWNER_DEPT"));
            detailsGrid.Children.Add(CreateSeparator(11));

            AddCell(detailsGrid, 12, 0, CreateTitleLabel(LocalETransDetails.LBLFrom, new Thickness(5, 5, 0, 0)));
            AddCell(detailsGrid, 12, 1, CreateValueLabel("SENDERNAME"));
            detailsGrid.Children.Add(CreateSeparator(11));

            var detailsFrame = new Frame { Margin = new Thickness(10), Padding = new Thickness(15), Content = detailsGrid };
            detailsFrame.SetDynamicResource(VisualElement.StyleProperty, "ContentFrame");
            detailsFrame.SetBinding(BindableObject.BindingContextProperty, "ETransDetails", BindingMode.OneWay);
            contentLayout.Children.Add(detailsFrame);

            // Description
            explainLabel = new Label { Margin = new Thickness(0, 15, 0, -6) };
            explainLabel.SetBinding(Label.TextProperty, "Comment");
            explainLabel.SetDynamicResource(VisualElement.StyleProperty, "grayLabel");

            var descriptionLayout = new StackLayout();
            descriptionLayout.Children.Add(CreateSectionHeader(LocalETransDetails.LBLDescrption));
            descriptionLayout.Children.Add(explainLabel);

            var descriptionFrame = new Frame { Margin = new Thickness(10), Content = descriptionLayout };
            descriptionFrame.SetDynamicResource(VisualElement.StyleProperty, "ContentFrame");
            contentLayout.Children.Add(descriptionFrame);

            // Attachments
            var attachmentsLayout = new StackLayout();
            var attachmentsFrame = new Frame { Margin = new Thickness(10), Padding = new Thickness(20, 20, 20, 0) };
            attachmentsFrame.SetDynamicResource(VisualElement.StyleProperty, "ContentFrame");

            var attachmentsHeader = CreateSectionHeader(LocalETransDetails.LBLAttatsh);
            Grid.SetRow(attachmentsHeader, 0);
            attachmentsLayout.Children.Add(attachmentsHeader);

            var noAttachmentsLabel = new Label { Text = LocalETransDetails.LBLNoAttatch, Margin = new Thickness(0, 15, 0, 0) };
            noAttachmentsLabel.SetBinding(VisualElement.IsVisibleProperty, "IsAttachmentsEmpty");
            attachmentsLayout.Children.Add(noAttachmentsLabel);

            var attachmentsScroll = new ScrollView { Orientation = ScrollOrientation.Vertical };
            AttachmentsList = new CollectionView
            {
                HeightRequest = 90,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, 8, 0, 0),
                SelectionMode = SelectionMode.Single
            };
            AttachmentsList.SetBinding(ItemsView.ItemsSourceProperty, "ETransFiles");
            AttachmentsList.SetBinding(SelectableItemsView.SelectedItemProperty, "SelectedFile", BindingMode.TwoWay);
            AttachmentsList.SetBinding(SelectableItemsView.SelectionChangedCommandProperty, "SelectedAttachmentCommand");

            AttachmentsList.ItemTemplate = new DataTemplate(() =>
            {
                var attachmentName = new Label();
                attachmentName.SetBinding(Label.TextProperty, "ATTCH_NAME");
                return attachmentName;
            });

            attachmentsScroll.Content = AttachmentsList;
            attachmentsLayout.Children.Add(attachmentsScroll);
            attachmentsFrame.Content = attachmentsLayout;
            contentLayout.Children.Add(attachmentsFrame);

            // Procedure
            var procedurePicker = new Picker { Margin = new Thickness(10) };
            procedurePicker.SetDynamicResource(VisualElement.StyleProperty, "Picker");
            procedurePicker.SetDynamicResource(Picker.TextColorProperty, "GrayColor");
            procedurePicker.SetBinding(Picker.ItemsSourceProperty, "eTransProcedure", BindingMode.TwoWay);
            procedurePicker.ItemDisplayBinding = new Binding("Procedure_Title", BindingMode.TwoWay);
            procedurePicker.SetBinding(Picker.SelectedItemProperty, "SelectedProcedure", BindingMode.OneWayToSource);
            procedurePicker.SetBinding(Picker.SelectedIndexProperty, "DefaultProcedureValue");
            procedurePicker.HorizontalTextAlignment = TextAlignment.Center;
            procedurePicker.HeightRequest = 55;

            var pickerLayout = new StackLayout();
            pickerLayout.Children.Add(procedurePicker);
            contentLayout.Children.Add(pickerLayout);

            // Actions
            var buttonsGrid = new Grid { Margin = new Thickness(10, 10, 10, 35) };
            for (int column = 0; column < 3; column++)
                buttonsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.5, GridUnitType.Star) });

            buttonsGrid.Children.Add(CreateActionButton(2, "TransferBtnCommand", LocalETransDetails.BTNTransfare));
            buttonsGrid.Children.Add(CreateActionButton(0, "ReplyBtnCommand", LocalETransDetails.BTNReply));
            buttonsGrid.Children.Add(CreateActionButton(1, "KnownBtnCommand", LocalETransDetails.BTNDone));
            contentLayout.Children.Add(buttonsGrid);

            rootGrid.Children.Add(contentLayout);

            // Loading indicator
            var loadingFrame = new Frame();
            Grid.SetRow(loadingFrame, 0);
            loadingFrame.Style = (Style)Application.Current.Resources["LoadingFrame"];
            loadingFrame.SetBinding(VisualElement.IsVisibleProperty, "IsLoading", BindingMode.TwoWay);
            loadingFrame.VerticalOptions = LayoutOptions.CenterAndExpand;
            loadingFrame.Content = new LoadingIndicatorView();
            rootGrid.Children.Add(loadingFrame);

            pageLayout.Children.Add(rootGrid);
            pageScroll.Content = pageLayout;
            Content = pageScroll;
        }

        /// <summary>
        /// Returns the wrapping StackLayout rather than the content, so callers setting
        /// VerticalOptions on the result align the cell, not the label inside it.
        /// </summary>
        private static StackLayout AddCell(Grid grid, int row, int column, View content)
        {
            var cell = new StackLayout();
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, column);
            cell.Children.Add(content);
            grid.Children.Add(cell);
            return cell;
        }

        private static Label CreateTitleLabel(string text, Thickness padding)
        {
            var label = new Label();
            label.SetDynamicResource(VisualElement.StyleProperty, "GreanAndWhite");
            label.Text = text;
            label.FontAttributes = FontAttributes.Bold;
            label.VerticalOptions = LayoutOptions.Center;
            label.Padding = padding;
            return label;
        }

        /// <summary>
        /// The path is resolved against the inherited BindingContext. In the details grid, that
        /// context is ETransDetails, because the details frame rebinds it.
        /// </summary>
        private static Label CreateValueLabel(string path)
        {
            var label = new Label();
            label.SetBinding(Label.TextProperty, path);
            label.Padding = new Thickness(5, 5, 0, 10);
            label.SetDynamicResource(VisualElement.StyleProperty, "grayLabel");
            return label;
        }

        /// <summary>
        /// Spans both columns so the line runs under the title and the value.
        /// </summary>
        private static BoxView CreateSeparator(int row)
        {
            var separator = new BoxView { HeightRequest = 1, BackgroundColor = Color.Gray };
            Grid.SetRow(separator, row);
            Grid.SetColumnSpan(separator, 2);
            return separator;
        }

        /// <summary>
        /// The negative margins (-13 on the frame, -12 on the label) pull the header out to the
        /// edges of the padded ContentFrame around it.
        /// </summary>
        private static Frame CreateSectionHeader(string text)
        {
            var label = new Label
            {
                Margin = new Thickness(-12),
                Text = text,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                FontSize = 18,
                TextColor = Color.White,
                FontAttributes = FontAttributes.Bold
            };

            var frame = new Frame { Margin = new Thickness(-13), HeightRequest = 10 };
            frame.SetDynamicResource(VisualElement.StyleProperty, "GradinateGreenFrame");
            frame.SetDynamicResource(Frame.BorderColorProperty, "PrimaryColor");
            frame.SetDynamicResource(VisualElement.BackgroundColorProperty, "SecondaryColor");
            frame.CornerRadius = 10;
            frame.HorizontalOptions = LayoutOptions.FillAndExpand;
            frame.VerticalOptions = LayoutOptions.Start;
            frame.Content = label;
            return frame;
        }

        /// <summary>
        /// Column is 0 to 2, matching the three equal columns of the buttons grid.
        /// </summary>
        private static Button CreateActionButton(int column, string commandPath, string text)
        {
            var button = new Button();
            Grid.SetColumn(button, column);
            button.SetBinding(Button.CommandProperty, commandPath);
            button.Text = text;
            button.SetDynamicResource(VisualElement.StyleProperty, "PrimaryButton");
            button.SetDynamicResource(VisualElement.BackgroundColorProperty, "BoxViewColor");
            button.TextColor = Color.White;
            return button;
        }
        #endregion

        #region Explain Label
        public Label explainLabel;

        /// <summary>
        /// Alignment is reapplied on every context change. A null context leaves the previous
        /// alignment in place.
        /// </summary>
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            if (BindingContext != null)
                SetupAlignment();
        }

        private void SetupAlignment()
        {
            // Start and End are read against the page's RightToLeft FlowDirection.
            if (App.IsArabic)
            {
                explainLabel.HorizontalTextAlignment = TextAlignment.End;
                return;
            }

            explainLabel.HorizontalTextAlignment = TextAlignment.Start;
        }
        #endregion
    }
}
