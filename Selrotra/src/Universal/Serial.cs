namespace Selrotra.Universal
{
    /// <summary>
    /// The device on the serial line (desktop: the System.IO.Ports port named by the settings;
    /// Android: the USB serial port of IBackgroundDependency). The line itself is platform code:
    /// Platform.Desktop.cs and Platform.Android.cs supply the partial members below.
    /// </summary>
    public partial class Serial : LineDevice
    {
        public override string TypeName
        {
            get { return "USB"; }
        }

        public Serial()
        {
            connectionName = defaultPortName();
            openLink();
        }

        private partial string defaultPortName();
        protected override partial bool linkOpen();
        protected override partial bool openLink();
        protected override partial void closeLink();
        protected override partial int readLink(byte[] buf);
        protected override partial void writeLink(byte[] data);
    }
}
