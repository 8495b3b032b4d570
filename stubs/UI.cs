// Stand-in for the host's API (Autodesk.Revit.Attributes, .Exceptions, .UI), not the host.
using System;
using System.Collections.Generic;
using System.Windows.Media;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.Attributes
{
  public enum TransactionMode { Manual }
  public enum RegenerationOption { Manual }

  public class TransactionAttribute : Attribute
  {
    /// <summary>
    /// The mode is dropped in this stub, while Revit's attribute keeps it as its Mode property.
    /// </summary>
    public TransactionAttribute( TransactionMode mode ) { }
  }

  public class RegenerationAttribute : Attribute
  {
    public RegenerationAttribute( RegenerationOption option ) { }
  }
}

namespace Autodesk.Revit.Exceptions
{
  public class OperationCanceledException : Exception { }
}

namespace Autodesk.Revit.UI
{
  public enum Result { Cancelled, Succeeded, Failed }

  public interface IExternalCommand
  {
    Result Execute( ExternalCommandData commandData, ref string message, ElementSet elements );
  }

  public interface IExternalApplication
  {
    Result OnStartup( UIControlledApplication application );
    Result OnShutdown( UIControlledApplication application );
  }

  public class ExternalCommandData
  {
    public UIApplication Application { get; set; }
  }

  public class UIApplication
  {
    public UIApplication( UIDocument activeUIDocument ) => ActiveUIDocument = activeUIDocument;
    public UIDocument ActiveUIDocument { get; }
  }

  public class UIDocument
  {
    public UIDocument( Document document ) => Document = document;
    public Document Document { get; }
    public Selection Selection { get; } = new Selection();
  }

  public class Selection
  {
    ICollection<ElementId> ids = new List<ElementId>();
    public ICollection<ElementId> GetElementIds() => new List<ElementId>( ids );
    public void SetElementIds( ICollection<ElementId> elementIds ) => ids = new List<ElementId>( elementIds );
  }

  /// <summary>The host's dialog is not rebuilt: the title and message go to standard output.</summary>
  public static class TaskDialog
  {
    public static void Show( string title, string mainInstruction ) => Console.WriteLine( title + ": " + mainInstruction );
  }

  public enum ContextualHelpType { ChmFile }

  public class ContextualHelp
  {
    public ContextualHelp( ContextualHelpType type, string helpPath ) => HelpPath = helpPath;
    public string HelpPath { get; }
  }

  public class UIControlledApplication
  {
    /// <summary>
    /// Revit adds the panel to the ribbon's Add-Ins tab, but this stub returns a new panel that
    /// nothing keeps.
    /// </summary>
    public RibbonPanel CreateRibbonPanel( string panelName ) => new RibbonPanel { Name = panelName };
  }

  public class RibbonPanel
  {
    public string Name { get; set; }
    public List<RibbonItem> Items { get; } = new List<RibbonItem>();

    /// <summary>
    /// Revit's AddItem takes any RibbonItemData and builds the matching kind of item, but this stub
    /// takes only pulldown data and always builds a PulldownButton.
    /// </summary>
    public RibbonItem AddItem( PulldownButtonData itemData )
    {
      Items.Add( new PulldownButton { Data = itemData } );
      return Items[Items.Count - 1];
    }
  }

  /// <summary>The images and help of a ribbon item, and of the data it is made from.</summary>
  public class RibbonItemData
  {
    public string Name { get; set; }
    public string Text { get; set; }
    public ImageSource Image { get; set; }
    public ImageSource LargeImage { get; set; }
    public bool Enabled { get; set; }
    public ContextualHelp Help { get; private set; }
    public void SetContextualHelp( ContextualHelp help ) => Help = help;
  }

  public class PulldownButtonData : RibbonItemData
  {
    public PulldownButtonData( string name, string text ) { Name = name; Text = text; }
  }

  public class PushButtonData : RibbonItemData
  {
    public PushButtonData( string name, string text, string assemblyName, string className )
    {
      Name = name; Text = text; AssemblyName = assemblyName; ClassName = className;
    }
    public string AssemblyName { get; }
    public string ClassName { get; }
  }

  public class RibbonItem : RibbonItemData
  {
    public RibbonItemData Data { get; set; }
  }

  public class PushButton : RibbonItem { }

  /// <summary>Keeps its push buttons in order, a null standing for each separator.</summary>
  public class PulldownButton : RibbonItem
  {
    public List<PushButton> Buttons { get; } = new List<PushButton>();

    public PushButton AddPushButton( PushButtonData buttonData )
    {
      Buttons.Add( new PushButton { Data = buttonData } );
      return Buttons[Buttons.Count - 1];
    }

    public void AddSeparator() => Buttons.Add( null );
  }
}
