using System;
using System.Globalization;
using System.Windows.Data;

namespace CppCliWindows
{
  /////////////////////////////////////////////////////////////////
  // HeightConverter class
  // - sizes the setup view's file list from the window's height
  //
  class HeightConverter : IValueConverter
  {
    private const double restOfWindow_ = 430;   // setup tab: window 500 high, file list 70

    //----< window height to file list height >----------------------

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // value must be a boxed double or the unboxing cast throws; a 500 high window gives a 70
      // list.
      return (double)value - restOfWindow_;
    }
    //----< file list height to window height >----------------------

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // Adds back the same 430, so the two conversions round-trip.
      return (double)value + restOfWindow_;
    }
  }
}
