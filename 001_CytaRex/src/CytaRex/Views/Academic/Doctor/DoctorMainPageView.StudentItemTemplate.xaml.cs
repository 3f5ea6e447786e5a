/*
 * Builds the row template for a student list. Each row is a horizontal stack holding an icon label
 * and a name label bound to the item's STUDENT_NAME. The row's visual states clear the background
 * and turn the name green while the item is selected.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace CytaRex.Views.Academic.Doctor
{ 
	public partial class DoctorMainPageView : global::Xamarin.Forms.ContentPage
	{
		
		/// <summary>
		/// The factory delegate runs once for each row created, so every list item gets its own
		/// labels, name scope and state group.
		/// </summary>
		DataTemplate LoadDataTemplate()
		{
			return new DataTemplate(() =>
			{
				var studentLayout = new StackLayout
				{
					Orientation = StackOrientation.Horizontal,
					Spacing = 2,
					Padding = new Thickness(10),
					Margin = new Thickness(2)
				};
				// The selected-state setter finds the name label through this scope by
				// "SelectedStudent1". Without the RegisterName call below, that TargetName would
				// not resolve.
				var nameScope = new NameScope();
				NameScope.SetNameScope(studentLayout, nameScope);

				var studentIcon = new Label { StyleId = "SelectedStudenticon" };
				((INameScope)nameScope).RegisterName("SelectedStudenticon", studentIcon);
				var studentName = new Label { StyleId = "SelectedStudent1" };
				((INameScope)nameScope).RegisterName("SelectedStudent1", studentName);

				// A dynamic resource keeps the row in step with later changes to "SecondaryColor".
				studentLayout.SetDynamicResource(VisualElement.BackgroundColorProperty, "SecondaryColor");

				var normalState = new VisualState { Name = "Normal" };
				var selectedState = new VisualState { Name = "Selected" };
				selectedState.Setters.Add(new Setter
				{
					Property = VisualElement.BackgroundColorProperty,
					Value = Color.Transparent
				});
				selectedState.Setters.Add(new Setter
				{
					TargetName = "SelectedStudent1",
					Property = Label.TextColorProperty,
					Value = Color.Green
				});
				// "CommonStates", "Normal" and "Selected" are the names Xamarin.Forms looks up
				// when it switches a list item's state on selection.
				var commonStates = new VisualStateGroup { Name = "CommonStates" };
				commonStates.States.Add(normalState);
				commonStates.States.Add(selectedState);
				VisualStateManager.GetVisualStateGroups(studentLayout).Add(commonStates);

				studentIcon.SetDynamicResource(VisualElement.StyleProperty, "grayLabel");
				studentIcon.Padding = new Thickness(8, 2, 2, 2);
				// The page resources are checked first, then the application resources. The
				// application indexer throws if "RegularFont" is missing there as well.
				studentIcon.FontFamily = (string)(Resources.TryGetValue("RegularFont", out var regularFont)
					? regularFont
					: Application.Current.Resources["RegularFont"]);
				studentIcon.Text = "\uF007";
				Grid.SetColumn(studentIcon, 0);
				studentIcon.VerticalOptions = LayoutOptions.Center;
				studentIcon.HorizontalOptions = LayoutOptions.Fill;
				studentIcon.LineBreakMode = LineBreakMode.WordWrap;
				studentIcon.HorizontalTextAlignment = TextAlignment.Start;
				studentLayout.Children.Add(studentIcon);

				studentName.SetDynamicResource(VisualElement.StyleProperty, "grayLabel");
				studentName.Padding = new Thickness(2);
				// The path resolves against each row's BindingContext, which is the list item it
				// shows.
				studentName.SetBinding(Label.TextProperty, "STUDENT_NAME");
				Grid.SetColumn(studentName, 0);
				studentName.VerticalOptions = LayoutOptions.Center;
				studentName.HorizontalOptions = LayoutOptions.Fill;
				studentName.LineBreakMode = LineBreakMode.WordWrap;
				studentName.HorizontalTextAlignment = TextAlignment.Start;
				studentLayout.Children.Add(studentName);

				return studentLayout;
			});
		}
	}
}
