namespace Selrotra
{
    /// <summary>
    /// Platform calls the shared pages need; the context and file are passed as object so the
    /// pages stay free of platform types.
    /// </summary>
    public interface ISpecificCode
    {
        bool isGPSEnabled(object context);
        bool isBluetoothEnabled(object context);
        void StartInstaller(object _context, object _file);
        void OpenPermissionIntent(object _context);
    }
}
