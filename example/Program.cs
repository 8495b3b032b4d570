// Does the host's part: builds a document and its selection, then runs a command of the add-in.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace Example
{
  public static class Program
  {
    /// <summary>
    /// Selects the elements and creates the command by the class name a ribbon button registers,
    /// as the host does.
    /// </summary>
    public static Result Run( string className, Document doc, ICollection<ElementId> selected )
    {
      var uiDoc = new UIDocument( doc );
      uiDoc.Selection.SetElementIds( selected );
      var command = (IExternalCommand)Activator.CreateInstance(
        typeof( MEPFabricationOpenJob.Application ).Assembly.GetType( className, true ) );
      string message = null;
      return command.Execute( new ExternalCommandData { Application = new UIApplication( uiDoc ) },
        ref message, new ElementSet() );
    }

    [STAThread]
    static void Main( string[] args )
    {
      if (args.Length == 0)
      {
        Console.WriteLine( "usage: Example.exe COMMAND-CLASS [part|group|other]..." );
        return;
      }
      var doc = new Document( "Example.rvt" );
      var selected = new List<ElementId>();
      foreach (string kind in args.Skip( 1 ))
      {
        if (kind == "part")
          selected.Add( doc.Add( new FabricationPart() ) );
        else if (kind == "group")
          selected.Add( doc.Add( new Group( doc.Add( new FabricationPart() ), doc.Add( new FabricationPart() ) ) ) );
        else if (kind == "other")
          selected.Add( doc.Add( new Element() ) );
      }
      Result result = Run( args[0], doc, selected );
      Console.WriteLine( "{0}: {1} holds {2} fabrication part(s).",
        result, doc.Title, doc.Elements.OfType<FabricationPart>().Count() );
    }
  }
}
