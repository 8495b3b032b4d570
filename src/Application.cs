using Autodesk.Revit.UI;
using System.Windows.Media.Imaging;
using Autodesk.Revit.Attributes;
using System.IO;
using MEPFabricationOpenJob.Properties;
namespace MEPFabricationOpenJob
{
    /// <summary>
    /// Implements the Revit IExternalApplication interface
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class Application : IExternalApplication
    {
        /// <summary>
        /// Revit startup event handler. Sets up the user interface.
        /// </summary>
        /// <param name="application"></param>
        /// <returns></returns>
        public Autodesk.Revit.UI.Result OnStartup(UIControlledApplication application)
        {
            // Ribbon panels and buttons can only be created during startup, so all user interface
            // setup happens here.
            CreateRibbon(application);
            return Autodesk.Revit.UI.Result.Succeeded;
        }

        /// <summary>
        /// Revit exit event handler.
        /// </summary>
        /// <param name="application"></param>
        /// <returns></returns>
        public Autodesk.Revit.UI.Result OnShutdown(UIControlledApplication application)
        {
            // Nothing is registered that needs releasing at exit.
            return Autodesk.Revit.UI.Result.Succeeded;
        }

        /// <summary>
        /// Sets up the user interface.
        /// </summary>
        /// <param name="application"></param>
        private void CreateRibbon(UIControlledApplication application)
        {
            // create a custom ribbon panel
            var ribbonPanel = application.CreateRibbonPanel(Resources.RibbonPanelName);

            // The same image serves as both the large and the small icon.
            var imgMAJ = getBitmapSource("MEPFabricationOpenJob.Resources.maj.png");
            // Create PulldownButton data
            var pulldownButtonData = new PulldownButtonData("PulldownGroup", Resources.PullDownButtonName)
            {
                LargeImage = imgMAJ,
                Image = imgMAJ,
            };

            // The help topic id is looked up in a compiled help file. This one covers the
            // pull-down as a whole, and each push button below sets its own.
            pulldownButtonData.SetContextualHelp(new ContextualHelp(ContextualHelpType.ChmFile, "HID_IMPORT_EXPORT_FAB_MAJ"));

            // add Pulldown Button
            var pulldownButton = ribbonPanel.AddItem(pulldownButtonData) as PulldownButton;


            // Create the import command data
            var cmdData = new PushButtonData(Resources.ImportMAJCaption, Resources.ImportMAJCaption, typeof(Application).Assembly.Location, "MEPFabricationOpenJob.ImportJobCommand");
            //add import commnad
            var pushButtonImport = pulldownButton.AddPushButton(cmdData);
            var imgMAJImport = getBitmapSource("MEPFabricationOpenJob.Resources.maj_import.png");
            pushButtonImport.Image = imgMAJImport;
            pushButtonImport.LargeImage = imgMAJImport;
            pushButtonImport.Enabled = true;

            pushButtonImport.SetContextualHelp(new ContextualHelp(ContextualHelpType.ChmFile, "HID_IMPORT_FAB_MAJ"));

            // Add line separators between push buttons
            pulldownButton.AddSeparator();
            // Create the export data command data
            var cmdExportData = new PushButtonData(Resources.ExportMAJCaption, Resources.ExportMAJCaption, typeof(Application).Assembly.Location, "MEPFabricationOpenJob.ExportJobCommand");
            //add export command button
            var pushButtonExport = pulldownButton.AddPushButton(cmdExportData);

            var imgMAJExport = getBitmapSource("MEPFabricationOpenJob.Resources.maj_export.png");
            pushButtonExport.Image = imgMAJExport;
            pushButtonExport.LargeImage = imgMAJExport;
            pushButtonExport.Enabled = true;

            pushButtonExport.SetContextualHelp(new ContextualHelp(ContextualHelpType.ChmFile, "HID_EXPORT_FAB_MAJ"));
        }

        private BitmapSource getBitmapSource(string resourceName)
        {
            // The name must match the embedded resource name in full, default namespace plus
            // folder plus file. On a mismatch the stream is null and the button gets no image.
            var stream = GetType().Assembly.GetManifestResourceStream(resourceName);
            // Only the first frame of the decoded image is used. With BitmapCacheOption.None the
            // frame may read from the stream later, so the stream is left open here.
            return stream != null ? BitmapDecoder.Create(stream, BitmapCreateOptions.None, BitmapCacheOption.None).Frames[0] : null;
        }
    }
}
