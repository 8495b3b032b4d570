using System.IO;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;

namespace MEPFabricationOpenJob.Tests
{
  public class ExportJobCommandTests
  {
    const string Export = "MEPFabricationOpenJob.ExportJobCommand";

    static UIDocument Selecting( Document doc, params ElementId[] ids )
    {
      var uiDoc = new UIDocument( doc );
      uiDoc.Selection.SetElementIds( ids );
      return uiDoc;
    }

    [Fact]
    public void ExportsEachSelectedPartOnceToAMajFile()
    {
      var doc = new Document( "Model.rvt" );
      ElementId inGroupAndSelected = doc.Add( new FabricationPart() );
      ElementId group = doc.Add( new Group( new[] { inGroupAndSelected, doc.Add( new FabricationPart() ) } ) );
      string folder = Host.NewFolder();

      string output;
      Result result = Host.Run( Export, Selecting( doc, doc.Add( new FabricationPart() ), doc.Add( new FabricationPart() ),
        group, inGroupAndSelected, doc.Add( new Element() ) ), Path.Combine( folder, "job.txt" ), out output );

      Assert.Equal( Result.Succeeded, result );
      Assert.Equal( "Export Succeeded: 4 fabrication parts exported.", output );
      Assert.Equal( 4, File.ReadAllLines( Path.Combine( folder, "job.MAJ" ) ).Length );
    }

    [Fact]
    public void FailsWithoutFabricationPartsAndIsSilentWhenCancelled()
    {
      var doc = new Document( "Model.rvt" );
      string output;
      foreach (UIDocument uiDoc in new[] { Selecting( doc ), Selecting( doc, doc.Add( new Element() ) ) })
      {
        Assert.Equal( Result.Failed, Host.Run( Export, uiDoc, null, out output ) );
        Assert.Equal( "Export Failed: Select the fabrication parts you want to export.", output );
      }

      Assert.Equal( Result.Cancelled, Host.Run( Export, Selecting( doc, doc.Add( new FabricationPart() ) ), null, out output ) );
      Assert.Equal( "", output );
    }
  }
}
