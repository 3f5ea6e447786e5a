/*
 * Describes one app service entry and builds its icon on demand. Each read of IconFontImage
 * creates a new FontImageSource whose glyph is looked up by ServiceName in
 * AppShellViewModel.dicFonts. Only msgcount raises PropertyChanged, so it is the only property
 * whose changes bound views are notified of.
 */
using System.ComponentModel;
using CytaRex.ViewModels.Common;
using Xamarin.Forms;

namespace CytaRex.Models.Common
{
  public class Service : INotifyPropertyChanged
  {
    public event PropertyChangedEventHandler PropertyChanged;

    public int ServiceID { get; set; }

    public string ServiceName { get; set; }

    public string ServicePage { get; set; }

    public bool ServiceStatus { get; set; }

    public int ServiceTypeID { get; set; }

    public string APP_ID { get; set; }

    public bool Isinboxservice { get; set; }

    string _msgcount;
    public string msgcount { get => _msgcount; set { _msgcount = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(msgcount))); } }

    FontImageSource FontProp;

    public FontImageSource IconFontImage
    {
      get
      {
        // When ServiceName has no entry in dicFonts, a fixed fallback glyph is used. Because the
        // getter builds a fresh object on every read, a value assigned through the setter is
        // replaced on the next read.
        FontProp = new FontImageSource()
        {
          Size = 24,
          Color = Color.Gray,
          Glyph = AppShellViewModel
                        .dicFonts
                        .TryGetValue(ServiceName, out string glyph) ? glyph : "\uF2C2",
        };

        // The Pro-Regular family is set only on Android and iOS; other platforms use the default
        // font family.
        if (Device.RuntimePlatform == Device.Android || Device.RuntimePlatform == Device.iOS)
        {
          FontProp.FontFamily = "Pro-Regular";
        }

        return FontProp;
      }

      set
      {
        FontProp = value;
      }
    }
  }
}
