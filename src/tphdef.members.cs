/*
 * Serves the page for a record with two nested grids, and defines the one database cursor that the
 * page reads. webExecute picks its work from the first query-string token: an AJAX event, a batch
 * of new rows for Grid1 or Grid2, or, for any other token, a whole HTML page opened in insert
 * mode. For the page, each Grid1 row gets its own Grid2Container of blank rows, and only
 * Grid1Container is written out, as JSON in a hidden field, so child rows travel inside their
 * parent rows. The row methods share state through fields: the SubsflControlProps methods set
 * control names from the current index strings, and the SendRow methods read those names, so they
 * must run in that order. tphdef__default describes cursor 27, which looks a description up by
 * ConId and copies the row into the two buffers that initialize hands to pr_default.
 */
using System;
using System.Data;
using GeneXus.Utils;
using GeneXus.Application;
using GeneXus.Data.NTier;
using GeneXus.Http;
using GeneXus.WebControls;
namespace GeneXus.Programs {
   public partial class tphdef
   {
      public override void webExecute( )
      {
         initialize_properties( ) ;
         gxfirstwebparm = GetFirstPar( ) ;
         // Each branch below ends in return, so an AJAX or new-row request never reaches the page
         // rendering that follows.
         if ( StringUtil.StrCmp(gxfirstwebparm, "gxajaxEvt") == 0 )
         {
            webAjaxEvent( ) ;
            return  ;
         }
         else if ( StringUtil.StrCmp(gxfirstwebparm, "gxajaxNewRow_Grid1") == 0 )
         {
            // The row count and the starting index arrive as text and are parsed as numbers, while
            // the suffix string is taken as sent.
            nRC_GXsfl_45 = (int)(NumberUtil.Val( GetPar( "nRC_GXsfl_45"), ".")) ;
            nGXsfl_45_idx = (int)(NumberUtil.Val( GetPar( "nGXsfl_45_idx"), ".")) ;
            sGXsfl_45_idx = GetPar( "sGXsfl_45_idx") ;
            gxnrGrid1_newrow( ) ;
            return  ;
         }
         else if ( StringUtil.StrCmp(gxfirstwebparm, "gxajaxNewRow_Grid2") == 0 )
         {
            nRC_GXsfl_72 = (int)(NumberUtil.Val( GetPar( "nRC_GXsfl_72"), ".")) ;
            nGXsfl_72_idx = (int)(NumberUtil.Val( GetPar( "nGXsfl_72_idx"), ".")) ;
            sGXsfl_72_idx = GetPar( "sGXsfl_72_idx") ;
            // The parent's suffix is read as well, because a Grid2 suffix is its own four digits
            // followed by the parent row's four, e.g. row 3 under Grid1 row 12 is "00030012".
            sGXsfl_45_idx = GetPar( "sGXsfl_45_idx") ;
            gxnrGrid2_newrow( ) ;
            return  ;
         }
         // Set before the standalone methods, which branch on IsIns() to choose which buttons and
         // key columns are enabled.
         Gx_mode = "INS";
         AssignAttri("", false, "Gx_mode", Gx_mode);
         InitAll1W67( ) ;
         standaloneNotModal( ) ;
         standaloneModal( ) ;
         StandaloneModalInsert( ) ;
         init_web_controls( ) ;
         // The head is written first, then the form, which posts back to the link from
         // GetSelfLink.
         context.WriteHtmlText( "<!DOCTYPE html><html><head><title>"+Form.Caption+"</title>") ;
         define_styles( ) ;
         include_jscripts( ) ;
         context.WriteHtmlText( "</head><body><form id=\""+Form.Internalname+"\" method=\"post\" action=\""+GetSelfLink( )+"\">") ;
         standaloneNotModal1W68( ) ;
         standaloneModal1W68( ) ;
         standaloneNotModal1W69( ) ;
         standaloneModal1W69( ) ;
         // Records the enabled states that the two standaloneModal methods just above computed for
         // the key columns.
         defedtPHCol_Enabled = edtPHCol_Enabled;
         defedtConId_Enabled = edtConId_Enabled;
         // Counts rows 1 to nBlankRcdUsr68, so with the default of 5 the grid gets suffixes "0001"
         // to "0005". LTrimStr gives "3" for row 3 and PadL widens it to "0003".
         nGXsfl_45_idx = 0;
         while ( nGXsfl_45_idx < nBlankRcdUsr68 )
         {
            nGXsfl_45_idx = nGXsfl_45_idx+1;
            sGXsfl_45_idx = StringUtil.PadL( StringUtil.LTrimStr( (decimal)(nGXsfl_45_idx), 4, 0), 4, "0");
            // Must precede SendRow1W68, which builds the row from the control names set here, e.g.
            // "PHCOL_0003".
            SubsflControlProps_4568( ) ;
            InitAll1W68( ) ;
            init_web_controls( ) ;
            init_level_properties68( ) ;
            SendRow1W68( ) ;
            // A new container for each Grid1 row, so each parent gets its own child rows instead
            // of collecting those of earlier parents.
            Grid2Container = new GXWebGrid( ) ;
            nGXsfl_72_idx = 0;
            while ( nGXsfl_72_idx < nBlankRcdUsr69 )
            {
               nGXsfl_72_idx = nGXsfl_72_idx+1;
               // Inner row 2 under outer row 3 gives "0002"+"0003" = "00020003", which keeps
               // control names unique across the 25 blank child rows.
               sGXsfl_72_idx = StringUtil.PadL( StringUtil.LTrimStr( (decimal)(nGXsfl_72_idx), 4, 0), 4, "0")+sGXsfl_45_idx;
               SubsflControlProps_7269( ) ;
               InitAll1W69( ) ;
               init_level_properties69( ) ;
               SendRow1W69( ) ;
            }
            // Attached after SendRow1W68 has already added Grid1Row to Grid1Container, so the
            // child grid goes into the row object that the container holds.
            Grid1Row.AddGrid("Grid2", Grid2Container);
         }
         // Only Grid1 is serialized here; each Grid2 goes out as part of its parent row's data.
         GxWebStd.gx_hidden_field( context, "Grid1ContainerData", context.httpAjaxContext.getJSONContainerResponse( Grid1Container));
         context.WriteHtmlText( "</form></body></html>") ;
      }

