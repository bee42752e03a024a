// Stand-in for the GeneXus runtime (not the vendor's code): string, number and encryption helpers,
// with only the members that the page calls, and the namespaces that the page imports.
using System;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;
namespace GeneXus.Utils {
   public class StringUtil
   {
      // The value rounded to dec decimals, right-aligned in len characters.
      public static string Str( decimal value, int len, int dec )
      {
         return Math.Round( value, dec).ToString( "F"+dec, CultureInfo.InvariantCulture).PadLeft( len) ;
      }

      public static string LTrimStr( decimal value, int len, int dec )
      {
         return Str( value, len, dec).TrimStart( ) ;
      }

      public static string RTrim( string text )
      {
         return (text ?? "").TrimEnd( ' ') ;
      }

      public static string Trim( string text )
      {
         return (text ?? "").Trim( ' ') ;
      }

      public static string PadL( string text, int len, string pad )
      {
         return text.PadLeft( len, pad[0]) ;
      }

      // Trailing blanks do not count.
      public static int StrCmp( string a, string b )
      {
         return String.CompareOrdinal( RTrim( a), RTrim( b)) ;
      }
   }

   public class NumberUtil
   {
      // The number that the text holds, with point as its decimal separator; 0 for none.
      public static decimal Val( string text, string point )
      {
         decimal value ;
         NumberFormatInfo format = new NumberFormatInfo { NumberDecimalSeparator = point } ;
         return Decimal.TryParse( text, NumberStyles.Number, format, out value) ? value : 0 ;
      }
   }
}

namespace GeneXus.Encryption {
   public class Crypto
   {
      public static string GetServerKey( )
      {
         return GeneXus.Application.GxContext.Config.AppSettings.Settings["GXServerKey"].Value ;
      }

      // AES with a key derived from the given one and a random IV in front; URL-safe base 64.
      public static string Encrypt64( string text, string key )
      {
         using ( Aes aes = NewAes( key) )
         {
            byte[] plain = Encoding.UTF8.GetBytes( text) ;
            MemoryStream output = new MemoryStream( ) ;
            output.Write( aes.IV, 0, 16) ;
            using ( CryptoStream stream = new CryptoStream( output, aes.CreateEncryptor( ), CryptoStreamMode.Write) )
            {
               stream.Write( plain, 0, plain.Length) ;
            }
            return Convert.ToBase64String( output.ToArray( )).TrimEnd( '=').Replace( '+', '-').Replace( '/', '_') ;
         }
      }

      // "" for a text that does not decrypt with the key.
      public static string Decrypt64( string text, string key )
      {
         try
         {
            string base64 = text.Replace( '-', '+').Replace( '_', '/') ;
            byte[] data = Convert.FromBase64String( base64.PadRight( base64.Length+(4-base64.Length%4)%4, '=')) ;
            using ( Aes aes = NewAes( key) )
            {
               byte[] iv = new byte[16] ;
               Array.Copy( data, iv, 16) ;
               aes.IV = iv ;
               return Encoding.UTF8.GetString( aes.CreateDecryptor( ).TransformFinalBlock( data, 16, data.Length-16)) ;
            }
         }
         catch ( Exception )
         {
            return "" ;
         }
      }

      // The first len hex digits of the text's SHA-256.
      public static string CheckSum( string text, int len )
      {
         using ( SHA256 sha = SHA256.Create( ) )
         {
            return BitConverter.ToString( sha.ComputeHash( Encoding.UTF8.GetBytes( text))).Replace( "-", "").Substring( 0, len) ;
         }
      }

      static Aes NewAes( string key )
      {
         Aes aes = Aes.Create( ) ;
         using ( SHA256 sha = SHA256.Create( ) )
         {
            aes.Key = sha.ComputeHash( Encoding.UTF8.GetBytes( key)) ;
         }
         return aes ;
      }
   }
}

namespace GeneXus.Resources { }
namespace GeneXus.Procedure { }
namespace GeneXus.XML { }
namespace GeneXus.Web.Security { }
