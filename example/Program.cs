// Does the host's part, which the host stand-in in stubs/ does not: builds a document and its
// selection, then runs a command of the add-in by the class name that a ribbon button registers.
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
    /// Creates the command from the add-in assembly by its full class name, as the host does when
    /// a ribbon button is clicked, and runs it on the document.
    /// </summary>
    public static Result Run( string className, UIDocument uiDoc )
    {
      var command = (IExternalCommand)Activator.CreateInstance(
        typeof( MEPFabricationOpenJob.Application ).Assembly.GetType( className, true ) );
      string message = null;
      return command.Execute( new ExternalCommandData { Application = new UIApplication( uiDoc ) },
        ref message, new ElementSet() );
    }

    /// <summary>
    /// Arguments: the command's class name, then what to add selected: part, group (holding two
    /// parts) or other (an element of another kind).
    /// </summary>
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
          selected.Add( doc.Add( new Group( new[] { doc.Add( new FabricationPart() ), doc.Add( new FabricationPart() ) } ) ) );
        else if (kind == "other")
          selected.Add( doc.Add( new Element() ) );
      }
      var uiDoc = new UIDocument( doc );
      uiDoc.Selection.SetElementIds( selected );
      Result result = Run( args[0], uiDoc );
      Console.WriteLine( "{0}: {1} holds {2} fabrication part(s).",
        result, doc.Title, doc.Elements.OfType<FabricationPart>().Count() );
    }
  }
}
