// Stand-in for the GeneXus runtime (not the vendor's code): runs the page's cursor definitions on
// PostgreSQL through Npgsql, with only the members that the page calls.
using System;
using System.Collections.Generic;
using System.Data;
using Npgsql;
using GeneXus.Application;
namespace GeneXus.Data.NTier {
   public class CursorDef
   {
      public int Id ;
      public string Name, Sql ;
      public string[] Parms ;

      public CursorDef( int id, string name, string sql, string[] parms )
      {
         Id = id ;
         Name = name ;
         Sql = sql ;
         Parms = parms ;
      }
   }

   public abstract class DataStoreHelperBase
   {
      public abstract CursorDef[] getCursors( ) ;
      public abstract void getResults( int cursor, IDataRecord rslt, Object[] buf ) ;
   }

   public class DataStoreProvider
   {
      GxContext context ;
      DataStoreHelperBase helper ;
      CursorDef[] defs ;
      Object[][] buffers ;
      Dictionary<int, IDataReader> readers = new Dictionary<int, IDataReader>( ) ;
      Dictionary<int, int> status = new Dictionary<int, int>( ) ;

      // buffers holds the result arrays of each cursor, in the order of the helper's cursors.
      public DataStoreProvider( GxContext context, DataStoreHelperBase helper, Object[][] buffers )
      {
         this.context = context ;
         this.helper = helper ;
         defs = helper.getCursors( ) ;
         this.buffers = buffers ;
      }

      // Opens the cursor and reads its first row into its buffers; status 101 when there is none.
      public void execute( int cursor, Object[] parms )
      {
         close( cursor) ;
         int i = Array.FindIndex( defs, def => def.Id == cursor) ;
         NpgsqlCommand command = new NpgsqlCommand( defs[i].Sql, context.GetConnection( )) ;
         for ( int p = 0 ; p < defs[i].Parms.Length ; p++ )
         {
            command.Parameters.AddWithValue( defs[i].Parms[p], parms[p]) ;
         }
         IDataReader reader = command.ExecuteReader( ) ;
         readers[cursor] = reader ;
         status[cursor] = reader.Read( ) ? 0 : 101 ;
         if ( status[cursor] == 0 )
         {
            helper.getResults( cursor, reader, buffers[i]) ;
         }
      }

      public int getStatus( int cursor )
      {
         return status[cursor] ;
      }

      // A cursor that is not open is left alone.
      public void close( int cursor )
      {
         IDataReader reader ;
         if ( readers.TryGetValue( cursor, out reader) )
         {
            reader.Dispose( ) ;
            readers.Remove( cursor) ;
         }
      }
   }
}
