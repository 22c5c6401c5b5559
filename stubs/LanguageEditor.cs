// Stand-in for the HMI runtime: its language tables, read from a CSV file whose first column
// holds the source texts and whose header names each language column.
using System;
using System.Collections.Generic;
using Microsoft.VisualBasic.FileIO;

namespace LanguageEditor
{
    public static class LanguageRuntime
    {
        private static Dictionary<string, string> s_Texts = new Dictionary<string, string>();

        /// <summary>The host's part: loads the table and picks the language (null: the source texts).</summary>
        public static void Load(string path, string language)
        {
            var texts = new Dictionary<string, string>();
            using (var parser = new TextFieldParser(path))
            {
                parser.SetDelimiters(",");
                int column = Array.IndexOf(parser.ReadFields(), language);
                while (column > 0 && !parser.EndOfData)
                {
                    string[] row = parser.ReadFields();
                    if (column < row.Length && row[column] != "") texts[row[0]] = row[column];
                }
            }
            s_Texts = texts;
        }

        /// <summary>The text of the key in the picked language, or the key itself where there is none.</summary>
        public static object GetValue(string key)
        {
            string text;
            return s_Texts.TryGetValue(key, out text) ? text : key;
        }
    }
}
