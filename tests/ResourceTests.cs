using Xunit;

namespace MEPFabricationOpenJob.Tests
{
  public class ResourceTests
  {
    /// <summary>
    /// On a name mismatch the ribbon buttons silently lose their icons, and the ribbon itself
    /// cannot run here without WPF, so the names Application loads are checked directly.
    /// </summary>
    [Fact]
    public void AddInEmbedsTheImagesUnderTheNamesApplicationLoads()
    {
      var addIn = typeof( Application ).Assembly;
      foreach (string name in new[] { "maj", "maj_import", "maj_export" })
        Assert.NotNull( addIn.GetManifestResourceStream( "MEPFabricationOpenJob.Resources." + name + ".png" ) );
    }
  }
}
