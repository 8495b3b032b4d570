using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;

// The file dialogs and the captured standard output are the whole process's.
[assembly: CollectionBehavior( DisableTestParallelization = true )]

namespace MEPFabricationOpenJob.Tests
{
  /// <summary>Runs a command as the host does, answering its file dialog as a user would.</summary>
  static class Host
  {
    /// <summary>Types fileName into the dialog and accepts it, or cancels when it is null.</summary>
    public static Result Run( string className, Document doc, string fileName, out string taskDialog, params ElementId[] selected )
    {
      var timer = new Timer { Interval = 100 };
      timer.Tick += ( sender, e ) =>
      {
        var dialog = System.Windows.Forms.Application.OpenForms.Cast<Form>().FirstOrDefault();
        if (dialog == null)
          return;
        timer.Stop();
        if (fileName != null)
          dialog.Controls.OfType<ComboBox>().First( box => box.DropDownStyle == ComboBoxStyle.DropDown ).Text = fileName;
        ((Button)(fileName == null ? dialog.CancelButton : dialog.AcceptButton)).PerformClick();
      };
      var stdout = Console.Out;
      var writer = new StringWriter();
      Console.SetOut( writer );
      timer.Start();
      try
      {
        return Example.Program.Run( className, doc, selected );
      }
      finally
      {
        timer.Dispose();
        Console.SetOut( stdout );
        taskDialog = writer.ToString().Trim();
      }
    }

    public static string NewFolder() => Directory.CreateDirectory( Path.Combine( Path.GetTempPath(), Path.GetRandomFileName() ) ).FullName;
  }
}
