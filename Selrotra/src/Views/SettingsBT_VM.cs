using Plugin.DownloadManager;

namespace Selrotra.Views
{
  public class SettingsBT_VM 
  {
    /// <summary>
    /// No backing field here; every read and write passes through BravebexProperty.BTAddr.
    /// </summary>
    public string BTAddress { get => BravebexProperty.BTAddr; set => BravebexProperty.BTAddr = value; }
    /// <summary>
    /// Starts empty rather than null.
    /// </summary>
    public System.Collections.Generic.List<string> bravebexDevices { get; set; } = new System.Collections.Generic.List<string>();
    public SettingsBT_VM()
    {

    }
  }

}