      protected void standaloneNotModal( )
      {
      }

      /// <summary>
      /// Runs in every mode. Delete is off only when inserting, and its state is also recorded for
      /// the AJAX answer because sendAjax is true.
      /// </summary>
      protected void standaloneModal( )
      {
         if ( IsIns( )  )
         {
            bttBtn_delete_Enabled = 0;
         }
         else
         {
            bttBtn_delete_Enabled = 1;
         }
         AssignProp("", false, bttBtn_delete_Internalname, "Enabled", StringUtil.LTrimStr( (decimal)(bttBtn_delete_Enabled), 5, 0), true);
         // There is no else branch, so in insert or update mode enter and check keep whatever
         // values they already had.
         if ( IsDlt( ) || IsDsp( ) )
         {
            bttBtn_enter_Enabled = 0;
            bttBtn_check_Enabled = 0;
         }
      }

      protected void standaloneNotModal1W68( )
      {
      }

      /// <summary>
      /// PHCol can be edited only on insert. The value reaches the client through the enabled flag
      /// that SendRow1W68 passes with the column.
      /// </summary>
      protected void standaloneModal1W68( )
      {
         if ( IsIns( )  )
         {
            edtPHCol_Enabled = 1;
         }
         else
         {
            edtPHCol_Enabled = 0;
         }
      }

      protected void standaloneNotModal1W69( )
      {
      }

      /// <summary>
      /// Same rule for ConId in Grid2: editable on insert, read-only otherwise, sent through
      /// SendRow1W69.
      /// </summary>
      protected void standaloneModal1W69( )
      {
         if ( IsIns( )  )
         {
            edtConId_Enabled = 1;
         }
         else
         {
            edtConId_Enabled = 0;
         }
      }

      /// <summary>
      /// Derives each Grid1 row's control names from the current four-digit suffix.
      /// </summary>
      protected void SubsflControlProps_4568( )
      {
         edtPHCol_Internalname = "PHCOL_"+sGXsfl_45_idx;
         edtPHCab_Internalname = "PHCAB_"+sGXsfl_45_idx;
         lstPHCont_Internalname = "PHCONT_"+sGXsfl_45_idx;
         edtPHAnchoCol_Internalname = "PHANCHOCOL_"+sGXsfl_45_idx;
      }

      /// <summary>
      /// Uses the eight-digit composite suffix, so Grid2 names differ both between rows and between
      /// parents.
      /// </summary>
      protected void SubsflControlProps_7269( )
      {
         edtavnRcdDeleted_69_Internalname = "vNRCDDELETED_69_"+sGXsfl_72_idx;
         edtConId_Internalname = "CONID_"+sGXsfl_72_idx;
         edtConDesc_Internalname = "CONDESC_"+sGXsfl_72_idx;
      }

