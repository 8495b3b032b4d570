/*
 * Drives the export command through Host, which answers its file dialog, and checks the Result,
 * the captured task-dialog text and the job file.
 */
using System.IO;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;

namespace MEPFabricationOpenJob.Tests
{
  public class ExportJobCommandTests
  {
    const string Export = "MEPFabricationOpenJob.ExportJobCommand";

    [Fact]
    public void ExportsEachSelectedPartOnceToAMajFile()
    {
      var doc = new Document( "Model.rvt" );
      ElementId inGroupAndSelected = doc.Add( new FabricationPart() );
      ElementId group = doc.Add( new Group( inGroupAndSelected, doc.Add( new FabricationPart() ) ) );
      string folder = Host.NewFolder(), output;

      // Selects two loose parts, a group of two, the group's first part again and a plain element,
      // so the parts counted once each make 4 and the element adds none.
      Assert.Equal( Result.Succeeded, Host.Run( Export, doc, Path.Combine( folder, "job.txt" ), out output,
        doc.Add( new FabricationPart() ), doc.Add( new FabricationPart() ), group, inGroupAndSelected, doc.Add( new Element() ) ) );
      Assert.Equal( "Export Succeeded: 4 fabrication parts exported.", output );
      // The name typed was job.txt, yet the four lines are read from job.MAJ.
      Assert.Equal( 4, File.ReadAllLines( Path.Combine( folder, "job.MAJ" ) ).Length );
    }

    [Fact]
    public void FailsWithoutFabricationPartsAndIsSilentWhenCancelled()
    {
      var doc = new Document( "Model.rvt" );
      string output;
      foreach (ElementId[] selected in new[] { new ElementId[0], new[] { doc.Add( new Element() ) } })
      {
        Assert.Equal( Result.Failed, Host.Run( Export, doc, null, out output, selected ) );
        Assert.Equal( "Export Failed: Select the fabrication parts you want to export.", output );
      }

      // A null file name makes Host cancel the dialog, and the command then writes nothing to
      // standard output.
      Assert.Equal( Result.Cancelled, Host.Run( Export, doc, null, out output, doc.Add( new FabricationPart() ) ) );
      Assert.Equal( "", output );
    }
  }
}
