/*
 * Checks the import command through Host. The first test writes a three-part job with the export
 * command and imports it into a second document; the second imports an empty job and then cancels
 * the dialog.
 */
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;

namespace MEPFabricationOpenJob.Tests
{
  public class ImportJobCommandTests
  {
    const string Import = "MEPFabricationOpenJob.ImportJobCommand";

    [Fact]
    public void ImportsThePartsThatTheExportWrote()
    {
      var model = new Document( "Model.rvt" );
      string job = Path.Combine( Host.NewFolder(), "job.MAJ" ), output;
      Host.Run( "MEPFabricationOpenJob.ExportJobCommand", model, job, out output,
        model.Add( new FabricationPart() ), model.Add( new FabricationPart() ), model.Add( new FabricationPart() ) );

      var doc = new Document( "Other.rvt" );
      Assert.Equal( Result.Succeeded, Host.Run( Import, doc, job, out output ) );
      Assert.Equal( "Import Succeeded: 3 fabrication parts imported.", output );
      Assert.Equal( 3, doc.Elements.OfType<FabricationPart>().Count() );
    }

    [Fact]
    public void FailsOnAJobWithoutPartsAndIsSilentWhenCancelled()
    {
      var doc = new Document( "Model.rvt" );
      string job = Path.Combine( Host.NewFolder(), "empty.MAJ" ), output;
      // An empty file holds no part line, so no part is placed and the import reports failure.
      File.WriteAllText( job, "" );
      Assert.Equal( Result.Failed, Host.Run( Import, doc, job, out output ) );
      Assert.Equal( "Import Failed: Fabrication part import failed.", output );

      Assert.Equal( Result.Cancelled, Host.Run( Import, doc, null, out output ) );
      Assert.Equal( "", output );
      // Neither the failed import nor the cancelled one left any element in the document.
      Assert.Empty( doc.Elements );
    }
  }
}
