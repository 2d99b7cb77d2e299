using Xunit;

namespace VisualCodeAnalyzer.Tests
{
  public class Module1Tests
  {
    //----< switches read back as saved, a missing line as false >---

    [Fact]
    public void SettingsValuesReadBackAsSaved()
    {
      Assert.True(Module1.stringToBool(Module1.boolToString(true)));
      Assert.False(Module1.stringToBool(Module1.boolToString(false)));
      // A null value, as from a missing settings line, reads false.
      Assert.False(Module1.stringToBool(null));
    }
  }
}
