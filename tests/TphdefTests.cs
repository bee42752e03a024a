/*
 * Runs the tphdef page end to end on hand-built HTTP requests and checks the HTML or JSON it
 * writes. Each run creates a new page and context through ProcessRequest, so runs share no state.
 * The tests cover the blank-record page, new-row requests for both grids, an index beyond the
 * count, the ConId validation event against the Conceptos table, and the self link encrypted with
 * each session's own key.
 */
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using GeneXus.Encryption;
using GeneXus.Programs;
using Npgsql;
using Xunit;

public class TphdefTests
{
   // Runs the page as the host does, on a request with the given query string.
   static string Run( string query, out HttpContext http )
   {
      StringWriter output = new StringWriter( ) ;
      // The response writes into the StringWriter, so the returned string is everything the page
      // wrote.
      http = new HttpContext( new HttpRequest( "tphdef.aspx", "http://localhost/tphdef.aspx", query), new HttpResponse( output)) ;
      new tphdef( ).ProcessRequest( http) ;
      return output.ToString( ) ;
   }

   static string Run( string query )
   {
      HttpContext http ;
      return Run( query, out http) ;
   }

   [Fact]
   public void OpenShowsNewRecordWithBlankRows( )
   {
      // Decoded because the grid JSON sits in an HTML-attribute-encoded hidden field.
      string page = HttpUtility.HtmlDecode( Run( "")) ;
      Assert.Contains( "<title>Transaccion completa</title>", page) ;
      Assert.Matches( "<link [^>]*href=\"FennovanCarmine.css\\?\\w+\"", page) ;
      Assert.Matches( "<script [^>]*src=\"messages.spa.js\\?\\w+\"", page) ;
      Assert.Contains( "src=\"tphdef.js?202611510185966\"", page) ;
      Assert.Contains( "{\"name\":\"PHCONT_0001\",\"value\":\"15\",\"enabled\":1,\"items\":[[\"15\",\"Nº funcionario\"]", page) ;
      // With 5 blank Grid1 rows, suffix 0005 is present and 0006 is absent; the last child row of
      // the last parent is 00050005.
      Assert.Contains( "{\"name\":\"PHANCHOCOL_0005\"", page) ;
      Assert.Contains( "{\"name\":\"CONID_00050005\",\"value\":\"0\",\"enabled\":1},{\"name\":\"CONDESC_00050005\",\"value\":\"\",\"enabled\":0}", page) ;
      Assert.DoesNotContain( "PHCOL_0006", page) ;
   }

   [Fact]
   public void NewRowsAreAddedToEachGrid( )
   {
      // A count of 3 from index 2 expects rows 0002 and 0003, each with an empty Grid2.
      string rows = Run( "gxajaxNewRow_Grid1&nRC_GXsfl_45=3&nGXsfl_45_idx=2&sGXsfl_45_idx=0002") ;
      Assert.Equal( 2, Regex.Matches( rows, "\"Grid2\":\\{\"Rows\":\\[\\]\\}").Count) ;
      Assert.Contains( "\"name\":\"PHCOL_0002\"", rows) ;
      Assert.Contains( "\"name\":\"PHANCHOCOL_0003\"", rows) ;
      // A count of 4 from index 3 under parent 0012 expects rows 00030012 and 00040012 but not
      // 00050012.
      rows = Run( "gxajaxNewRow_Grid2&nRC_GXsfl_72=4&nGXsfl_72_idx=3&sGXsfl_72_idx=00030012&sGXsfl_45_idx=0012") ;
      Assert.Contains( "{\"name\":\"vNRCDDELETED_69_00030012\",\"value\":\"0\",\"enabled\":1},{\"name\":\"CONID_00030012\"", rows) ;
      Assert.Contains( "\"name\":\"CONDESC_00040012\"", rows) ;
      Assert.DoesNotContain( "00050012", rows) ;
   }

   [Fact]
   public void IndexPastTheCountGivesTheEmptyContainer( )
   {
      // An index of 4 against a count of 3 yields a container with no rows.
      Assert.Equal( "{\"Rows\":[]}", Run( "gxajaxNewRow_Grid1&nRC_GXsfl_45=3&nGXsfl_45_idx=4&sGXsfl_45_idx=0004")) ;
   }

   [Fact]
   public void ValidConidLooksTheConceptUp( )
   {
      using ( NpgsqlConnection db = new NpgsqlConnection( GeneXus.Application.GxContext.Config.ConnectionStrings.ConnectionStrings["Default"].ConnectionString) )
      {
         db.Open( ) ;
         // Both ids are cleared first so 9001 holds a known description and 9002 is sure to be
         // missing, which keeps reruns repeatable.
         new NpgsqlCommand( "DELETE FROM Conceptos WHERE ConId IN (9001, 9002); INSERT INTO Conceptos VALUES (9001, 'Sueldo base')", db).ExecuteNonQuery( ) ;
      }
      Assert.Equal( "{\"values\":{\"A29ConDesc\":\"Sueldo base\"},\"messages\":[],\"focus\":\"\"}", Run( "gxajaxEvt&gxevent=VALID_CONID&CONID=9001")) ;
      // A missing ConId blanks the description, adds a ForeignKeyNotFound error for CONID and
      // moves the focus there.
      Assert.Equal( "{\"values\":{\"A29ConDesc\":\"\"},\"messages\":[{\"text\":\"No existe \\u0027Conceptos de liquidación\\u0027.\",\"id\":\"ForeignKeyNotFound\",\"type\":1,\"attribute\":\"CONID\"}],\"focus\":\"CONID\"}", Run( "gxajaxEvt&gxevent=VALID_CONID&CONID=9002")) ;
   }

   [Fact]
   public void SelfLinkDecryptsOnlyWithItsSessionKey( )
   {
      string[] links = new string[2], keys = new string[2] ;
      for ( int i = 0 ; i < 2 ; i++ )
      {
         HttpContext http ;
         // Two separate runs, each of which gets its own GX_SESSION_ID cookie and therefore its
         // own key.
         links[i] = Regex.Match( Run( "", out http), "action=\"[^?]*\\?([^\"]+)\"").Groups[1].Value ;
         keys[i] = Crypto.Decrypt64( http.Response.Cookies["GX_SESSION_ID"].Value, Crypto.GetServerKey( )) ;
      }
      string payload = "tphdef.aspx0,INS" ;
      Assert.Equal( payload+Crypto.CheckSum( payload, 6), Crypto.Decrypt64( links[0], keys[0])) ;
      Assert.Equal( payload+Crypto.CheckSum( payload, 6), Crypto.Decrypt64( links[1], keys[1])) ;
      Assert.NotEqual( keys[0], keys[1]) ;
      // Decrypting one session's link with the other session's key must not give back the payload.
      Assert.NotEqual( payload+Crypto.CheckSum( payload, 6), Crypto.Decrypt64( links[0], keys[1])) ;
   }
}
