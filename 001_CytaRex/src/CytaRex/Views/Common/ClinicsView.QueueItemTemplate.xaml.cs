/*
 * Builds a Xamarin.Forms view whose constructor loads the XAML and gives it a fresh
 * ClinicsViewModel as binding context. It also defines a code-built data template for one queue
 * item. The template stacks three rows: a header frame with the reservation code and queue date, a
 * middle grid with the slot number and the waiting count, and a bottom pair of frames with the
 * reservation status and the doctor's name. Every binding path in the template is resolved against
 * the item each created view is bound to, not against the page's view model.
 */
namespace CytaRex.Views.Common
{
	using Xamarin.Forms;
	using CytaRex.ViewModels.Common;
	using CytaRex.Localization.Common;
	using CytaRex.Localization;

	public partial class ClinicsView : BaseView
	{
		#region Singleton Implementation
		public static ClinicsView Instance { get; set; }
		#endregion
		public ClinicsView()
		{
			InitializeComponent();
			// Runs after InitializeComponent, so bindings declared in the XAML resolve against
			// this view model once it is set.
			BindingContext = new ClinicsViewModel();
		}
		private DataTemplate LoadDataTemplate()
		{
			// The factory lambda runs each time the template creates an item view, so every item
			// gets its own set of controls and none is shared between items.
			DataTemplate dataTemplate = new DataTemplate(() =>
			{
				var baseLayout = new Grid
				{
					RowDefinitions = { new RowDefinition { Height = GridLength.Auto },
									new RowDefinition { Height = GridLength.Auto },
									new RowDefinition { Height = GridLength.Auto },
										},
					RowSpacing = 0
				};
				//****************************************************************
				var baseContentFrame = new Frame();
				// A dynamic resource re-applies the style if the resource changes, and a missing
				// key leaves the default look. The casted indexer lookups used for the labels read
				// the style once and throw if the key is absent.
				baseContentFrame.SetDynamicResource(VisualElement.StyleProperty, "ContentFrame");

				//********first row***********
				var labelsStack = new StackLayout();
				// labels layout
				var labelsLayout = new Grid { ColumnDefinitions = { new ColumnDefinition { Width = GridLength.Auto },
																	new ColumnDefinition { Width = GridLength.Auto },
																	new ColumnDefinition { Width = GridLength.Auto },
																	new ColumnDefinition { Width = GridLength.Auto }
															   },
					HorizontalOptions = LayoutOptions.CenterAndExpand
				};
				// add column 1
				var reservedLabel = new Label
				{
					Text = LocalPatientSubQueueView.LBLResvd,
					Style = (Style)Application.Current.Resources["grayLabel"],
					FontSize = 15
				};
				// Children.Add(view, column, row) places the caption in column 0 of the single
				// auto-sized row. The four Auto columns size to their text, and CenterAndExpand
				// centers the whole line.
				labelsLayout.Children.Add(reservedLabel, 0, 0);

				// add column 2
				var numberLabel = new Label
				{
					Style = (Style)Application.Current.Resources["grayLabel"],
					FontSize = 15
				};
				// OneWay means the item's ReservationCode flows into the label, and edits never
				// flow back.
				numberLabel.SetBinding(Label.TextProperty, new Binding("ReservationCode", BindingMode.OneWay));
				labelsLayout.Children.Add(numberLabel, 1, 0);

				// add column 3
				var historyLabel = new Label
				{
					Text = LocalPatientSubQueueView.LBLHistory,
					Style = (Style)Application.Current.Resources["grayLabel"],
					FontSize = 15
				};
				labelsLayout.Children.Add(historyLabel, 2, 0);

				// add column 4
				var dateLabel = new Label
				{
					Style = (Style)Application.Current.Resources["grayLabel"],
					FontSize = 15
				};
				dateLabel.SetBinding(Label.TextProperty, new Binding("QueuDate", BindingMode.OneWay));
				labelsLayout.Children.Add(dateLabel, 3, 0);

				// add labels layout
				labelsStack.Children.Add(labelsLayout);
				baseContentFrame.Content = labelsStack;
				// The header frame takes row 0 of the outer grid, the slot/wait grid row 1, and
				// the status/doctor grid row 2.
				baseLayout.Children.Add(baseContentFrame, 0, 0);

				//********second row***********
				var layout = new Grid
				{
					RowDefinitions = { new RowDefinition { Height = GridLength.Auto },
									new RowDefinition { Height = GridLength.Auto }
										},
					ColumnDefinitions = { new ColumnDefinition { Width = new GridLength(0.30, GridUnitType.Star) },
										new ColumnDefinition { Width = new GridLength(0.10, GridUnitType.Star) },
										new ColumnDefinition { Width = new GridLength(0.30, GridUnitType.Star) }
										},
					RowSpacing = 0,
					ColumnSpacing = 0,
					Margin = new Thickness(0, 0, 0, 10)
				};

				var slotLabel = new Label
				{
					FontSize = 30,
					VerticalOptions = LayoutOptions.CenterAndExpand,
					HorizontalOptions = LayoutOptions.CenterAndExpand
				};
				slotLabel.SetBinding(Label.TextProperty, new Binding("SlotNo", BindingMode.OneWay));
				slotLabel.SetDynamicResource(VisualElement.StyleProperty, "greenLabel");
				// The slot number and the line below share cell (0,0). The line is drawn after the
				// label, so it sits on top.
				layout.Children.Add(slotLabel, 0, 0);

				////right Labels
				var right = new BoxView
				{
					HeightRequest = 1,
					VerticalOptions = LayoutOptions.CenterAndExpand,
					Opacity = 1,
					Margin = new Thickness(0, 70, 10, 0),
					Color = Color.Gray
				};
				right.SetDynamicResource(VisualElement.StyleProperty, "BoxViewStyle");
				layout.Children.Add(right, 0, 0);

				var LeftLable = new Label
				{
					Text = "ترتيبك",
					FontSize = 18,
					VerticalOptions = LayoutOptions.CenterAndExpand,
					HorizontalOptions = LayoutOptions.CenterAndExpand
				};
				LeftLable.SetDynamicResource(VisualElement.StyleProperty, "grayLabel");
				// The caption text here is a literal string rather than a value from the
				// localization classes used for the header captions.
				layout.Children.Add(LeftLable, 0, 1);

				////center Labels
				var center = new BoxView
				{
					HeightRequest = 1,
					HorizontalOptions = LayoutOptions.CenterAndExpand,
					WidthRequest = 1,
					Margin = new Thickness(0, 0, 0, 0),
					Opacity = 1,
					Color = Color.Gray
				};
				center.SetDynamicResource(VisualElement.StyleProperty, "BoxViewStyle");
				// A 1×1 box centered in the narrow middle column, one in each row, marks the
				// divider between the two numbers.
				layout.Children.Add(center, 1, 0);

				var centerBottom = new BoxView
				{
					HeightRequest = 1,
					HorizontalOptions = LayoutOptions.CenterAndExpand,
					WidthRequest = 1,
					Margin = new Thickness(0, 0, 0, 0),
					Opacity = 1,
					Color = Color.Gray
				};
				centerBottom.SetDynamicResource(VisualElement.StyleProperty, "BoxViewStyle");
				layout.Children.Add(centerBottom, 1, 1);

				var Rightdate = new Label
				{
					FontSize = 30,
					VerticalOptions = LayoutOptions.CenterAndExpand,
					HorizontalOptions = LayoutOptions.CenterAndExpand
				};
				Rightdate.SetBinding(Label.TextProperty, new Binding("Qwait", BindingMode.OneWay));
				Rightdate.SetDynamicResource(VisualElement.StyleProperty, "greenLabel");
				// Qwait fills column 2 in the same large green style as the slot number. It gets
				// its own underline from the box added next.
				layout.Children.Add(Rightdate, 2, 0);

				////Left Labels
				var left = new BoxView
				{
					HeightRequest = 1,
					VerticalOptions = LayoutOptions.CenterAndExpand,
					Opacity = 1,
					Margin = new Thickness(10, 70, 0, 0),
					Color = Color.Gray
				};
				left.SetDynamicResource(VisualElement.StyleProperty, "BoxViewStyle");
				layout.Children.Add(left, 2, 0);

				var RightLable = new Label
				{
					Text = "امامك",
					FontSize = 18,
					VerticalOptions = LayoutOptions.CenterAndExpand,
					HorizontalOptions = LayoutOptions.CenterAndExpand
				};
				RightLable.SetDynamicResource(VisualElement.StyleProperty, "grayLabel");
				layout.Children.Add(RightLable, 2, 1);

				baseLayout.Children.Add(layout, 0, 1);

				//********third row***********
				var layoutCenterFrame = new Grid
				{
					RowDefinitions = { new RowDefinition { Height = GridLength.Auto },
									new RowDefinition { Height = GridLength.Auto }
										},
					Padding = new Thickness(0),
					RowSpacing = 0,
					ColumnSpacing = 0
				};

				var CenterFrame = new Frame
				{
					CornerRadius = 10,
					HeightRequest = 30,
					BorderColor = Color.Transparent,
					VerticalOptions = LayoutOptions.FillAndExpand,
					HorizontalOptions = LayoutOptions.FillAndExpand,
					Margin = new Thickness(10, 10, 10, 10)
				};
				// The string overload uses the property's default binding mode. The status frame's
				// fill therefore follows the item's CaseColor, and the white status text sits on
				// it.
				CenterFrame.SetBinding(VisualElement.BackgroundColorProperty, "CaseColor");

				var statusStack = new StackLayout();
				var statusLayout = new Grid();
				var labelStatusCenter = new Label
				{
					Style = (Style)Application.Current.Resources["whiteLabel"],
					FontSize = 18,
					VerticalOptions = LayoutOptions.CenterAndExpand,
					HorizontalOptions = LayoutOptions.CenterAndExpand
				};
				labelStatusCenter.SetBinding(Label.TextProperty, new Binding("ReservationStatusNameAr", BindingMode.OneWay));
				statusLayout.Children.Add(labelStatusCenter);
				statusStack.Children.Add(statusLayout);

				CenterFrame.Content = statusStack;

				//add center frame
				layoutCenterFrame.Children.Add(CenterFrame, 0, 0);

				var OptionsFrame = new Frame
				{
					CornerRadius = 10,
					HeightRequest = 30,
					VerticalOptions = LayoutOptions.FillAndExpand,
					HorizontalOptions = LayoutOptions.FillAndExpand,
					Margin = new Thickness(10, 10, 10, 10)
				};
				// The style is applied dynamically after the inline properties are set. Values set
				// directly on the frame take precedence over the same setters in the style.
				OptionsFrame.SetDynamicResource(VisualElement.StyleProperty, "GradinateGreenFrame");

				var StackLayoutOptions = new StackLayout
				{
					HorizontalOptions = LayoutOptions.Center,
					Orientation = StackOrientation.Horizontal
				};
				var OptionsLabel = new Label
				{
					Text = LocalVisitsView.LBLDr,
					Style = (Style)Application.Current.Resources["whiteLabel"],
					FontSize = 18
				};
				var DoctorLabel = new Label
				{
					Style = (Style)Application.Current.Resources["whiteLabel"],
					FontSize = 18
				};
				DoctorLabel.SetBinding(Label.TextProperty, new Binding("DrNameAr", BindingMode.OneWay));
				// The fixed doctor caption comes first in the horizontal stack, then the bound
				// DrNameAr, so they read as one line.
				StackLayoutOptions.Children.Add(OptionsLabel);
				StackLayoutOptions.Children.Add(DoctorLabel);

				OptionsFrame.Content = StackLayoutOptions;

				//add options frame
				layoutCenterFrame.Children.Add(OptionsFrame, 0, 1);

				//******************************************************************
				baseLayout.Children.Add(layoutCenterFrame, 0, 2);

				// The outer grid is the root view of each templated item. Its three Auto rows size
				// to their content.
				return baseLayout;
			});
			return dataTemplate;
		}
	}

}
