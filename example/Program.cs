// Does the HMI runtime's part for the rule composer screen, and no more: it builds the screen's
// objects, hands them to ScrRuleBaseTpl01 and calls the screen as the runtime does when it opens.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Graphics.Objects.ScriptObjects;
using LanguageEditor;

namespace ValroVo.CustomLogic.Example
{
    public static class Program
    {
        /// <summary>Builds the screen's objects under the names that the screen logic looks up.</summary>
        public static GDocumentWrapper BuildScreen()
        {
            var objects = new Dictionary<string, object>
            {
                { "TextBox1", new TextBox() }, { "Label1", new Label() }, { "TextBox2", new TextBox() },
                { "Button2", new Button() }, { "ComboBox1", new ComboBox() }, { "ComboBox2", new ComboBox() },
                { "ComboBox3", new ComboBox() }, { "ComboBox4", new ComboBox() }, { "Label2", new Label() },
                { "Button1", new Button() },
            };
            return new GDocumentWrapper(new GWindow(), objects);
        }

        /// <summary>Loads the screen's language table, shipped beside the program, in the given language.</summary>
        public static void LoadLanguage(string language)
        {
            LanguageRuntime.Load(Path.Combine(AppContext.BaseDirectory, "Languages.csv"), language);
        }

        /// <summary>Evaluates each caption function with the tags that its GetTags function returns.</summary>
        public static IEnumerable<object> Captions(ScrRuleBaseTpl01 screen)
        {
            foreach (var caption in typeof(ScrRuleBaseTpl01).GetMethods().Where(m => m.Name.StartsWith("Func____")))
            {
                object tags = typeof(ScrRuleBaseTpl01).GetMethod("GetTags" + caption.Name.Substring(8)).Invoke(screen, null);
                yield return caption.Invoke(screen, new[] { tags });
            }
        }

        /// <summary>Picks the fields of "Target Left Op Right [comment words]" and clicks Insert Rule.</summary>
        public static void InsertRule(GDocumentWrapper document, ScrRuleBaseTpl01 screen, string line)
        {
            string[] fields = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            string[] comboBoxes = { "ComboBox1", "ComboBox2", "ComboBox4", "ComboBox3" };
            for (int i = 0; i < comboBoxes.Length; i++)
            {
                ((ComboBox)document.getScriptGraphicObjectByName(comboBoxes[i])).SelectedText = i < fields.Length ? fields[i] : "";
            }
            ((TextBox)document.getScriptGraphicObjectByName("TextBox2")).Text = string.Join(" ", fields.Skip(4));
            screen.Button2_MouseUp(null);
        }

        public static void Main(string[] args)
        {
            GDocumentWrapper document = BuildScreen();
            var screen = new ScrRuleBaseTpl01 { Document = document };
            LoadLanguage(args.Length > 0 ? args[0] : null);
            screen.Startup(null);
            screen.OnOpen(null);
            foreach (object caption in Captions(screen))
            {
                Console.WriteLine("Caption: " + caption);
            }

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                InsertRule(document, screen, line);
            }
            screen.Button1_MouseUp(null);
            Console.WriteLine("Rules:" + ((TextBox)document.getScriptGraphicObjectByName("TextBox1")).Text);
        }
    }
}
