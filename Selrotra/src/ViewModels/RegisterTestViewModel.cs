/*
 * Backs a test registration form with text fields for vehicle and oil details, integer selection
 * indexes for test type, transmission and language, and a start date and time. The constructor
 * first builds the localized language list and matches the stored BravebexProperty.RegisterLang
 * code to an index. It then derives the unit icon file names from the stored miles and hp flags,
 * stamps the current date and time, and resets every input through clearViewModel. The icon names
 * are computed only inside updateUnits, so they reflect the BravebexProperty flags as of its last
 * call.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using Selrotra.Universal;

namespace Selrotra.ViewModels
{
    public class RegisterTestViewModel : BaseViewModel
    {
        /// <summary>
        /// These hold icon file names rather than unit values; updateUnits fills both.
        /// </summary>
        private string _km_Miles = "";
        private string _kw_hp = "";

        /// <summary>
        /// _TypeOfTest and _TransmissionType are positions in TypeOfTestItems and
        /// TransmissionItems; clearViewModel sets them to -1, which lies outside both lists.
        /// </summary>
        private int _TypeOfTest;
        private string _LicensePlate;
        private string _CarMaker;
        private string _Year;
        private string _CarModel;
        private string _Power;
        private string _Km;
        private string _OilChangeAt;
        private string _OilDrivenKm;
        private int _TransmissionType;
        /// <summary>
        /// One index shared by LANG for the language code and LanguageItems for the display name.
        /// </summary>
        private int _Language;

        private string _EMail;
        private DateTime _StartDate;
        private TimeSpan _StartTime;
        private bool _SendButtonEnabled;

        private List<string> _LanguageItems;

        /// <summary>
        /// LANG and LANG_FULL are parallel arrays: entry i of one names the same language as entry
        /// i of the other, so their order and length must stay in step. For example, index 2 pairs
        /// "el" with "Greek".
        /// </summary>
        public static readonly string[] LANG = new[] { "de", "en", "el", "es", "fr", "id", "it", "ja", "ms", "nl", "pl", "pt", "ro", "ru", "sr", "tr", "vi" };
        private static readonly string[] LANG_FULL = new[] { "German", "English", "Greek", "Spanish", "French", "Indonesian", "Italian", "Japanese", "Malay", "Dutch", "Polish", "Portuguese", "Romanian", "Russian", "Serbian", "Turkish", "Vietnamese" };

        public int TypeOfTest
        {
            get => _TypeOfTest;
            set => SetProperty(ref _TypeOfTest, value);
        }

        /// <summary>
        /// A new array of localized names is built on each read; TypeOfTest 0 selects the first
        /// entry, 4 the last.
        /// </summary>
        public string[] TypeOfTestItems => new string[]
        {
            Localizer.GetString("Gasoline engine oil"),
            Localizer.GetString("Diesel engine oil"),
            Localizer.GetString("Transmission oil"),
            Localizer.GetString("Power steering fluid"),
            Localizer.GetString("Brake fluid"),
        };

        public string LicensePlate
        {
            get => _LicensePlate;
            set => SetProperty(ref _LicensePlate, value);
        }

        public string CarMaker
        {
            get => _CarMaker;
            set => SetProperty(ref _CarMaker, value);
        }

        public String Year
        {
            get => _Year;
            set => SetProperty(ref _Year, value);
        }

        public String CarModel
        {
            get => _CarModel;
            set => SetProperty(ref _CarModel, value);
        }

        public String Power
        {
            get => _Power;
            set => SetProperty(ref _Power, value);
        }

        public string km_Miles
        {
            get => _km_Miles;
            set => SetProperty(ref _km_Miles, value);
        }

        public string kw_hp
        {
            get => _kw_hp;
            set => SetProperty(ref _kw_hp, value);
        }

        public String Km
        {
            get => _Km;
            set => SetProperty(ref _Km, value);
        }

        public string OilChangeAt
        {
            get => _OilChangeAt;
            set => SetProperty(ref _OilChangeAt, value);
        }

        public string OilDrivenKm
        {
            get => _OilDrivenKm;
            set => SetProperty(ref _OilDrivenKm, value);
        }

        public int TransmissionType
        {
            get => _TransmissionType;
            set => SetProperty(ref _TransmissionType, value);
        }

        /// <summary>
        /// Rebuilt on each read; TransmissionType 0 selects the first entry and 1 the second.
        /// </summary>
        public string[] TransmissionItems => new string[]
        {
            Localizer.GetString("Manual"),
            Localizer.GetString("Automatic"),
        };

        public int Language
        {
            get => _Language;
            set => SetProperty(ref _Language, value);
        }

        public List<string> LanguageItems
        {
            get => _LanguageItems;
            set => SetProperty(ref _LanguageItems, value);
        }

        public string EMail
        {
            get => _EMail;
            set => SetProperty(ref _EMail, value);
        }

        public bool SendButtonEnabled
        {
            get => _SendButtonEnabled;
            set => SetProperty(ref _SendButtonEnabled, value);
        }

        /// <summary>
        /// Plain auto-property, so unlike its neighbours it does not go through SetProperty.
        /// </summary>
        public string TestStripID { get; set; }

        public DateTime StartDate
        {
            get => _StartDate;
            set => SetProperty(ref _StartDate, value);
        }

        public TimeSpan StartTime
        {
            get => _StartTime;
            set => SetProperty(ref _StartTime, value);
        }

        /// <summary>
        /// The patterns come from the culture that is current when they are read, not from the
        /// Language index chosen on this form.
        /// </summary>
        public string StartDateFormat => CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;

        public string StartTimeFormat => CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern;

        /// <summary>
        /// Starts as an empty collection rather than null.
        /// </summary>
        private ObservableCollection<Models.ListViewCell> _AutocompleteItems = new ObservableCollection<Models.ListViewCell>();
        public ObservableCollection<Models.ListViewCell> AutocompleteItems
        {
            get => _AutocompleteItems;
            set => SetProperty(ref _AutocompleteItems, value);
        }

        public RegisterTestViewModel()
        {
            // RegLangInit runs first so that LanguageItems exists before a Language index refers
            // to it.
            RegLangInit();
            updateUnits();

            // These write the backing fields directly, bypassing SetProperty. StartTime takes the
            // time-of-day part of the same instant, so date and time agree.
            _StartDate = DateTime.Now;
            _StartTime = _StartDate.TimeOfDay;
            // clearViewModel leaves StartDate and StartTime as set above and resets everything
            // else.
            clearViewModel();
        }

        public void updateUnits()
        {
            // The flag picks which label is localized, and the result is lowercased and given an
            // .svg suffix to form a file name. For example, RegisterHP false with a localized
            // label of "kW" gives "kw.svg".
            string sHP = BravebexProperty.RegisterHP ? Localizer.GetString("hp") : Localizer.GetString("kW");
            this.kw_hp = sHP.ToLower() + ".svg";

            string sMiles = BravebexProperty.RegisterMiles ? Localizer.GetString("mi") : Localizer.GetString("km");
            this.km_Miles = sMiles.ToLower() + ".svg";
        }

        /// <summary>
        /// Fills LanguageItems with the localized form of each LANG_FULL name, in LANG order, then
        /// selects the index of the stored language code.
        /// </summary>
        private void RegLangInit()
        {
            LanguageItems = new List<string>();
            foreach (var s in LANG_FULL)
                LanguageItems.Add(Localizer.GetString(s));
            // Array.IndexOf returns -1 when RegisterLang is null or not in LANG, which leaves no
            // language selected. For example, "it" gives 6.
            Language = Array.IndexOf(LANG, BravebexProperty.RegisterLang);
        }

        /// <summary>
        /// Resets every form input to empty text or a -1 selection and turns SendButtonEnabled back
        /// on. The language returns to the stored RegisterLang rather than to a blank.
        /// </summary>
        public void clearViewModel()
        {
            TypeOfTest = -1;
            LicensePlate = "";
            CarMaker = "";
            Year = "";
            CarModel = "";
            Power = "";
            Km = "";
            OilChangeAt = "";
            OilDrivenKm = "";
            TransmissionType = -1;
            Language = Array.IndexOf(LANG, BravebexProperty.RegisterLang);
            EMail = "";
            SendButtonEnabled = true;
            TestStripID = "";
        }
    }
}
