#region Namespaces
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Fabrication;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;
using System.Windows.Forms;
using Diagnostics = System.Diagnostics;
using OperationCanceledException = Autodesk.Revit.Exceptions.OperationCanceledException;

#endregion // Namespaces

namespace MEPFabricationOpenJob
{
  /// <summary>
  /// Manual transaction mode: the import opens its own transaction to place the parts.
  /// </summary>
  [TransactionAttribute( TransactionMode.Manual )]
  [RegenerationAttribute( RegenerationOption.Manual )]
  class ImportJobCommand : IExternalCommand
  {
    /// <summary>
    /// Implement IExternalCommand interface.
    /// Ask for a MAJ file and place its fabrication parts in the active document.
    /// </summary>
    public Result Execute(
      ExternalCommandData commandData,
      ref string message,
      ElementSet elements )
    {
      try
      {
        return ImportParts( commandData.Application.ActiveUIDocument.Document );
      }
      catch (OperationCanceledException)
      {
        return Result.Cancelled;
      }
    }

    /// <summary>
    /// Import the fabrication parts of a MAJ file into the document.
    /// </summary>
    private Result ImportParts( Document doc )
    {
      var openDialog = new OpenFileDialog
      {
        CheckFileExists = true,
        Filter = "Fabrication Job File (*.MAJ)|*.MAJ",
        Title = Properties.Resources.ImportMAJCaption
      };

      // Owned by the host window so the dialog stays in front.
      if (openDialog.ShowDialog(
        Control.FromHandle(
        Diagnostics.Process.GetCurrentProcess().MainWindowHandle ) )
        != DialogResult.OK)
      {
        // Cancelled runs show no dialog.
        return Result.Cancelled;
      }

      Result result = Result.Failed;
      string resultMsg = "Fabrication part import failed.";

      var transaction = new Transaction( doc, Properties.Resources.ImportMAJCaption );
      transaction.Start();
      ICollection<ElementId> partIds =
        FabricationUtils.OpenFabricationJob( doc, openDialog.FileName );

      // A job with no part places nothing, so nothing is kept.
      if (partIds.Count > 0)
      {
        transaction.Commit();
        resultMsg = string.Format(
          "{0} fabrication {1} imported.",
          partIds.Count,
          (partIds.Count > 1 ? "parts" : "part") );
        result = Result.Succeeded;
      }
      else
      {
        transaction.RollBack();
      }

      TaskDialog.Show( "Import " +
        Enum.GetName( typeof( Result ), result ), resultMsg );

      return result;
    }
  }
}
