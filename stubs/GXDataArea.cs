// Stand-in for the GeneXus runtime (not the vendor's code): the web page base class, the request
// context, the message list and the AJAX answers, with only the members that the page calls.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Script.Serialization;
using Npgsql;
using GeneXus.Encryption;
using GeneXus.Utils;
namespace GeneXus.Application {
   public class GxContext
   {
      public HttpContext HttpContext ;
      public msglist GX_msglist = new msglist( ) ;
      public HttpAjaxContext httpAjaxContext = new HttpAjaxContext( ) ;
      public bool OutputEnabled = true, JsOutputEnabled = true ;
      // The settings: web.config in the application's folder.
      public static System.Configuration.Configuration Config = System.Configuration.ConfigurationManager.OpenMappedExeConfiguration( new System.Configuration.ExeConfigurationFileMap { ExeConfigFilename = System.IO.Path.Combine( AppDomain.CurrentDomain.BaseDirectory, "web.config") }, System.Configuration.ConfigurationUserLevel.None) ;
      string theme ;
      NpgsqlConnection connection ;

      public GxContext( HttpContext httpContext )
      {
         HttpContext = httpContext ;
         // Each session gets its own random key, kept in its cookie encrypted with the server key.
         if ( GetCookie( "GX_SESSION_ID") == "" )
         {
            HttpCookie cookie = new HttpCookie( "GX_SESSION_ID", Crypto.Encrypt64( Guid.NewGuid( ).ToString( "N"), Crypto.GetServerKey( ))) ;
            HttpContext.Request.Cookies.Set( cookie) ;
            HttpContext.Response.Cookies.Set( cookie) ;
         }
      }

      public string GetCookie( string name )
      {
         HttpCookie cookie = HttpContext.Request.Cookies[name] ;
         return cookie == null ? "" : cookie.Value ;
      }

      public bool isSpaRequest( )
      {
         return HttpContext.Request.Headers["X-SPA-REQUEST"] != null ;
      }

      public void SetDefaultTheme( string name )
      {
         theme = name ;
      }

      public string GetTheme( )
      {
         return theme ;
      }

      public void WriteHtmlText( string text )
      {
         if ( OutputEnabled )
         {
            HttpContext.Response.Write( text) ;
         }
      }

      public void AddJavascriptSource( string file, string token, bool userDefined, bool async )
      {
         if ( JsOutputEnabled )
         {
            WriteHtmlText( "<script type=\"text/javascript\" src=\""+file+token+"\"></script>") ;
         }
      }

      public NpgsqlConnection GetConnection( )
      {
         if ( connection == null )
         {
            connection = new NpgsqlConnection( Config.ConnectionStrings.ConnectionStrings["Default"].ConnectionString) ;
            connection.Open( ) ;
         }
         return connection ;
      }

      public void CloseConnections( )
      {
         if ( connection != null )
         {
            connection.Close( ) ;
            connection = null ;
         }
      }
   }

   public class msglist
   {
      public int DisplayMode ;
      public List<Dictionary<string, object>> Items = new List<Dictionary<string, object>>( ) ;

      public void addItem( string text, string id, int type, string attribute )
      {
         Items.Add( new Dictionary<string, object> { {"text", text}, {"id", id}, {"type", type}, {"attribute", attribute} }) ;
      }
   }

   public class HttpAjaxContext
   {
      public string getJSONContainerResponse( GeneXus.WebControls.GXWebGrid container )
      {
         return new JavaScriptSerializer( ).Serialize( container) ;
      }
   }
}

namespace GeneXus.Http {
   using GeneXus.Application;

   public abstract class GXDataArea : IHttpHandler
   {
      protected GxContext context ;
      protected string GX_FocusControl = "" ;
      protected bool IsMain ;
      Dictionary<string, string> eventMetadata = new Dictionary<string, string>( ) ;
      Dictionary<string, string> ajaxValues = new Dictionary<string, string>( ) ;

      public bool IsReusable
      {
         get { return false ; }
      }

      public void ProcessRequest( HttpContext httpContext )
      {
         context = new GxContext( httpContext) ;
         IsMain = true ;
         initialize( ) ;
         webExecute( ) ;
         cleanup( ) ;
      }

      public abstract void initialize( ) ;
      public abstract void webExecute( ) ;
      public abstract string GetSelfLink( ) ;
      public abstract String GetPgmname( ) ;
      public abstract String GetPgmdesc( ) ;
      public abstract void initialize_properties( ) ;
      public abstract bool SupportAjaxEvent( ) ;
      public abstract string AjaxOnSessionTimeout( ) ;
      public abstract void InitializeDynEvents( ) ;
      public abstract void cleanup( ) ;

