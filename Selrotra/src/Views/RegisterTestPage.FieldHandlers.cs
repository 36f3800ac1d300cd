using Plugin.DownloadManager;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Selrotra.Models;
using Selrotra.Universal;
using Selrotra.ViewModels;
using XF.Material.Forms.UI;

namespace Selrotra.Views
{
	public partial class RegisterTestPage : ContentPage
	{
		#region consistency checks
		private void mTB_km_TextChanged(object sender, TextChangedEventArgs e)
		{
        	//apply to the remaining of both
        	if (mTB_OilChangeAt.Text != "") CheckKm(mTB_OilChangeAt, mTB_OilDrivenKm);
            else CheckKm(mTB_OilDrivenKm, mTB_OilChangeAt);
            FormValidation();
		}

		private void mTB_OilChangeAt_TextChanged(object sender, TextChangedEventArgs e)
		{
			//apply to the remaining if exists
			CheckKm(mTB_OilChangeAt, mTB_OilDrivenKm);
			FormValidation();
		}

		private void mTB_OilDrivenKm_TextChanged(object sender, TextChangedEventArgs e)
		{
			//apply to the remaining of both if exists
			CheckKm(mTB_OilDrivenKm, mTB_OilChangeAt);
			FormValidation();
		}
		private void mTB_km_Leave(object sender, EventArgs e)
		{
			// A valid number is shown again with group separators, e.g. 123456 becomes "123,456"
			// in an English culture.
			if (checkNumber(mTB_km, out double km)) mTB_km.Text = string.Format("{0:n0}", km);
			FormValidation();
		}

		private void mTB_OilChangeAt_Leave(object sender, EventArgs e)
		{
			if (checkNumber(mTB_OilChangeAt, out double km)) mTB_OilChangeAt.Text = string.Format("{0:n0}", km);
			FormValidation();
		}

		private void mTB_OilDrivenKm_Leave(object sender, EventArgs e)
		{
			if (checkNumber(mTB_OilDrivenKm, out double km)) mTB_OilDrivenKm.Text = string.Format("{0:n0}", km);
			FormValidation();
		}

		public static bool EmailIsValid(string email)
		{
			// Trim throws on a null text, so the field must hold a string when this runs.
			email = email.Trim();
			// An empty or blank address counts as valid, so the field stays optional.
			if (email == "") return true;
			var regexstring = @"^([\w-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([\w-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$";
			return Regex.IsMatch(email, regexstring);
		}

		private void mTB_EMail_Leave(object sender, EventArgs e)
		{
			if (!EmailIsValid(mTB_EMail.Text))
			{
				mTB_EMail.ErrorText = Localizer.GetString("Check email address");
				mTB_EMail.HasError = true;
			}
			else mTB_EMail.HasError = false;
			FormValidation();
		}

		//take into account autocompletion field
		private void mTB_CarMaker_Enter(object sender, EventArgs e)
		{
			AutocompleteField = FieldMarker.CarMaker;
		}

		//hide autocomplete box on exit
		private void mTB_CarMaker_Leave(object sender, EventArgs e)
		{
			mLB_AutocompleteFrame.IsVisible = false;
		}

		//update autocomplete box on text change
		private async void mTB_CarMaker_TextChanged(object sender, TextChangedEventArgs e)
		{
			//do not search for the autocompletion value
			string compare = mTB_CarMaker.Text;

			// When the text equals the picked suggestion, this change came from the selection
			// itself, so no new search is run and the box stays hidden.
			ListViewCell lvc = (ListViewCell)mLB_Autocomplete.SelectedItem;
			if (lvc != null && lvc.Text == compare)
			{
				mLB_AutocompleteFrame.IsVisible = false;
				return;
			}
			// Typed by hand: no maker is picked, so no models of an earlier pick are suggested.
			manufacturer_id = -1;

			try
			{
				// A reply for text that has changed meanwhile is dropped; the newer text's own
				// request fills the list.
				manufacturers = await App.restAPI.GetCarManufAsync(compare);
				if (compare != mTB_CarMaker.Text) return;
				registerTestViewModel.AutocompleteItems.Clear();
				if (manufacturers.Count > 0)
				{
					foreach (Manuf man in manufacturers)
						registerTestViewModel.AutocompleteItems.Add(new ListViewCell() { Text = man.name, IdNr = man.id.ToString() });
					// Clearing the selection lets the next typed text start a search again, since
					// only a selected item that still matches suppresses the lookup.
					mLB_Autocomplete.SelectedItem = null;
					mLB_AutocompleteFrame.IsVisible = true;
					return;
				}
			}
			catch { }
			mLB_AutocompleteFrame.IsVisible = false;
		}

		//autocomplete selection
		private void mLB_Autocomplete_ItemTapped(object sender, ItemTappedEventArgs e)
		{
			ListViewCell lvc = (ListViewCell)e.Item;
            // The field entered last decides which text box gets the picked suggestion; anything
            // but the maker goes to the model.
            switch (AutocompleteField)
            {
                case FieldMarker.CarMaker:
					mTB_CarMaker.Text = lvc.Text;
					// A maker id that does not parse becomes -1 rather than keeping the previous
					// maker's id.
					if (!int.TryParse(lvc.IdNr, out manufacturer_id)) manufacturer_id = -1;
					break;
                case FieldMarker.CarModel:
                default:
					mTB_CarModel.Text = lvc.Text;
					break;
            }
        }

		//check number on text change
		private void mTB_Year_TextChanged(object sender, TextChangedEventArgs e)
		{
			checkNumber(mTB_Year, out _);
			FormValidation();
		}

		//check form after screen initialisation and validate send button
		private void FormValidation()
		{
			// Sending is only enabled when no checked field shows an error; maker and model are
			// not part of this check.
			if (mTB_Year.HasError || mTB_Power.HasError || mTB_km.HasError || mTB_OilChangeAt.HasError || mTB_OilDrivenKm.HasError || mTB_EMail.HasError) registerTestViewModel.SendButtonEnabled = false;
			else registerTestViewModel.SendButtonEnabled = true;
		}
        #endregion

        #region autocompletion
        //take into account autocompletion field
        private void mTB_CarModel_Enter(object sender, EventArgs e)
        {
            AutocompleteField = FieldMarker.CarModel;
        }

        private void mTB_CarModel_Leave(object sender, EventArgs e)
        {
            mLB_AutocompleteFrame.IsVisible = false;
        }

        private async void mTB_CarModel_TextChanged(object sender, EventArgs e)
        {
            //do not search for the autocompletion value
            string compare = mTB_CarModel.Text;

            ListViewCell lvc = (ListViewCell)mLB_Autocomplete.SelectedItem;
            if (lvc != null && lvc.Text == compare)
            {
                mLB_AutocompleteFrame.IsVisible = false;
                return;
            }

            try
            {
				// The maker id is only set by picking a maker suggestion and becomes -1 when its
				// id does not parse as an integer or the maker is typed by hand.
				List<Car> cars = await App.restAPI.GetCarsAsync(manufacturer_id, mTB_CarModel.Text);
				if (compare != mTB_CarModel.Text) return;
                registerTestViewModel.AutocompleteItems.Clear();
                if (cars.Count > 0)
                {
                    foreach (Car car in cars)
                        registerTestViewModel.AutocompleteItems.Add(new ListViewCell() { Text = car.name, IdNr = car.id.ToString() });
                    mLB_Autocomplete.SelectedItem = null;
                    mLB_AutocompleteFrame.IsVisible = true;
                    return;
                }
            }
            catch { }
            mLB_AutocompleteFrame.IsVisible = false;
        }
        #endregion
    }
}
