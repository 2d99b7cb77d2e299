/*
 * Builds a three-tab WPF window that collects options for an external analyzer, keeps them between
 * runs in a text file beside the executing assembly, and launches CodeAnalyzer.exe from that same
 * folder with a command line built from the options. The constructor loads settings into
 * userSettings_ first, and the view builders then copy those values into the check boxes. After
 * that, the controls themselves are the live state, and saving reads them directly. The analysis
 * folder lives in path_, which is mirrored into both tabs' text boxes. Each start rebuilds the
 * argument string from the controls, starts the process without waiting, and then saves settings;
 * closing the window saves them too.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Diagnostics;
using System.IO;
using WPF = System.Windows;
using System.Windows.Data;
using System.Reflection;

using Forms = System.Windows.Forms;

namespace CppCliWindows
{
  /////////////////////////////////////////////////////////////////
  // MainWindow class
  // - collects analysis settings from three tabs
  // - saves and restores user settings
  // - starts the code analyzer with matching arguments
  //
  class WPFCppCliDemo : Window, IDisposable
  {
    #region private fields
      /// <summary>
      /// Window content; the status bar is docked to the bottom and the grid, added last, fills the
      /// remaining space.
      /// </summary>
      private DockPanel hDockPanel = new DockPanel();   // support docking statusbar at bottom
      private Grid hGrid = new Grid();
      private TabControl hTabControl = new TabControl();
      private TabItem hExecutionTab = new TabItem();
      private TabItem hSetupTab = new TabItem();
      private TabItem hProcModeTab = new TabItem();
      private WPF.Controls.Primitives.StatusBar hStatusBar = new WPF.Controls.Primitives.StatusBar();
      private WPF.Controls.Primitives.StatusBarItem hStatusBarItem = new WPF.Controls.Primitives.StatusBarItem();
      /// <summary>
      /// Status text that each tab's focus handler replaces with a hint for that tab.
      /// </summary>
      private TextBlock hStatus = new TextBlock();   // need to put in statusbar

    // Execution view

      private Grid hExecutionGrid = new Grid();
      /// <summary>
      /// Both Browse buttons share one dialog instance, and each handler reassigns all of its
      /// options before showing it.
      /// </summary>
      private Button hExecuteViewBrowseButton_ = new Button();
      private Button hExecuteViewStartButton_ = new Button();
      private TextBox hExecuteViewTextBox_ = new TextBox();
      private Forms.OpenFileDialog hOpenFileDialog = new Forms.OpenFileDialog();
      private StackPanel hStackPanel1 = new StackPanel();

      // Setup view

      private Grid hSetupGrid = new Grid();
      private StackPanel hHdrsStack_ = new StackPanel();
      private CheckBox hHdrs_ = new CheckBox();
      private StackPanel hImplsStack_ = new StackPanel();
      private CheckBox hImpls_ = new CheckBox();
      private StackPanel hCSharpStack_ = new StackPanel();
      private CheckBox hCSharp_ = new CheckBox();
      /// <summary>
      /// When checked, every entry of hUPattList_ except the placeholder name is appended to the
      /// command line as a pattern.
      /// </summary>
      private CheckBox hUPatt_ = new CheckBox();
      private Label hPattLabel_ = new Label();
      private StackPanel hClearStack_ = new StackPanel();
      /// <summary>
      /// Decides whether the setup tab's Browse replaces the file list and path, or only appends
      /// file names.
      /// </summary>
      private CheckBox hClear_ = new CheckBox();
      private Label hPathLabel_ = new Label();
      private TextBox hSetupViewTextBox_ = new TextBox();
      private Grid hPathPanel_ = new Grid();
      private CheckBox hMetrics_ = new CheckBox();
      private CheckBox hAST_ = new CheckBox();
      private CheckBox hSlocs_ = new CheckBox();
      private Label hHdrsLabel_ = new Label();
      private Label hImplsLabel_ = new Label();
      private Label hCSharpLabel_ = new Label();
      private Label hClearLabel_ = new Label();
      private DockPanel hUPattDock_ = new DockPanel();
      /// <summary>
      /// File names or patterns; persisted as a single comma-joined line in the settings file.
      /// </summary>
      private ListBox hUPattList_ = new ListBox();
      private DockPanel hButtonsDocker_ = new DockPanel();
      private Button hSetupBrowseButton_ = new Button();
      private Button hSetupExecuteButton_ = new Button();
      private Label hMetricsLabel_ = new Label();
      private Label hASTLabel_ = new Label();
      private Label hSlocsLabel_ = new Label();
      private Grid hModeGrid = new Grid();
      /// <summary>
      /// The four mode boxes map to the /r, /d, /b and /f switches in setCmdLineArgs.
      /// </summary>
      private CheckBox hRsltMode_ = new CheckBox();
      private CheckBox hDemoMode_ = new CheckBox();
      private CheckBox hDbugMode_ = new CheckBox();
      private CheckBox hLogFileMode_ = new CheckBox();
      /// <summary>
      /// Analysis folder shared by both tabs; it becomes the first, quoted argument of the command
      /// line.
      /// </summary>
      private string path_;
      /// <summary>
      /// Rebuilt from scratch on every call to setCmdLineArgs, so repeated calls give the same
      /// string.
      /// </summary>
      private string cmdLine_;
      /// <summary>
      /// Holds loaded or default values only until the views are built; later changes live in the
      /// controls, and saveUserSettings reads those.
      /// </summary>
      private readonly Settings userSettings_ = new Settings();
    #endregion

    public WPFCppCliDemo()
    {

      // hooking events

      this.Loaded += new System.Windows.RoutedEventHandler(this.OnLoaded);
      // Settings are saved on every close; the handler never cancels closing.
      this.Closing += new System.ComponentModel.CancelEventHandler(Unloading);

      // These handlers resize the window and change the status hint for the tab that receives
      // focus.
      hExecutionTab.GotFocus += new RoutedEventHandler(executionTabSelected);
      hSetupTab.GotFocus += new RoutedEventHandler(setupTabSelected);
      hProcModeTab.GotFocus += new RoutedEventHandler(procModeTabSelected);

      // Both Start buttons run the same handler, so the two tabs launch identical command lines.
      hExecuteViewStartButton_.Click += new RoutedEventHandler(execute);
      hExecuteViewBrowseButton_.Click += new RoutedEventHandler(browseForFolder);
      hSetupBrowseButton_.Click += new RoutedEventHandler(browseForFolderEx);
      hSetupExecuteButton_.Click += new RoutedEventHandler(execute);

      // path_ picks up a typed value only when the box loses focus, not on each keystroke.
      hExecuteViewTextBox_.LostFocus += new RoutedEventHandler(OnExecuteViewTextChanged);
      hSetupViewTextBox_.LostFocus += new RoutedEventHandler(OnSetupViewTextChanged);

      // set Window properties

      this.Title = "VisualCodeAnalyzer - Static Code Analysis";
      this.Width = 450;
      this.MinWidth = 450;
      this.Height = 320;
      this.MinHeight = 320;
      this.Name = "MainWindow";

      // Must run before the views are created, because the view builders copy userSettings_ into
      // the check boxes and this call fills hUPattList_ directly.
      getUserSettings();

      // attach dock panel to Window

      this.Content = hDockPanel;
      // The status bar is added and docked first so that the grid, as the last child, takes the
      // rest of the window.
      hDockPanel.Children.Add(hStatusBar);
      DockPanel.SetDock(hStatusBar, Dock.Bottom);
      hDockPanel.Children.Add(hGrid);

      // setup Window controls and views

      setUpTabControl();
      setUpStatusBar();
      createExecutionView();
      createSetupView();
      createDisplayModeView();

      // Initial hint; it is replaced once a tab receives focus.
      hStatus.Text = "Browse to find analysis path or enter in textbox";
    }

    /// <summary>
    /// Reads one value per line in a fixed order: path, h, cpp, cs, upatt, pattern list, cl,
    /// metrics, ast, slocs, rslt, demo, dbug, logfile. This order must match saveUserSettings line
    /// for line. Any exception inside the try, including a missing file, falls through to the
    /// defaults.
    /// </summary>
    public void getUserSettings()
    {
      string settingsPath = null;
      StreamReader sr = null;
      settingsPath = Path.GetFullPath(Assembly.GetExecutingAssembly().Location);
      settingsPath = Path.GetDirectoryName(settingsPath);
      // This check is outside the try, so a failure here propagates out of the constructor instead
      // of falling back to defaults.
      if (!Directory.Exists(settingsPath))
        throw new Exception("invalid settings path");
      settingsPath = settingsPath + "\\UserSettings.txt";
      try
      {
        sr = new StreamReader(settingsPath);
        userSettings_.path = sr.ReadLine();
        userSettings_.h = Module1.stringToBool(sr.ReadLine());
        userSettings_.cpp = Module1.stringToBool(sr.ReadLine());
        userSettings_.cs = Module1.stringToBool(sr.ReadLine());
        userSettings_.upatt = Module1.stringToBool(sr.ReadLine());

        string upattSetting = sr.ReadLine();
        // Example: the line "a.cpp,b.h" adds two entries. An empty line, which is what saving an
        // empty list writes, splits into one empty entry. If the file ends before this line,
        // ReadLine returns null, Split throws, and the defaults are used.
        string[] upattStrs = upattSetting.Split(',');
        for (int i = 0; i < upattStrs.Length; i++)
          hUPattList_.Items.Add(upattStrs[i]);

        userSettings_.cl = Module1.stringToBool(sr.ReadLine());
        userSettings_.metrics = Module1.stringToBool(sr.ReadLine());
        userSettings_.ast = Module1.stringToBool(sr.ReadLine());
        userSettings_.slocs = Module1.stringToBool(sr.ReadLine());
        userSettings_.rslt = Module1.stringToBool(sr.ReadLine());
        userSettings_.demo = Module1.stringToBool(sr.ReadLine());
        userSettings_.dbug = Module1.stringToBool(sr.ReadLine());
        userSettings_.logfile = Module1.stringToBool(sr.ReadLine());
        sr.Close();
      }
      catch (Exception)
      {
      
        // Defaults: the current directory, *.h and *.cpp patterns, the metrics display, and
        // results plus log-file modes. The list box is not touched here.
        userSettings_.path = Environment.CurrentDirectory;
        userSettings_.h = true;
        userSettings_.cpp = true;
        userSettings_.cs = false;
        userSettings_.upatt = false;
        userSettings_.upattStrs = "";
        userSettings_.cl = false;
        userSettings_.metrics = true;
        userSettings_.ast = false;
        userSettings_.slocs = false;
        userSettings_.rslt = true;
        userSettings_.demo = false;
        userSettings_.dbug = false;
        userSettings_.logfile = true;
      }
      // Whichever branch ran, both text boxes start with the same path.
      path_ = userSettings_.path;
      hExecuteViewTextBox_.Text = path_;
      hSetupViewTextBox_.Text = path_;
    }
    /// <summary>
    /// Writes the values from the live controls, not from userSettings_, in the order
    /// getUserSettings expects. Errors while writing go only to the console.
    /// </summary>
    public void saveUserSettings()
    {
      string settingsPath = null;
      StreamWriter sw = null;
      settingsPath = Path.GetFullPath(Assembly.GetExecutingAssembly().Location);
      settingsPath = Path.GetDirectoryName(settingsPath);
      // Thrown outside the try, so unlike write errors this reaches the caller.
      if (!Directory.Exists(settingsPath))
        throw new Exception("invalid settings path path");
      settingsPath = settingsPath + "\\UserSettings.txt";
      try
      {
        sw = new StreamWriter(settingsPath);
        sw.WriteLine(path_);
        // The cast to bool would throw on a null IsChecked, which would end up in the catch below.
        sw.WriteLine(Module1.boolToString((bool)hHdrs_.IsChecked));
        sw.WriteLine(Module1.boolToString((bool)hImpls_.IsChecked));
        sw.WriteLine(Module1.boolToString((bool)hCSharp_.IsChecked));
        sw.WriteLine(Module1.boolToString((bool)hUPatt_.IsChecked));
        string upattSetting = null;
        int cnt = hUPattList_.Items.Count;
        for (int i = 0; i + 1 < cnt; ++i)
          upattSetting = upattSetting + hUPattList_.Items[i] + ",";
        if (cnt > 0)
          upattSetting = upattSetting + hUPattList_.Items[cnt - 1];
        sw.WriteLine(upattSetting);
        sw.WriteLine(Module1.boolToString((bool)hClear_.IsChecked));
        sw.WriteLine(Module1.boolToString((bool)hMetrics_.IsChecked));
        sw.WriteLine(Module1.boolToString((bool)hAST_.IsChecked));
        sw.WriteLine(Module1.boolToString((bool)hSlocs_.IsChecked));
        sw.WriteLine(Module1.boolToString((bool)hRsltMode_.IsChecked));
        sw.WriteLine(Module1.boolToString((bool)hDemoMode_.IsChecked));
        sw.WriteLine(Module1.boolToString((bool)hDbugMode_.IsChecked));
        sw.WriteLine(Module1.boolToString((bool)hLogFileMode_.IsChecked));

        sw.Close();
      }
      catch (Exception ex)
      {
        // Failures are reported only on the console; the window shows nothing.
        System.Console.Write("\n\n{0}\n", ex.Message);
      }
    }
    //----< set up statusbar >---------------------------------------

    public void setUpStatusBar()
    {
      // The status TextBlock sits inside a single StatusBarItem, so writing to hStatus updates the
      // bar.
      hStatusBar.Items.Add(hStatusBarItem);
      hStatusBarItem.Content = hStatus;
      hStatusBar.Padding = new Thickness(10, 2, 10, 2);
    }
    //----< set up tab control >-------------------------------------

    public void setUpTabControl()
    {
      // Tab order here sets their display order: Execution, Applic Setup, Display Mode.
      hGrid.Children.Add(hTabControl);
      hExecutionTab.Header = "Execution";
      hSetupTab.Header = "Applic Setup";
      hProcModeTab.Header = "Display Mode";
      hTabControl.Items.Add(hExecutionTab);
      hTabControl.Items.Add(hSetupTab);
      hTabControl.Items.Add(hProcModeTab);
    }
    //----< create view to start analysis >--------------------------

    public void createExecutionView()
    {
      // The execution grid gets two rows from the helpers below. setTextBlockProperties must run
      // before setButtonsProperties, because each appends a RowDefinition and the text box expects
      // row 0 and the buttons row 1.
      Border hBorder1 = new Border();
      hBorder1.BorderThickness = new Thickness(1);
      hBorder1.Margin = new Thickness(15);
      hBorder1.BorderBrush = Brushes.LightGray;
      hBorder1.Child = hExecutionGrid;
      hExecutionTab.Content = hBorder1;

      setTextBlockProperties();
      setButtonsProperties();
    }
    //----< set up the files and directories selection UI>-----------

    public void createSetupView()
    {
      // setUpGrid creates the two columns first; the search panel goes into column 0 and the
      // displays panel into column 1.
      setUpGrid();
      setUpSearchPanel();
      setUpDisplaysPanel();
    }
    //----< set up processing mode UI>------------------------------

    public void createDisplayModeView()
    {
      // Four check box and label rows stacked vertically in a single column, each box initialised
      // from userSettings_.
      StackPanel stack=null;
      Border modeBorder = null;
      StackPanel stack1 = null, stack2 = null, stack3=null, stack4=null;
      Label label1=null, label2=null, label3=null, label4=null;
      ColumnDefinition cd1 = null;

      modeBorder = new Border();
      modeBorder.BorderThickness = new Thickness(1);
      modeBorder.Margin = new Thickness(15);
      modeBorder.BorderBrush = Brushes.LightGray;
      modeBorder.Child = hModeGrid;
      hProcModeTab.Content = modeBorder;
      cd1 = new ColumnDefinition();
      hModeGrid.ColumnDefinitions.Add(cd1);
      label1 = new Label();
      label1.Content = "Results mode";
      hRsltMode_.IsChecked = userSettings_.rslt;
      stack1 = new StackPanel();
      stack1.Orientation = Orientation.Horizontal;
      stack1.Children.Add(hRsltMode_);
      stack1.Children.Add(label1);
      label2 = new Label();
      label2.Content = "Demo mode";
      hDemoMode_.IsChecked = userSettings_.demo;
      stack2 = new StackPanel();
      stack2.Orientation = Orientation.Horizontal;
      stack2.Children.Add(hDemoMode_);
      stack2.Children.Add(label2);
      label3 = new Label();
      label3.Content = "DBug mode";
      hDbugMode_.IsChecked = userSettings_.dbug;
      stack3 = new StackPanel();
      stack3.Orientation = Orientation.Horizontal;
      stack3.Children.Add(hDbugMode_);
      stack3.Children.Add(label3);
      label4 = new Label();
      label4.Content = "Log file mode";
      hLogFileMode_.IsChecked = userSettings_.logfile;
      stack4 = new StackPanel();
      stack4.Orientation = Orientation.Horizontal;
      stack4.Children.Add(hLogFileMode_);
      stack4.Children.Add(label4);
      stack = new StackPanel();
      stack.Children.Add(stack1);
      stack.Children.Add(stack2);
      stack.Children.Add(stack3);
      stack.Children.Add(stack4);
      stack.Orientation = Orientation.Vertical;
      stack.Margin = new Thickness(30);

      Grid.SetColumn(stack, 0);

      hModeGrid.Children.Add(stack);
    }
    //----< build cmd line args from option settings >---------------

    public void setCmdLineArgs()
    {
      // Quoting keeps a path with spaces as one argument. Example: path C:\src with *.h, *.cpp,
      // metrics, results and log-file checked gives "\"C:\src\" *.h *.cpp /m /r /f". Switches
      // always appear in the order /s /a /m /r /d /b /f.
      cmdLine_ = "\"" + path_ + "\"";
      if ((bool)hHdrs_.IsChecked)
        cmdLine_ = cmdLine_ + " *.h";
      if ((bool)hImpls_.IsChecked)
        cmdLine_ = cmdLine_ + " *.cpp";
      if ((bool)hCSharp_.IsChecked)
        cmdLine_ = cmdLine_ + " *.cs";
      if ((bool)hUPatt_.IsChecked)
      {
        for (int i = 0; i < hUPattList_.Items.Count; ++i)
        {
          // Skips the placeholder name the browse dialog returns when a folder, not a file, was
          // accepted.
          if (hUPattList_.Items[i].ToString() != "FolderSelection")
          {
            // Entries are appended unquoted, so a name with spaces becomes several arguments.
            cmdLine_ = cmdLine_ + " " + hUPattList_.Items[i];
          }
        }
      }
      if ((bool)hSlocs_.IsChecked)
        cmdLine_ = cmdLine_ + " /s";
      if ((bool)hAST_.IsChecked)
        cmdLine_ = cmdLine_ + " /a";
      if ((bool)hMetrics_.IsChecked)
        cmdLine_ = cmdLine_ + " /m";
      if ((bool)hRsltMode_.IsChecked)
        cmdLine_ = cmdLine_ + " /r";
      if ((bool)hDemoMode_.IsChecked)
        cmdLine_ = cmdLine_ + " /d";
      if ((bool)hDbugMode_.IsChecked)
        cmdLine_ = cmdLine_ + " /b";
      if ((bool)hLogFileMode_.IsChecked)
        cmdLine_ = cmdLine_ + " /f";
    }
    //----< start analysis in a separate process >-------------------

    public void doExecute()
    {
      string analyPath = null;
      ProcessStartInfo info = null;
      // Clears this process's console, where launch errors below are written.
      Console.Clear();
      info = new ProcessStartInfo();
      // With shell execute off, FileName is started directly as an executable.
      info.UseShellExecute = false;

      analyPath = Path.GetFullPath(Assembly.GetExecutingAssembly().Location);
      analyPath = Path.GetDirectoryName(analyPath);
      if (!Directory.Exists(analyPath))
        throw new Exception("invalid analyzer path");
      // The analyzer is expected in the same folder as this assembly, the same folder that holds
      // UserSettings.txt.
      analyPath = analyPath + "\\CodeAnalyzer.exe";
      try
      {
        analyPath = Path.GetFullPath(analyPath);
        info.FileName = analyPath;

        // Rebuilding here is harmless even after execute has already done it, because cmdLine_ is
        // reassigned from the start.
        setCmdLineArgs();
        info.Arguments = cmdLine_;

        // Returns without waiting; the analyzer runs alongside the window.
        Process.Start(info);
      }
      catch (Exception ex)
      {
        // A missing or unstartable analyzer is reported on the console with the full path that was
        // tried.
        System.Console.Write("\n{0} = {1}", ex.Message, analyPath);
        System.Console.Write("\n{0}\n", "try rebuilding CodeAnalyzer");
      }
      // Settings are saved after every start attempt, whether it succeeded or not.
      saveUserSettings();
    }
    //----< called by buttons - start analysis >---------------------

    public void execute(object sender, RoutedEventArgs args)
    {
      setCmdLineArgs();
      doExecute();
    }
    //----< search for folders and a folder path >-------------------

    public void browseForFolder(object sender, RoutedEventArgs args)
    {
      string dummyFileName = "FolderSelection";
      string[] names;
      string folderName = "";
      Forms.DialogResult result = Forms.DialogResult.None;

      hOpenFileDialog.CheckPathExists = true;
      hOpenFileDialog.CheckFileExists = false;
      hOpenFileDialog.ShowReadOnly = false;
      hOpenFileDialog.ReadOnlyChecked = true;
      hOpenFileDialog.ValidateNames = false;
      hOpenFileDialog.Multiselect = true;
      hOpenFileDialog.FileName = dummyFileName;
      // The dialog opens in the folder currently shown in the execution tab.
      hOpenFileDialog.InitialDirectory = hExecuteViewTextBox_.Text;
      result = hOpenFileDialog.ShowDialog();

      if (result == Forms.DialogResult.OK)
      {
        // This handler always replaces the list, unlike browseForFolderEx.
        hUPattList_.Items.Clear();
        names = hOpenFileDialog.FileNames;
        // All selected names come from one folder, so the first name's directory becomes the
        // analysis path.
        folderName = Path.GetDirectoryName(names[0]);

        for (int i = 0; i < names.Length; ++i)
        {
          string fileName = Path.GetFileName(names[i]);
          hUPattList_.Items.Add(fileName);
        }
        hExecuteViewTextBox_.Text = folderName;
        hSetupViewTextBox_.Text = folderName;
        path_ = folderName;
        hExecuteViewStartButton_.IsEnabled = true;
        if (hUPattList_.Items.Count == 0)
          return;
        // The placeholder means a folder was chosen, so all three patterns are turned on and the
        // file list off. The placeholder stays in the list, but setCmdLineArgs skips it. Otherwise
        // the picked files are used as the pattern list.
        if (hUPattList_.Items[0].ToString() == dummyFileName)
        {
          hHdrs_.IsChecked = true;
          hImpls_.IsChecked = true;
          hCSharp_.IsChecked = true;
          hUPatt_.IsChecked = false;
        }
        else
        {
          hHdrs_.IsChecked = false;
          hImpls_.IsChecked = false;
          hCSharp_.IsChecked = false;
          hUPatt_.IsChecked = true;
        }
      }
    }
    //----< search for folders and a folder path >-------------------

    public void browseForFolderEx(object sender, RoutedEventArgs args)
    {
      string dummyFileName = "FolderSelection";
      string[] names;
      string folderName = "";
      Forms.DialogResult result = Forms.DialogResult.None;

      hOpenFileDialog.CheckPathExists = true;
      hOpenFileDialog.CheckFileExists = false;
      hOpenFileDialog.ShowReadOnly = false;
      hOpenFileDialog.ReadOnlyChecked = true;
      hOpenFileDialog.ValidateNames = false;
      hOpenFileDialog.Multiselect = true;
      hOpenFileDialog.FileName = dummyFileName;
      // Starts from the execution tab's box, which normally holds the same path as the setup tab's
      // box.
      hOpenFileDialog.InitialDirectory = hExecuteViewTextBox_.Text;
      result = hOpenFileDialog.ShowDialog();

      if (result == Forms.DialogResult.OK)
      {
        if ((bool)hClear_.IsChecked)
          hUPattList_.Items.Clear();
        names = hOpenFileDialog.FileNames;
        folderName = Path.GetDirectoryName(names[0]);
        for (int i = 0; i < names.Length; ++i)
        {
          string fileName = Path.GetFileName(names[i]);
          hUPattList_.Items.Add(fileName);
        }
        // The path changes only in clear mode; in append mode the names are added without changing
        // the folder.
        if ((bool)hClear_.IsChecked)
        {
          hExecuteViewTextBox_.Text = folderName;
          hSetupViewTextBox_.Text = folderName;
          path_ = folderName;
        }
        hExecuteViewStartButton_.IsEnabled = true;
        // Folder mode needs both clear mode and the placeholder first in the list. In append mode
        // the result is always file-list mode.
        if ((bool)hClear_.IsChecked && hUPattList_.Items[0].ToString() == dummyFileName)
        {
          hHdrs_.IsChecked = true;
          hImpls_.IsChecked = true;
          hCSharp_.IsChecked = true;
          hUPatt_.IsChecked = false;
        }
        else
        {
          hHdrs_.IsChecked = false;
          hImpls_.IsChecked = false;
          hCSharp_.IsChecked = false;
          hUPatt_.IsChecked = true;
        }
      }
    }
    //----< called when Window has completed loading >-------------

    public void OnLoaded(object sender, RoutedEventArgs args)
    {
      // Needed because setTextBlockProperties blanks the execution text box after getUserSettings
      // has already filled it; this restores both boxes from path_.
      hExecuteViewTextBox_.Text = path_;
      hSetupViewTextBox_.Text = path_;
    }
    //----< called when Window is about to close >-------------------

    public void Unloading(object sender,System.ComponentModel.CancelEventArgs args)
    {
      // Saves settings from the current controls; since only Closing calls this, nothing is lost
      // when the window is closed.
      saveUserSettings();
    }
    //----< copy to other tab's textbox >----------------------------

    public void OnExecuteViewTextChanged(object sender, RoutedEventArgs args)
    {
      // Copies the edited path to the other tab so both tabs and path_ agree.
      path_ = hExecuteViewTextBox_.Text;
      hSetupViewTextBox_.Text = path_;
    }
    //----< copy to other tab's textbox >----------------------------

    public void OnSetupViewTextChanged(object sender, RoutedEventArgs args)
    {
      path_ = hSetupViewTextBox_.Text;
      hExecuteViewTextBox_.Text = path_;
    }
    //----< set up TBlock properties >-------------------------------

    private void setTextBlockProperties()
    {
      // Row 0 of the execution grid is 50 px high and holds the path box inside a 25 px black
      // border.
      RowDefinition Rd1 = null;
      // Execute view 

      Border hBorder1 = new Border();

      Rd1 = new RowDefinition();
      Rd1.Height = new GridLength(50);
      hExecutionGrid.RowDefinitions.Add(Rd1);
      hExecutionGrid.Margin = new Thickness(40);

      hBorder1.BorderThickness = new Thickness(1);
      hBorder1.BorderBrush = Brushes.Black;
      hBorder1.Height = 25;
      hBorder1.Child = hExecuteViewTextBox_;

      hExecuteViewTextBox_.Padding = new Thickness(2);
      // Overwrites the path that getUserSettings put here; OnLoaded puts it back.
      hExecuteViewTextBox_.Text = "";
      hExecuteViewTextBox_.FontFamily = new FontFamily("Tahoma");
      hExecuteViewTextBox_.FontWeight = FontWeights.Normal;
      hExecuteViewTextBox_.FontSize = 14;

      Grid.SetRow(hBorder1, 0);
      hExecutionGrid.Children.Add(hBorder1);
    }
    //----< set up buttons panel >-----------------------------------

    private void setButtonsProperties()
    {
      // Row 1 is 75 px high and holds Browse and Start centred, with a 40 px empty label as a
      // spacer.
      Label labelHolder = null;

      RowDefinition Rd2 = new RowDefinition();
      Rd2.Height = new GridLength(75);
      hExecutionGrid.RowDefinitions.Add(Rd2);

      hExecuteViewBrowseButton_.Content = "Browse";
      hExecuteViewBrowseButton_.Width = 90;
      hExecuteViewBrowseButton_.Height = 20;
      hExecuteViewStartButton_.Content = "Start Analysis";
      hExecuteViewStartButton_.Width = 90;
      hExecuteViewStartButton_.Height = 20;
      hExecuteViewStartButton_.IsEnabled = true;

      hStackPanel1.Children.Add(hExecuteViewBrowseButton_);
      labelHolder = new Label();
      labelHolder.Width = 40;
      hStackPanel1.Children.Add(labelHolder);
      hStackPanel1.Children.Add(hExecuteViewStartButton_);
      hStackPanel1.Orientation = Orientation.Horizontal;
      hStackPanel1.HorizontalAlignment = HorizontalAlignment.Center;
      Grid.SetRow(hStackPanel1, 1);
      hExecutionGrid.Children.Add(hStackPanel1);
    }
    //----< set up grid for setup tab view >-------------------------

    private void setUpGrid()
    {
      // The left column takes the space that is left; the right column is fixed at 250 px for the
      // displays panel.
      ColumnDefinition cd;

      hSetupGrid.Margin = new Thickness(10);
      hSetupTab.Content = hSetupGrid;

      cd = new ColumnDefinition();
      cd.Name = "ColumnLeft";
      hSetupGrid.ColumnDefinitions.Add(cd);
      cd = new ColumnDefinition();
      cd.Name = "Column2";
      cd.Width = new GridLength(250, GridUnitType.Pixel);
      hSetupGrid.ColumnDefinitions.Add(cd);
    }
    //----< set up binding for button lay out >----------------------

    private void setUpBinding()
    {
      // Binds the list's Height one way to the window's ActualHeight through HeightConverter. The
      // PropertyPath set below replaces the "Value" path passed to the constructor. Because
      // setupFileSearch calls this last, the binding replaces the fixed Height of 70 set in
      // setupFileList.
      Binding b = new Binding("Value");
      b.Source = this;
      b.Converter = new HeightConverter();
      b.Path = new PropertyPath(ActualHeightProperty);
      b.Mode = BindingMode.OneWay;
      b.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
      BindingOperations.SetBinding(hUPattList_, HeightProperty, b);
    }
    //----< search buttons >-----------------------------------------

    private void setUpSearchButtons()
    {
      // Lays out the setup tab's Browse and Start buttons, separated by empty labels used as
      // spacers, inside hButtonsDocker_.
      Label space1 = null;
      Label space2 = null;

      hSetupBrowseButton_.Content = "Browse";
      hSetupBrowseButton_.Height = 20;
      hSetupBrowseButton_.Width = 90;
      hSetupExecuteButton_.Content = "Start Analysis";
      hSetupExecuteButton_.Height = 20;
      hSetupExecuteButton_.Width = 90;
      
      space1 = new Label();
      space1.Width = 16;
      space2 = new Label();
      space1.Width = 16;

      // Keeps the button row left-aligned within the stack rather than stretched.
      hButtonsDocker_.SetValue(DockPanel.HorizontalAlignmentProperty, HorizontalAlignment.Left);
      hButtonsDocker_.Children.Add(space1);
      hButtonsDocker_.Children.Add(hSetupBrowseButton_);
      hButtonsDocker_.Children.Add(space2);
      hButtonsDocker_.Children.Add(hSetupExecuteButton_);
    }
    //----< set up list of file names >------------------------------

    private void setupFileList()
    {
      // The pattern box and list share a dock panel; the list may already hold entries loaded by
      // getUserSettings.
      hUPatt_.IsChecked = userSettings_.upatt;
      hUPatt_.SetValue(DockPanel.HorizontalAlignmentProperty, HorizontalAlignment.Left);
      hUPattDock_.Children.Add(hUPatt_);
      hUPattList_.Height = 70;
      hUPattDock_.Children.Add(hUPattList_);
      
      hClearLabel_.Content = "clear file list on browse";
      hClear_.IsChecked = userSettings_.cl;
      // Replaces the StackPanel created in the field initialiser before anything has been added to
      // it.
      hClearStack_ = new StackPanel();
      hClearStack_.Orientation = Orientation.Horizontal;
      hClearStack_.Children.Add(hClear_);
      hClearStack_.Children.Add(hClearLabel_);
    }
    //----< set up file search view >--------------------------------

    private void setupFileSearch()
    {
      // Assembles the left column from top to bottom: heading, three pattern rows, the file list,
      // the clear option, the buttons and the path box, separated by 10 px spacer labels.
      StackPanel stkPanel = null;
      Border hBorder = null;
      Label spc1=null;
      Label spc2=null;
      Label spc3=null;

      // upattern file list

      setupFileList();

      setUpSearchButtons();
      setUpPathPanel();

      spc1 = new Label();
      spc1.Content = "";
      spc1.Height = 10;
      spc2 = new Label();
      spc2.Height = 10;
      spc3 = new Label();
      spc3.Height = 10;

      stkPanel = new StackPanel();

      stkPanel.Children.Add(hPattLabel_);
      stkPanel.Children.Add(hHdrsStack_);
      stkPanel.Children.Add(hImplsStack_);
      stkPanel.Children.Add(hCSharpStack_);
      stkPanel.Children.Add(hUPattDock_);
      stkPanel.Children.Add(spc1);
      stkPanel.Children.Add(hClearStack_);
      stkPanel.Children.Add(spc2);
      stkPanel.Children.Add(hButtonsDocker_);
      stkPanel.Children.Add(spc3);
      stkPanel.Children.Add(hPathLabel_);
      stkPanel.Children.Add(hPathPanel_);
      stkPanel.Orientation = Orientation.Vertical;

      stkPanel.Margin = new Thickness(10);
      stkPanel.Name = "StackPanelLeft";
      hBorder = new Border();
      hBorder.Child = stkPanel;
      hBorder.BorderBrush = Brushes.LightGray;
      hBorder.BorderThickness = new Thickness(1);
      hBorder.MinWidth = 200;
      hBorder.Margin = new Thickness(5);

      Grid.SetColumn(hBorder, 0);
      hSetupGrid.Children.Add(hBorder);

      // Run after the list has been added to its dock panel, so its height follows the window from
      // then on.
      setUpBinding();
    }
    //----< set up file search panel >-------------------------------

    private void setUpPathPanel()
    {
      // The setup tab's path box uses the same font settings as the execution tab's box.
      hPathLabel_.Content = "analysis path";
      hSetupViewTextBox_.Padding = new Thickness(2);
      hSetupViewTextBox_.FontFamily = new FontFamily("Tahoma");
      hSetupViewTextBox_.FontWeight = FontWeights.Normal;
      hSetupViewTextBox_.FontSize = 14;

      hPathPanel_.Children.Add(hSetupViewTextBox_);
    }
    //----< set up search pattern stacks >---------------------------

    private void setUpPatternsStacks()
    {
      // Each pattern box is initialised from userSettings_, so this must run after
      // getUserSettings.
      hPattLabel_.Content = "Search Parameters";
      hPattLabel_.FontSize = 16;
      hPattLabel_.Margin = new Thickness(10);

      hHdrsLabel_.Content = "*.h";
      hHdrs_.IsChecked = userSettings_.h;
      hHdrsStack_.Orientation = Orientation.Horizontal;
      hHdrsStack_.Children.Add(hHdrs_);
      hHdrsStack_.Children.Add(hHdrsLabel_);

      hImplsLabel_.Content = "*.cpp";
      hImpls_.IsChecked = userSettings_.cpp;
      hImplsStack_.Orientation = Orientation.Horizontal;
      hImplsStack_.Children.Add(hImpls_);
      hImplsStack_.Children.Add(hImplsLabel_);

      hCSharpLabel_.Content = "*.cs";
      hCSharp_.IsChecked = userSettings_.cs;
      hCSharpStack_.Orientation = Orientation.Horizontal;
      hCSharpStack_.Children.Add(hCSharp_);
      hCSharpStack_.Children.Add(hCSharpLabel_);
    }
    //----< set up search view >-------------------------------------

    private void setUpSearchPanel()
    {
      setUpPatternsStacks();
      setupFileSearch();
    }
    //----< set up the displays panel  >-----------------------------

    private void setUpDisplaysPanel()
    {
      // Right-column panel with the metrics, AST and SLOC display boxes, which map to /m, /a and
      // /s. The summary line is a plain label with no switch.
      StackPanel stkPanel = null;
      StackPanel stkMetricsPanel = null;
      StackPanel stkASTPanel = null;
      StackPanel stkSlocsPanel = null;
      Border hBorder = null;
      Label hDisplaysLabel = null;
      Label metricSumLabel = null;

      hDisplaysLabel = new Label();
      hDisplaysLabel.Content = "Detailed Displays";
      hDisplaysLabel.FontSize = 16;
      hDisplaysLabel.Margin = new Thickness(10);

      hMetricsLabel_.Content = "Metrics display";
      hMetrics_.IsChecked = userSettings_.metrics;

      stkMetricsPanel = new StackPanel();
      stkMetricsPanel.Orientation = Orientation.Horizontal;
      stkMetricsPanel.Children.Add(hMetrics_);
      stkMetricsPanel.Children.Add(hMetricsLabel_);

      hASTLabel_.Content = "AST display";
      hAST_.IsChecked = userSettings_.ast;
      stkASTPanel = new StackPanel();
      stkASTPanel.Orientation = Orientation.Horizontal;
      stkASTPanel.Children.Add(hAST_);
      stkASTPanel.Children.Add(hASTLabel_);

      hSlocsLabel_.Content = "Slocs display";
      hSlocs_.IsChecked = userSettings_.slocs;
      stkSlocsPanel = new StackPanel();
      stkSlocsPanel.Orientation = Orientation.Horizontal;
      stkSlocsPanel.Children.Add(hSlocs_);
      stkSlocsPanel.Children.Add(hSlocsLabel_);

      metricSumLabel = new Label();
      metricSumLabel.Content = "Metric Summary always shown";
      metricSumLabel.Margin = new Thickness(5);
      metricSumLabel.HorizontalAlignment = HorizontalAlignment.Left;

      stkPanel = new StackPanel();
      stkPanel.Children.Add(hDisplaysLabel);
      stkPanel.Children.Add(stkMetricsPanel);
      stkPanel.Children.Add(stkASTPanel);
      stkPanel.Children.Add(stkSlocsPanel);
      stkPanel.Children.Add(metricSumLabel);
      stkPanel.Orientation = Orientation.Vertical;
      stkPanel.Margin = new Thickness(10);

      hBorder = new Border();
      hBorder.Child = stkPanel;
      hBorder.BorderBrush = Brushes.LightGray;
      hBorder.BorderThickness = new Thickness(1);
      hBorder.MinWidth = 200;
      hBorder.Margin = new Thickness(5);

      Grid.SetColumn(hBorder, 1);
      hSetupGrid.Children.Add(hBorder);
    }
    //----< handle tab selections >----------------------------------

    private void executionTabSelected(object sender, RoutedEventArgs args)
    {
      // GotFocus bubbles, so this also runs when a control inside the tab takes focus. The
      // constructor's MinWidth of 450 keeps the window from actually shrinking to 400.
      this.Width = 400;
      this.Height = 320;
      hStatus.Text = "Browse to find analysis path or enter in textbox, then start";
    }
    //----< handle setup tab selections >----------------------------

    private void setupTabSelected(object sender, RoutedEventArgs args)
    {
      // The setup tab needs the larger 600x500 size to fit its two columns.
      this.Width = 600;
      this.Height = 500;
      hStatus.Text = "Use pattern settings and browse for path, or browse for files.";
    }
    //----< handle display mode tab selections >---------------------

    private void procModeTabSelected(object sender, RoutedEventArgs args)
    {
      // Same size as the execution tab; the hint suggests combining results or demo or debug mode
      // with log-file mode.
      this.Width = 400;
      this.Height = 320;
      hStatus.Text = "Typically set Results Mode and LogFile Mode - use either Results or Demo or Debug";
    }
    #region IDisposable Implementation
    private void releaseResources()
    {
    }
    /// <summary>
    /// Standard dispose pattern; cleanup runs only on the explicit Dispose path, where disposing is
    /// true.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
      if(disposing)
      {
        releaseResources();
      }
    }
    /// <summary>
    /// Suppresses finalisation once cleanup has run through Dispose(true).
    /// </summary>
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }
    #endregion
  }
}
