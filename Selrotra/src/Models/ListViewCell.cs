namespace Selrotra.Models
{
    /// <summary>One suggestion of the car maker/model autocomplete list.</summary>
    public class ListViewCell
    {
        public string Text { get; set; }
        public string IdNr { get; set; }
    }
}
