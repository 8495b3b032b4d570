// Stand-in for the host's API (Autodesk.Revit.DB and .DB.Fabrication): a plain model of
// elements held by id, and a plain-text stand-in of the fabrication job (MAJ) file.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Autodesk.Revit.DB
{
  public class ElementId
  {
    public ElementId( int integerValue ) => IntegerValue = integerValue;
    public int IntegerValue { get; }
    public override bool Equals( object obj ) => (obj as ElementId)?.IntegerValue == IntegerValue;
    public override int GetHashCode() => IntegerValue;
  }

  /// <summary>An element of a kind the add-in does not handle.</summary>
  public class Element
  {
    public ElementId Id { get; internal set; }
  }

  public class FabricationPart : Element { }

  public class Group : Element
  {
    readonly ElementId[] memberIds;
    public Group( params ElementId[] memberIds ) => this.memberIds = memberIds;
    public ICollection<ElementId> GetMemberIds() => new List<ElementId>( memberIds );
  }

  public class ElementSet { }

  public class Document
  {
    readonly Dictionary<ElementId, Element> elements = new Dictionary<ElementId, Element>();

    public Document( string title ) => Title = title;
    public string Title { get; }
    public IEnumerable<Element> Elements => elements.Values;

    /// <summary>Gives the element the next free id and holds it.</summary>
    public ElementId Add( Element element )
    {
      element.Id = new ElementId( elements.Count + 1 );
      elements.Add( element.Id, element );
      return element.Id;
    }

    public Element GetElement( ElementId id )
    {
      Element element;
      return elements.TryGetValue( id, out element ) ? element : null;
    }
  }

  public class Transaction
  {
    public Transaction( Document document, string name ) { }
    public void Start() { }
    public void Commit() { }
    public void RollBack() { }
  }
}

namespace Autodesk.Revit.DB.Fabrication
{
  /// <summary>The job file here is plain text: one "part &lt;id&gt;" line a fabrication part.</summary>
  public static class FabricationUtils
  {
    const string PartLine = "part ";

    public static bool CreateFabricationJob( Document document, ICollection<ElementId> partIds, string fileName )
    {
      var lines = partIds.Where( id => document.GetElement( id ) is FabricationPart )
        .Select( id => PartLine + id.IntegerValue ).ToList();
      if (lines.Count == 0)
        return false;
      File.WriteAllLines( fileName, lines );
      return true;
    }

    /// <summary>Places a new fabrication part for each part line and returns their ids.</summary>
    public static ICollection<ElementId> OpenFabricationJob( Document document, string fileName )
    {
      return File.ReadLines( fileName ).Where( line => line.StartsWith( PartLine ) )
        .Select( line => document.Add( new FabricationPart() ) ).ToList();
    }
  }
}
