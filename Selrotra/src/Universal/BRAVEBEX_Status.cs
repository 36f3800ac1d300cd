/*
 * Holds a device status record: an id string plus two integers, fw_maj and fw_min, with a
 * parameterless constructor.
 */
namespace Selrotra.Universal
{
    public class BRAVEBEX_Status
    {
        public string id { get; set; }
        public int fw_maj { get; set; }
        public int fw_min { get; set; }

        public BRAVEBEX_Status()
        {
        }
    }
}
