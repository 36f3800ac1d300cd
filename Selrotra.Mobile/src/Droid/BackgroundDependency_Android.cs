/*
 * Registered with the Xamarin.Forms DependencyService as IBackgroundDependency; returns the USB
 * manager and serial port that MainActivity keeps in static fields, so callers get null until a
 * search finds a port and again after a detach.
 */
using Android.Hardware.Usb;
using Hoho.Android.UsbSerial.Driver;
using Hoho.Android.UsbSerial.Extensions;
using Hoho.Android.UsbSerial.Util;
using Selrotra.Universal;
using System;

[assembly: Xamarin.Forms.Dependency(typeof(Selrotra.Droid.BackgroundDependency_Android))]
namespace Selrotra.Droid
{
  public class BackgroundDependency_Android : Java.Lang.Object, IBackgroundDependency
  {

    public UsbSerialPort getSerialPort()
    {
      return MainActivity.usbSerialPort;
    }

    public UsbManager getUsbManager()
    {
      return MainActivity.usbManager;
    }
  }
}
