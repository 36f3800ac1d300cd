/*
 * Builds the row template for autocomplete lists, each row a padded, dark, medium-size label bound
 * to its item's Text and IdNr.
 */
using Selrotra.Resources;
using SkiaSharp;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Selrotra.Views {
	public partial class RegisterTestPage : ContentPage {
		
		private enum FieldMarker {
			CarMaker=0,
			CarModel=1
		}

		private static DataTemplate CreateAutocompleteItemTemplate() {
			// The factory runs once per created cell, so each row gets its own label.
			return new DataTemplate(() => {
				var label = new Label {
					VerticalTextAlignment = TextAlignment.Center,
					Padding = new Thickness(10, 0, 0, 0),
					FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
					TextColor = Color.FromRgb(16, 16, 16)
				};
				label.SetBinding(Label.TextProperty, "Text");
				// Binding ClassId to IdNr lets code holding a row's label read the item's
				// identifier alongside its text.
				label.SetBinding(Element.ClassIdProperty, "IdNr");
				return new ViewCell { View = label };
			});
		}
	}
}
