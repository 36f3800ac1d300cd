/*
 * Plain data holders with settable properties: id and name pairs for manufacturers and cars, and a
 * status, message and minutes result for a test strip.
 */
using Newtonsoft.Json;
namespace Selrotra.Universal
{

    public class Empty
    {

    }

    public class Manuf
    {
        public int id { get; set; }
        public string name { get; set; }
    }

    public class Car
    {
        public int id { get; set; }
        public string name { get; set; }
    }
    
    public class TestStripValidation
    {
        public string status { get; set; }
        public string message { get; set; }
        public string minutes { get; set; }
    }
}
