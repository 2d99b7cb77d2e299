/////////////////////////////////////////////////////////////////
// CodeAnalyzer.cs - stand-in for the analyzer that VisualCodeAnalyzer starts
// - does no analysis: prints the analysis path, the switches, and each
//   file under the path that matches a pattern or name, with its line count
//
using System;
using System.Collections.Generic;
using System.IO;

namespace CodeAnalysis
{
  class CodeAnalyzer
  {
    //----< list the files that the command line selects >-----------

    static int Main(string[] args)
    {
      string path = args.Length > 0 ? args[0] : "";
      if (!Directory.Exists(path))
      {
        Console.Write("\n  analysis path not found: \"{0}\"\n", path);
        return 1;
      }
      string switches = "";
      SortedSet<string> files = new SortedSet<string>();
      for (int i = 1; i < args.Length; ++i)
      {
        if (args[i].StartsWith("/"))
          switches = switches + " " + args[i];
        else
          files.UnionWith(Directory.GetFiles(path, args[i], SearchOption.AllDirectories));
      }
      Console.Write("\n  analysis path: {0}", path);
      Console.Write("\n  switches:{0}\n", switches);
      foreach (string file in files)
        Console.Write("\n  {0,6} lines  {1}", File.ReadAllLines(file).Length, file);
      Console.Write("\n\n");
      return 0;
    }
  }
}