      protected msglist GX_msglist
      {
         get { return context.GX_msglist ; }
      }

      // The first query string token that has no value names the request, e.g. tphdef.aspx?gxajaxEvt.
      protected string GetFirstPar( )
      {
         string[] names = context.HttpContext.Request.QueryString.GetValues( null) ;
         return names == null ? "" : names[0] ;
      }

      protected string GetPar( string name )
      {
         return context.HttpContext.Request.Params[name] ?? "" ;
      }

      protected void setEventMetadata( string name, string metadata )
      {
         string text ;
         eventMetadata.TryGetValue( name, out text) ;
         eventMetadata[name] = text+metadata ;
      }

      // Runs the AJAX event named by gxevent: its iparms are set from the posted fields, its handler
      // is called, and the answer holds the values sent by AssignAttri, the messages and the focus.
      protected void webAjaxEvent( )
      {
         if ( ! SupportAjaxEvent( ) )
         {
            return ;
         }
         InitializeDynEvents( ) ;
         string metadata = eventMetadata[GetPar( "gxevent")] ;
         string iparms = metadata.Substring( 0, metadata.IndexOf( ",oparms:")) ;
         foreach ( Match m in Regex.Matches( iparms, "av:'(\\w+)',fld:'(\\w+)'") )
         {
            FieldInfo field = GetType( ).GetField( m.Groups[1].Value, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) ;
            string value = GetPar( m.Groups[2].Value) ;
            field.SetValue( this, field.FieldType == typeof(string) ? value : Convert.ChangeType( NumberUtil.Val( value, "."), field.FieldType)) ;
         }
         GetType( ).GetMethod( Regex.Match( metadata, "handler:'(\\w+)'").Groups[1].Value).Invoke( this, null) ;
         AddString( new JavaScriptSerializer( ).Serialize( new Dictionary<string, object> { {"values", ajaxValues}, {"messages", GX_msglist.Items}, {"focus", GX_FocusControl} })) ;
      }

      protected void AssignAttri( string prefix, bool refresh, string name, string value )
      {
         ajaxValues[name] = value ;
      }

      protected void AssignProp( string prefix, bool refresh, string control, string property, string value, bool sendAjax )
      {
         if ( sendAjax )
         {
            ajaxValues[control+"."+property] = value ;
         }
      }

      protected void AddThemeStyleSheetFile( string path, string file, string token )
      {
         context.WriteHtmlText( "<link rel=\"stylesheet\" type=\"text/css\" href=\""+path+file+token+"\"/>") ;
      }

      // Changes with every build, so clients fetch the files again after a new deployment.
      protected string GetCacheInvalidationToken( )
      {
         return typeof(GXDataArea).Assembly.ManifestModule.ModuleVersionId.ToString( "N") ;
      }

      protected bool isOutputEnabled( )
      {
         return context.OutputEnabled ;
      }

      protected void enableOutput( )
      {
         context.OutputEnabled = true ;
      }

      protected void disableOutput( )
      {
         context.OutputEnabled = false ;
      }

      protected void enableJsOutput( )
      {
         context.JsOutputEnabled = true ;
      }

      protected void disableJsOutput( )
      {
         context.JsOutputEnabled = false ;
      }

      protected void AddString( string text )
      {
         context.HttpContext.Response.Write( text) ;
      }

      protected void flushBuffer( )
      {
         context.HttpContext.Response.Flush( ) ;
      }

      protected string formatLink( string link )
      {
         return VirtualPathUtility.AppendTrailingSlash( context.HttpContext.Request.ApplicationPath ?? "/")+link ;
      }

      protected string UrlEncode( string text )
      {
         return HttpUtility.UrlEncode( text) ;
      }

      protected string Decrypt64( string text, string key )
      {
         return Crypto.Decrypt64( text, key) ;
      }

      protected string UriEncrypt64( string text, string key )
      {
         return Crypto.Encrypt64( text, key) ;
      }
   }

   public class GxWebStd
   {
      // The grids' answers are JSON unless a content type is given.
      public static void set_html_headers( GxContext context, int status, string statusDescription, string contentType )
      {
         context.HttpContext.Response.ContentType = contentType.Length > 0 ? contentType : "application/json" ;
      }

      public static void gx_hidden_field( GxContext context, string name, string value )
      {
         context.WriteHtmlText( "<input type=\"hidden\" name=\""+name+"\" value=\""+HttpUtility.HtmlAttributeEncode( value)+"\"/>") ;
      }
   }
}