      /// <summary>
      /// Starts a fresh Grid1Row that webExecute later adds Grid2 to. Numbers go out as trimmed
      /// integer text, e.g. 12 as "12". PHCont is passed with its list control so the options go
      /// with the value.
      /// </summary>
      protected void SendRow1W68( )
      {
         Grid1Row = new GXWebRow( ) ;
         Grid1Row.AddColumnProperties( edtPHCol_Internalname, StringUtil.LTrimStr( (decimal)(A925PHCol), 4, 0), edtPHCol_Enabled);
         Grid1Row.AddColumnProperties( edtPHCab_Internalname, StringUtil.RTrim( A926PHCab), edtPHCab_Enabled);
         Grid1Row.AddColumnProperties( lstPHCont_Internalname, StringUtil.Trim( StringUtil.Str( (decimal)(A927PHCont), 2, 0)), lstPHCont.Enabled, lstPHCont);
         Grid1Row.AddColumnProperties( edtPHAnchoCol_Internalname, StringUtil.LTrimStr( (decimal)(A928PHAnchoCol), 4, 0), edtPHAnchoCol_Enabled);
         Grid1Container.AddRow( Grid1Row);
      }

      /// <summary>
      /// Builds one Grid2 row from the current ConId and ConDesc fields and the control names set
      /// by SubsflControlProps_7269, then appends it to the Grid2Container that is current at the
      /// time.
      /// </summary>
      protected void SendRow1W69( )
      {
         Grid2Row = new GXWebRow( ) ;
         Grid2Row.AddColumnProperties( edtavnRcdDeleted_69_Internalname, StringUtil.LTrimStr( (decimal)(nRcdDeleted_69), 4, 0), edtavnRcdDeleted_69_Enabled);
         Grid2Row.AddColumnProperties( edtConId_Internalname, StringUtil.LTrimStr( (decimal)(A28ConId), 4, 0), edtConId_Enabled);
         Grid2Row.AddColumnProperties( edtConDesc_Internalname, StringUtil.RTrim( A29ConDesc), edtConDesc_Enabled);
         Grid2Container.AddRow( Grid2Row);
      }

      /// <summary>
      /// Runs before webExecute. The index strings start at the first row's suffixes, "0001" for
      /// Grid1 and "00010001" for Grid2.
      /// </summary>
      public override void initialize( )
      {
         GXKey = "";
         GXEncryptionTmp = "";
         Gx_mode = "";
         gxfirstwebparm = "";
         A921PHDsc = "";
         A923PHOrientac = "";
         A926PHCab = "";
         A29ConDesc = "";
         Z921PHDsc = "";
         Z923PHOrientac = "";
         Z926PHCab = "";
         sGXsfl_45_idx = "0001";
         sGXsfl_72_idx = "00010001";
         Form = new GXWebForm( ) ;
         cmbPHCategori = new GXCombobox( ) ;
         radPHOrientac = new GXRadio( ) ;
         lstPHCont = new GXListbox( ) ;
         Grid1Container = new GXWebGrid( ) ;
         Grid2Container = new GXWebGrid( ) ;
         Grid1Row = new GXWebRow( ) ;
         Grid2Row = new GXWebRow( ) ;
         // One-element arrays that receive a fetched row: tphdef__default.getResults writes the
         // string into buf[0] and the null flag into buf[1].
         T001W29_A29ConDesc = new string[] {""} ;
         T001W29_n29ConDesc = new bool[] {false} ;
         // The outer array holds the buffers of each cursor in the order of getCursors, so this
         // single entry belongs to cursor 27. Swapping the two inner arrays would make the casts
         // in getResults fail.
         pr_default = new DataStoreProvider(context, new GeneXus.Programs.tphdef__default(),
            new Object[][] {
                new Object[] {
               T001W29_A29ConDesc, T001W29_n29ConDesc
               }
            }
         );
      }

