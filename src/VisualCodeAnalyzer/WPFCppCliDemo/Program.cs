/*
 * Runs a WPF application on an STA thread, showing a WPFCppCliDemo window as its main window.
 */
using System;
using System.Windows;

namespace CppCliWindows
{
  class Program
  {
    //----< start the window >---------------------------------------

    [STAThread]
    static void Main()
    {
      new Application().Run(new WPFCppCliDemo());
    }
  }
}
