/*
 * Wraps image uploads as lists of single-value objects: ImageData pairs filename and data strings,
 * and ImageDataResponse carries integer fid values.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Selrotra.Universal
{
    public class Value
    {
        public string value { get; set; }
        public Value(string value)
        {
            this.value = value;
        }
    }
    public class ValueInt
    {
        public int value { get; set; }
        public ValueInt(int value)
        {
            this.value = value;
        }
    }

    public class ImageData
    {
        /// <summary>
        /// Both lists start empty, so callers add entries instead of assigning new lists.
        /// </summary>
        public List<Value> filename = new List<Value>();
        public List<Value> data = new List<Value>();
    }
    public class ImageDataResponse
    {
        public List<ValueInt> fid = new List<ValueInt>();
    }
}