      private short A920PHId, A922PHCategori, Z922PHCategori, A925PHCol, A927PHCont, Z927PHCont, A928PHAnchoCol, Z928PHAnchoCol, A28ConId, nRcdDeleted_69, AnyError ;
      /// <summary>
      /// Upper bounds of the blank-row loops in webExecute: 5 Grid1 rows, each with 5 Grid2 rows.
      /// </summary>
      private short nBlankRcdUsr68 = 5, nBlankRcdUsr69 = 5 ;
      private int idxLst, nRC_GXsfl_45, nGXsfl_45_idx = 1, nRC_GXsfl_72, nGXsfl_72_idx = 1 ;
      private int edtPHCol_Enabled, defedtPHCol_Enabled, edtConId_Enabled, defedtConId_Enabled, edtConDesc_Enabled, edtavnRcdDeleted_69_Enabled, edtPHCab_Enabled, edtPHAnchoCol_Enabled ;
      private int edtPHAltFilas_Enabled, edtPHAltFilas_Backcolor, edtPHDsc_Enabled, edtPHDsc_Backcolor, edtPHId_Enabled, edtPHId_Backcolor ;
      private int bttBtn_help_Visible, bttBtn_delete_Enabled, bttBtn_delete_Visible, bttBtn_cancel_Visible, bttBtn_check_Enabled, bttBtn_check_Visible, bttBtn_enter_Enabled, bttBtn_enter_Visible ;
      private int bttBtn_get_Enabled, bttBtn_get_Visible, bttBtn_select_Visible, bttBtn_last_Visible, bttBtn_next_Visible, bttBtn_previous_Visible, bttBtn_first_Visible ;
      private int subGrid1_Allowcollapsing, subGrid1_Borderwidth, subGrid1_Backcolorstyle, subGrid2_Allowcollapsing, subGrid2_Allowselection, subGrid2_Backcolorstyle ;
      private decimal A924PHAltFilas, Z924PHAltFilas ;
      private bool n921PHDsc, n922PHCategori, n923PHOrientac, n924PHAltFilas, n926PHCab, n927PHCont, n928PHAnchoCol, n29ConDesc, bGXsfl_45_Refreshing, bGXsfl_72_Refreshing ;
      private string GXKey, GXEncryptionTmp, Gx_mode, gxfirstwebparm, sGXsfl_45_idx, sGXsfl_72_idx ;
      private string A921PHDsc, Z921PHDsc, A923PHOrientac, Z923PHOrientac, A926PHCab, Z926PHCab, A29ConDesc ;
      private string bttBtn_first_Internalname, bttBtn_previous_Internalname, bttBtn_next_Internalname, bttBtn_last_Internalname, bttBtn_select_Internalname, bttBtn_get_Internalname ;
      private string bttBtn_enter_Internalname, bttBtn_check_Internalname, bttBtn_cancel_Internalname, bttBtn_delete_Internalname, bttBtn_help_Internalname ;
      private string lblTextblock1_Internalname, lblTextblock2_Internalname, lblTextblock3_Internalname, lblTextblock4_Internalname, lblTextblock5_Internalname ;
      private string lblTextblock6_Internalname, lblTextblock7_Internalname, lblTextblock8_Internalname, lblTextblock9_Internalname ;
      private string lblTextblock6_Caption, lblTextblock7_Caption, lblTextblock8_Caption, lblTextblock9_Caption ;
      private string edtPHId_Internalname, edtPHDsc_Internalname, cmbPHCategori_Internalname, radPHOrientac_Internalname, edtPHAltFilas_Internalname ;
      private string edtPHCol_Internalname, edtPHCab_Internalname, lstPHCont_Internalname, edtPHAnchoCol_Internalname ;
      private string edtavnRcdDeleted_69_Internalname, edtConId_Internalname, edtConDesc_Internalname ;
      private string tblTable1_Internalname, tblTable2_Internalname, tblTable3_Internalname, subGrid1_Internalname, subGrid2_Internalname ;
      private string edtPHId_Jsonclick, edtPHDsc_Jsonclick, cmbPHCategori_Jsonclick, radPHOrientac_Jsonclick, edtPHAltFilas_Jsonclick ;
      private string edtPHCol_Jsonclick, edtPHCab_Jsonclick, lstPHCont_Jsonclick, edtPHAnchoCol_Jsonclick, edtavnRcdDeleted_69_Jsonclick, edtConId_Jsonclick, edtConDesc_Jsonclick ;
      private string subGrid1_Class, subGrid2_Class, subGrid2_Header ;
      private string[] T001W29_A29ConDesc ;
      private bool[] T001W29_n29ConDesc ;
      private GXWebForm Form ;
      private GXCombobox cmbPHCategori ;
      private GXRadio radPHOrientac ;
      private GXListbox lstPHCont ;
      private GXWebGrid Grid1Container, Grid2Container ;
      private GXWebRow Grid1Row, Grid2Row ;
      private DataStoreProvider pr_default ;
   }

   /// <summary>
   /// Describes the queries that pr_default runs and how a result row is copied into the page's
   /// buffers.
   /// </summary>
   public class tphdef__default : DataStoreHelperBase
   {
      public override CursorDef[] getCursors( )
      {
         // Cursor 27 takes one parameter, ConId, and getResults reads only column 0, ConDesc.
         return new CursorDef[] {
             new CursorDef(27, "T001W29", "SELECT ConDesc FROM Conceptos WHERE ConId = @ConId", new string[] {"ConId"})
         };
      }

      /// <summary>
      /// Fills buf for the given cursor from the current row; a cursor number not listed in the
      /// switch writes nothing.
      /// </summary>
      public override void getResults( int cursor ,
                                       IDataRecord rslt ,
                                       Object[] buf )
      {
         switch ( cursor )
         {
               // The null flag is written first because it decides whether GetString is called at
               // all; a database null gives "" with the flag set to true.
               case 27 :
                  ((bool[]) buf[1])[0] = rslt.IsDBNull(0);
                  ((string[]) buf[0])[0] = ((bool[]) buf[1])[0] ? "" : rslt.GetString(0);
                  return;
         }
      }
   }

}
