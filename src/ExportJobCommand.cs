/*
 * Collects fabrication parts from the current Revit selection, including fabrication parts that
 * are direct members of selected groups, asks the user for a MAJ file path and writes those parts
 * there as a fabrication job. Execute only wraps ExportParts and turns a user cancellation into
 * Result.Cancelled. ExportParts gathers the ids, shows the save dialog, calls the export and
 * reports the outcome in a task dialog unless the run was cancelled.
 */
#region Namespaces
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Fabrication;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;
using System.Windows.Forms;
using Diagnostics = System.Diagnostics;
using IO = System.IO;
using OperationCanceledException = Autodesk.Revit.Exceptions.OperationCanceledException;

#endregion // Namespaces

namespace MEPFabricationOpenJob
{
  /// <summary>
  /// With manual transaction mode, Revit starts no transaction around Execute.
  /// </summary>
  [TransactionAttribute( TransactionMode.Manual )]
  [RegenerationAttribute( RegenerationOption.Manual )]
  class ExportJobCommand : IExternalCommand
  {
    /// <summary>
    /// Implement IExternalCommand interface.
    /// Get selected fabrication parts and export to a MAJ file.
    /// </summary>
    public Result Execute(
      ExternalCommandData commandData,
      ref string message,
      ElementSet elements )
    {
      // This stays Failed only if ExportParts does not return; only a cancellation is caught here,
      // so any other exception goes back to Revit.
      Result result = Result.Failed;

      Document doc =
        commandData.Application.ActiveUIDocument.Document;

      UIDocument uiDoc = commandData.Application.ActiveUIDocument;

      try
      {
        result = ExportParts( doc, uiDoc );
      }
      catch (OperationCanceledException)
      {
        result = Result.Cancelled;
      }

      return result;
    }

    /// <summary>
    /// Export selected fabrication parts to a MAJ file.
    /// </summary>
    private Result ExportParts(
      Autodesk.Revit.DB.Document doc,
      UIDocument uiDoc )
    {
      Result result = Result.Failed;
      int fabPartCount = 0;
      string resultMsg = string.Empty;

      try
      {
        // Get fabrication parts from the selection...
        if (uiDoc.Selection.GetElementIds().Count > 0)
        {
          // The exact runtime type is compared, so an element is kept only if its type is
          // FabricationPart itself and not a subclass of it.
          List<ElementId> jobParts = (from elemId in uiDoc.Selection.GetElementIds()
                                      where doc.GetElement( elemId ).GetType() == typeof( FabricationPart )
                                      select elemId).ToList();

          List<ElementId> selectedGroups = (from elemId in uiDoc.Selection.GetElementIds()
                                            where doc.GetElement( elemId ).GetType() == typeof( Group )
                                            select elemId).ToList();

          if (selectedGroups.Count > 0)
          {
            foreach (ElementId groupId in selectedGroups)
            {
              Group group = doc.GetElement( groupId ) as Group;
              if (group != null)
              {
                // Only the direct members of each group are checked; a group nested inside it is a
                // member of type Group, so its contents are not searched.
                List<ElementId> memberIds = (from elemId in @group.GetMemberIds()
                                             where doc.GetElement( elemId ).GetType() == typeof( FabricationPart )
                                             select elemId).ToList();

                if (memberIds.Count > 0)
                {
                  jobParts.AddRange( memberIds );
                }
              }
            }
          }

          // A part both selected and inside a selected group is exported and counted once.
          jobParts = jobParts.Distinct().ToList();
          // For example, selecting two parts plus a group that holds one of them and one other
          // part gives three ids, so the count is 3.
          fabPartCount = jobParts.Count;

          if (fabPartCount > 0)
          {
            // Ask the user for the exported MAJ file name...
            string fileFilter = "Fabrication Job File (*.MAJ)|*.MAJ";

            var saveDialog = new SaveFileDialog
            {
              OverwritePrompt = true,
              AddExtension = true,
              DefaultExt = "MAJ",
              CheckPathExists = true,
              Filter = fileFilter,
              Title = Properties.Resources.ExportMAJCaption,
              FileName = IO.Path.GetFileNameWithoutExtension( doc.Title )
            };

            // The dialog's owner is looked up from the current process's main window handle.
            if (saveDialog.ShowDialog(
              Control.FromHandle(
              Diagnostics.Process.GetCurrentProcess().MainWindowHandle ) )
              == DialogResult.OK)
            {
              string majFileName = saveDialog.FileName;
              // The comparison ignores case, so "job.maj" is kept as it is, while "job.txt"
              // becomes "job.MAJ".
              if (string.Compare( IO.Path.GetExtension( majFileName ),
                ".MAJ", true ) != 0)
              {
                majFileName =
                  IO.Path.ChangeExtension( majFileName, ".MAJ" );
              }

              if (FabricationUtils.CreateFabricationJob(
                doc, jobParts, majFileName ))
              {
                // The count in this message is the number of ids passed to the export, not a
                // figure returned by the export.
                resultMsg = string.Format(
                  "{0} fabrication {1} exported.",
                  fabPartCount,
                  (fabPartCount > 1 ? "parts" : "part") );
                result = Result.Succeeded;
              }
              else
              {
                resultMsg = "Fabrication part export failed.";
              }
            }
            else
            {
              // Cancelling the save dialog leads to no summary dialog below.
              result = Result.Cancelled;
            }
          }
          else
          {
            // This is reached when elements are selected but none of them is a fabrication part,
            // either directly or inside a selected group.
            resultMsg =
              "Select the fabrication parts you want to export.";
          }
        }
        else
        {
          resultMsg =
             "Select the fabrication parts you want to export.";
        }
      }
      catch (OperationCanceledException)
      {
        result = Result.Cancelled;
      }

      // Both Failed and Succeeded show a dialog titled "Export Failed" or "Export Succeeded" with
      // resultMsg, and every path to these results has already set the message.
      if (result != Result.Cancelled)
      {
        TaskDialog.Show( "Export " +
          Enum.GetName( typeof( Result ), result ), resultMsg );
      }

      return result;
    }
  }
}
