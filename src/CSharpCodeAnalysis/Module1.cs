/////////////////////////////////////////////////////////////////
// Module1 class
// - value format of the switches in UserSettings.txt
//
public static class Module1
{
  //----< switch to its settings value >---------------------------

  public static string boolToString(bool value)
  {
    return value ? "true" : "false";
  }
  //----< settings value to switch, missing line reads false >-----

  public static bool stringToBool(string value)
  {
    // Exact, case-sensitive match, so null, empty, "True" or any other text reads as false.
    return value == "true";
  }
}
