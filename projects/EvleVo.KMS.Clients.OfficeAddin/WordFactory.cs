/*
 * Returns a new WordAddInAssistantProxy wrapping a WpsAddInAssistant when appName is "wps", or a
 * WordAddInAssistant for any other value, and also keeps it in realAssistant.
 */
namespace EvleVo.KMS.Clients.OfficeAddin
{
    public class WordFactory
    {
        static IWordAddInAssistant realAssistant;

        
        public static IWordAddInAssistant GetWordAddInAssistant( string appName = "word" )
        {
           // The match is exact and case-sensitive, so "WPS" produces the Word assistant.
           if( appName == "wps" )
           {
               realAssistant = new WordAddInAssistantProxy(new WpsAddInAssistant());
           }
           else
           {
               realAssistant = new WordAddInAssistantProxy(new WordAddInAssistant());
           }

            return realAssistant;
        }
    }
}
