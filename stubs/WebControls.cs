// Stand-in for the GeneXus runtime (not the vendor's code): the form, the controls and the grids,
// with only the members that the page calls. Grids and rows are what the JSON answers are made of.
using System.Collections.Generic;
namespace GeneXus.WebControls {
   public class GXWebForm
   {
      public string Internalname, Headerrawhtml, Background, Caption ;
      public int Textcolor, Backcolor ;
      public GxStringCollection Jscriptsrc = new GxStringCollection( ) ;
   }

   // Read 1-based through Item, as the page does.
   public class GxStringCollection : List<string>
   {
      public object Item( int index )
      {
         return this[index-1] ;
      }
   }

   public class GXWebControl
   {
      public string Name, WebTags ;
      public int Enabled, BackColor ;
   }

   public class GXCombobox : GXWebControl
   {
      public List<string[]> Items = new List<string[]>( ) ;

      public int ItemCount
      {
         get { return Items.Count ; }
      }

      // The page adds its items again for every row: an item with the same value is replaced.
      public void addItem( string value, string description, int index )
      {
         Items.RemoveAll( item => item[0] == value) ;
         Items.Add( new string[] { value, description }) ;
      }

      // The value itself when it is an item's, else the first item's.
      public string getValidValue( string value )
      {
         return Items.Exists( item => item[0] == value) ? value : Items[0][0] ;
      }
   }

   public class GXRadio : GXCombobox { }

   public class GXListbox : GXCombobox { }

   public class GXWebGrid
   {
      public List<GXWebRow> Rows = new List<GXWebRow>( ) ;

      public void AddRow( GXWebRow row )
      {
         Rows.Add( row) ;
      }
   }

   public class GXWebRow
   {
      public List<Dictionary<string, object>> Columns = new List<Dictionary<string, object>>( ) ;
      public Dictionary<string, GXWebGrid> Grids = new Dictionary<string, GXWebGrid>( ) ;

      public void AddColumnProperties( string name, string value, int enabled, GXCombobox list = null )
      {
         Dictionary<string, object> column = new Dictionary<string, object> { {"name", name}, {"value", value}, {"enabled", enabled} } ;
         if ( list != null )
         {
            column["items"] = list.Items ;
         }
         Columns.Add( column) ;
      }

      public void AddGrid( string name, GXWebGrid grid )
      {
         Grids[name] = grid ;
      }
   }
}
