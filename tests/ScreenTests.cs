using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Graphics.Objects.ScriptObjects;
using Kernel.Logic;
using ValroVo.CustomLogic;
using ValroVo.CustomLogic.Example;
using Xunit;

// The tests share the console and the language table, which are static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ValroVo.CustomLogic.Tests
{
    public class ScreenTests
    {
        private readonly GDocumentWrapper m_Document = Program.BuildScreen();
        private readonly ScrRuleBaseTpl01 m_Screen;
        private int m_Calls;

        public ScreenTests()
        {
            m_Screen = new ScrRuleBaseTpl01 { Document = m_Document };
        }

        private TextBox TextBox1 { get { return (TextBox)m_Document.getScriptGraphicObjectByName("TextBox1"); } }

        /// <summary>
        /// Redirects the console for the action alone. The finally block puts the old writer back
        /// even when the action throws, so later tests do not keep writing into this writer.
        /// </summary>
        private static string Output(Action action)
        {
            var writer = new StringWriter();
            TextWriter previous = Console.Out;
            Console.SetOut(writer);
            try { action(); } finally { Console.SetOut(previous); }
            return writer.ToString();
        }

        /// <summary>
        /// Both the changing and the changed event feed this one counter.
        /// </summary>
        private void Count(string screenTag) { m_Calls++; }

        [Fact]
        public void InsertRuleAppendsEachRuleOnItsOwnLine()
        {
            Program.InsertRule(m_Document, m_Screen, "Flow In1 + In2 check it");
            Program.InsertRule(m_Document, m_Screen, "Level Tank1 - Tank2");
            // Each rule starts with a newline. "Flow In1 + In2 check it" fills ComboBox1, 2, 4 and
            // 3 with Flow, In1, + and In2, and puts "check it" after "//". With no comment words,
            // a bare "//" remains.
            Assert.Equal("\n@Flow = @In1 + @In2;  //check it\n@Level = @Tank1 - @Tank2;  //", TextBox1.Text);
        }

        [Fact]
        public void CaptionsComeFromTheLanguageTableAndNeedNoTags()
        {
            Program.LoadLanguage("de");
            var captions = Program.Captions(m_Screen).ToList();
            Assert.Contains("Regel einfügen", captions);
            Assert.Contains("+", captions);
            Assert.Contains("=", captions);
            foreach (MethodInfo tags in typeof(ScrRuleBaseTpl01).GetMethods().Where(m => m.Name.StartsWith("GetTags") || m.Name.StartsWith("GetScreenTags")))
            {
                Assert.Empty((Array)tags.Invoke(m_Screen, null));
            }
        }

        [Fact]
        public void OpeningStartsTheServiceClientAndLogsOnOpen()
        {
            // Startup runs before OnOpen, the same order that Main uses.
            string output = Output(() => { m_Screen.Startup(null); m_Screen.OnOpen(null); });
            Assert.Contains("Service client started: Startup", output);
            Assert.Contains("Error [User] The function 'OnOpen' in 'ScrRuleBaseTpl01'", output);
        }

        [Fact]
        public void ScreenTagsAreNullAndEachHandlerIsRegisteredOnce()
        {
            Assert.Null(m_Screen.getScreenTagValue("#Tank.Level"));
            Assert.Null(m_Screen.getScreenTagValue(null));
            ScreenTagChangingHandler changing = Count;
            m_Screen.RegisterOnScreenTagChanging(changing);
            // The same handler is registered twice on each event, yet the test expects two calls
            // in all: one per event.
            m_Screen.RegisterOnScreenTagChanging(changing);
            m_Screen.RegisterOnScreenTagChanged(Count);
            m_Screen.RegisterOnScreenTagChanged(Count);
            foreach (string raiser in new[] { "OnScreenTagChanging", "OnScreenTagChanged" })
            {
                // The raisers are not public, so reflection reaches them.
                typeof(ScrRuleBaseTpl01).GetMethod(raiser, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(m_Screen, new object[] { "#Tank.Level" });
            }
            Assert.Equal(2, m_Calls);
        }

        [Fact]
        public void VerifyRulesSumsUpValidRules()
        {
            // With nothing inserted, the rule box holds no rules.
            Assert.Equal("Info [User] 0 rules checked, 0 not valid", Output(() => m_Screen.Button1_MouseUp(null)).Trim());
            Program.InsertRule(m_Document, m_Screen, "Flow In1 * In2 check it");
            Program.InsertRule(m_Document, m_Screen, "Level Tank1 / Tank2");
            Assert.Equal("Info [User] 2 rules checked, 0 not valid", Output(() => m_Screen.Button1_MouseUp(null)).Trim());
        }

        [Fact]
        public void VerifyRulesReportsEachInvalidRuleByNumber()
        {
            Program.InsertRule(m_Document, m_Screen, "Flow In1 + In2");
            // With no right operand, ComboBox3 is set to "", which yields "@" in the rule. Rules
            // are numbered from 1.
            Program.InsertRule(m_Document, m_Screen, "Flow In1 -");
            // The rule is appended by hand, because its % operator is reported as not valid.
            TextBox1.Text += "\n@A = @B % @C;";
            string output = Output(() => m_Screen.Button1_MouseUp(null));
            Assert.Contains("Error [User] Rule 2 is not valid: @Flow = @In1 - @;  //", output);
            Assert.Contains("Error [User] Rule 3 is not valid: @A = @B % @C;", output);
            Assert.Contains("Info [User] 3 rules checked, 2 not valid", output);
        }
    }
}
