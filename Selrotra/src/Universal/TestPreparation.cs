/*
 * Collects the fields of a test request: language, type, car and industry details, customer mail,
 * a start time and up to four image entries, with most values held as string-keyed dictionaries.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Selrotra.Universal
{
    public class TestPreparation
    {
        public string lang { get; set; }
        public string type { get; set; }

        public Dictionary<string, string> field_car_mark { get; set; }
        public Dictionary<string, string> field_car_manufacturer { get; set; }
        public Dictionary<string, string> field_car_model { get; set; }
        public Dictionary<string, string> field_car_fuel { get; set; }
        public Dictionary<string, string> field_car_mileage { get; set; }
        public Dictionary<string, string> field_car_mileagesinceoilchange { get; set; }
        public Dictionary<string, string> field_car_yearofmanufacture { get; set; }
        public Dictionary<string, string> field_car_power { get; set; }
        public Dictionary<string, string> field_car_transmission_type { get; set; }
        /// <summary>
        /// Unlike the other dictionaries, this one is initialized, with a single "value" key mapped
        /// to "name", so callers can overwrite that entry without creating the dictionary.
        /// </summary>
        public Dictionary<string, string> test_strip_id = new Dictionary<string, string>
        {
            { "value", "name" },
        };
        public Dictionary<string, string> field_industry_id { get; set; }
        public Dictionary<string, string> field_industry_operatinghours { get; set; }
        public Dictionary<string, string> customer_mail { get; set; }
        public long starttime { get; set; }
        /// <summary>
        /// Starts as four null slots, and each must be assigned a dictionary before its keys are
        /// used.
        /// </summary>
        public Dictionary<string, int>[] images { get; set; } = new Dictionary<string, int>[4];
        

    }
}
