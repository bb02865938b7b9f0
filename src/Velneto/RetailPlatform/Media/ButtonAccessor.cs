namespace Velneto.RetailPlatform.Media
{
    using System.IO;
    using System.Drawing;
    using Velneto.RetailPlatform.Logging;
    using Velneto.RetailPlatform.Config;
    

    public class ButtonAccessor : TextAccessor
    {
        private static string[] ButtonStateCols = { "UP", "DOWN", "HIGHLIGHTED", "DISABLED" };

        public override void OpenDataBase(string databaseName)
        {
            base.OpenDataBase(databaseName);

            m_localizingContent = m_isOpen && GetTableRowCount("Message Description", "Messages") > 0;
        }

        public Bitmap MakeBitmap(string key, ButtonGraphicType state, string language)
        {
            // query the button state table to get the file name for the requested state and button ID
            if( key == null || key.Length == 0 )
            {
                return BitmapAccessor.MakeInvalidBitmap("(empty or null key)");
            }

            string translated_key = key;

            if (m_localizingContent)
            {
                translated_key = this[key, language];
                if (translated_key == null || translated_key.Length == 0)
                    translated_key = key;
            }

            string fn = GetValueFromDatabase("ButtonState", "ButtonID", translated_key, ButtonStateCols[(int)state]);

            // if no data is available or file name is empty, query the graphic table in case the auto-generated file name was replaced
            if (fn == null || fn.Length == 0 || fn.Equals(translated_key))
            {
                string graph_fn = key + "-" + state.ToString() + ".png";
                graph_fn = PathAccessor.Qualify(graph_fn);
                if (File.Exists(graph_fn))
                {
                    fn = graph_fn;
                }
            }

            return BitmapAccessor.MakeBitmapFromFile(fn, key+"/"+state.ToString());
        }
    }
}
