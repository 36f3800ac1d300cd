/*
 * Exposes app settings by reading and writing BravebexProperty values directly in the property
 * getters and setters. Connection mode is offered both as one of three labels and as a raw integer
 * cast of the ConnectionMode enum. Units form a multi-select in which position 0 means miles and
 * position 1 means hp. Setting DevicePWD also passes the device id and the new password to the
 * RestApi supplied at construction.
 */
using System.Collections.Generic;
using Selrotra.Universal;
using Selrotra.Resources;
using System.Linq;

namespace Selrotra.ViewModels
{
    public class Settings_VM : BaseViewModel
    {
        /// <summary>
        /// Static, so the list is built once, when the class is first used.
        /// </summary>
        public static List<string> Choices = new List<string>
        {
            AppResources.USB, AppResources.Bluetooth, AppResources.Wifi
        };

        public RestApi restApi { get; set; }
        /// <summary>
        /// The codes are in the same order as the TypeOfLanguage entries: "en" pairs with English
        /// and "de" with German.
        /// </summary>
        public string[] GuiLangCode = new[] { "en", "de" };
        public Settings_VM(RestApi _restApi)
        {
            restApi = _restApi;
        }

        public IList<string> Units
        {
            get => new List<string>
            {
                AppResources.Use_miles, AppResources.Use_hp
            };
        }

        public string DevicePWD
        {
            get { return BravebexProperty.DevicePWD; }
            // Stores the value first, then hands the device id and the stored password to restApi,
            // which must have been set by the constructor.
            set
            {
                BravebexProperty.DevicePWD = value;
                restApi.updateUsernamePassword(BravebexProperty.DeviceID, BravebexProperty.DevicePWD);
            }
        }

        public string ConnectionTypeText
        {
            get
            {
                // Maps the mode to a Choices label, and any other mode returns an empty string.
                // For example, ConnectionMode.BT gives Choices[1].
                if (BravebexProperty.ConnectionMode == ConnectionMode.BRAVEBEX)
                    return Choices[0];
                if (BravebexProperty.ConnectionMode == ConnectionMode.BT)
                    return Choices[1];
                if (BravebexProperty.ConnectionMode == ConnectionMode.WIFI)
                    return Choices[2];
                return "";
            }
        }

        /// <summary>
        /// A direct cast between int and the enum, so each picker position equals the enum's
        /// numeric value.
        /// </summary>
        public int ConnectionTypeIndex
        {
            get
            {
                return (int)BravebexProperty.ConnectionMode;
            }
            set
            {
                BravebexProperty.ConnectionMode = (ConnectionMode)value;
            }
        }

        /// <summary>
        /// Translates the two flags to and from selected positions in Units. For example, miles on
        /// and hp off gives [0], and setting [1] turns miles off and hp on.
        /// </summary>
        public IList<int> UnitsSelected
        {
            get
            {
                var ret = new List<int>();
                if (BravebexProperty.RegisterMiles)
                    ret.Add(0);
                if (BravebexProperty.RegisterHP)
                    ret.Add(1);
                return ret;
            }
            set
            {
                BravebexProperty.RegisterMiles = value.Contains(0);
                BravebexProperty.RegisterHP = value.Contains(1);
            }
        }

        public string[] TypeOfLanguage
        {
            get => new string[]
            {
                Localizer.GetString("English"),
                Localizer.GetString("German"),
            };
        }

        /// <summary>
        /// Maps GuiLang to a TypeOfLanguage position; any code other than "en" or "de" falls back
        /// to 0, which is English.
        /// </summary>
        public int TypeOfLanguageIndex
        {
            get => BravebexProperty.GuiLang switch
            {
                "en" => 0,
                "de" => 1,
                _ => 0,
            };
        }
    }
}
