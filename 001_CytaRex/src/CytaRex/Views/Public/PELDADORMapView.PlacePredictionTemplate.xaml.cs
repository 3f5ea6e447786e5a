/*
 * Builds, in code, the row template for a list of place predictions on the map view. Each row is a
 * grid with the bound Address in bold above the Description, and a tap anywhere on it runs the
 * page's PlacePredictionSelectCommand with that row's item. Styles are looked up first in the
 * view's resources, then in the application's. The selector returns the one template it was given,
 * whatever the item.
 */
using System;
using CytaRex.Services.Common;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;

namespace CytaRex.Views.Public
{
	public partial class PELDADORMapView : BaseView
	{
		private DataTemplate CreatePlacePredictionTemplate()
		{
			return new DataTemplate(() =>
			{
				var grid = new Grid { ColumnSpacing = 0 };
				// The first column is a fixed 58-unit gutter that holds no child, because both
				// labels go in column 1; rows of 28 and 30 make each row 58 units tall.
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = 58 });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
				grid.RowDefinitions.Add(new RowDefinition { Height = 28 });
				grid.RowDefinitions.Add(new RowDefinition { Height = 30 });

				var tap = new TapGestureRecognizer();
				// The source is the element named SelectLocationPageRoot, so the command comes
				// from that element's BindingContext, not from the row's item.
				tap.SetBinding(TapGestureRecognizer.CommandProperty,
					new Binding("BindingContext.PlacePredictionSelectCommand", source: FindByName("SelectLocationPageRoot")));
				// The path "." passes the row's whole bound item as the command parameter.
				tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
				grid.GestureRecognizers.Add(tap);

				var addressLabel = new Label
				{
					Margin = new Thickness(0, 0, 10, 0),
					FontAttributes = FontAttributes.Bold,
					Style = FindStyle("primarylabel"),
					TextColor = Color.Black,
					VerticalOptions = LayoutOptions.Center,
					HorizontalOptions = LayoutOptions.StartAndExpand
				};
				Grid.SetColumn(addressLabel, 1);
				addressLabel.SetBinding(Label.TextProperty, new Binding("Address"));
				grid.Children.Add(addressLabel);

				var descriptionLabel = new Label
				{
					Style = FindStyle("primarylabel"),
					FontSize = 11,
					VerticalOptions = LayoutOptions.Center,
					HorizontalOptions = LayoutOptions.StartAndExpand
				};
				Grid.SetRow(descriptionLabel, 1);
				Grid.SetColumn(descriptionLabel, 1);
				descriptionLabel.SetBinding(Label.TextProperty, new Binding("Description"));
				grid.Children.Add(descriptionLabel);

				return new ViewCell { View = grid };
			});
		}

		private Style FindStyle(string key)
		{
			// View-level resources win over application resources when both define the key.
			if (Resources != null && Resources.TryGetValue(key, out var value))
				return value as Style;
			if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out var appValue))
				return appValue as Style;
			// Returns null when neither dictionary has the key, or when the value found is not a
			// Style.
			return null;
		}
	}

	internal class MapItemTemplateSelector : DataTemplateSelector
	{
		public DataTemplate DataTemplate { get; set; }

		protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
		{
			try
			{
				return DataTemplate;
			}
			catch (Exception e)
			{
				ExceptionHandler.ExcCatch(e);
				return null;
			}
		}
	}
}
