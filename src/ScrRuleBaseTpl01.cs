using System;
using System.Linq;

using Graphics;
using Graphics.Controls;
using Graphics.Objects;
using Graphics.Objects.ScriptObjects;
using Kernel.Logic;
using Kernel.Tag;
using Kernel.BindingObjects;
using Kernel.Helpers;
using Kernel.Connections;
using LanguageEditor;
using Kernel.AppClient;
using Kernel.ScriptBindingObjects;

namespace ValroVo.CustomLogic
{
    /// <summary>
    /// Logic for the rule composer screen. It binds the screen controls, supplies translated label
    /// texts and builds rule lines from the selected combo box values.
    /// </summary>
    public class ScrRuleBaseTpl01 : IDocumentLogic
    {
        /// <summary>
        /// This field is static, so all instances share the most recently assigned window. The
        /// window helpers below act on that shared window.
        /// </summary>
        private static IGWindow m_oWindow = null;
        /// <summary>
        /// TextBox1 is the editing box that collects the rule lines.
        /// </summary>
        private ITextBox m_TextBox1 = null;
        private ILabel m_Label1 = null;
        /// <summary>
        /// TextBox2 holds the comment that is appended after "//" on each rule line.
        /// </summary>
        private ITextBox m_TextBox2 = null;
        /// <summary>Object representing TGIF button Button2.</summary>
        private IButton m_Button2 = null;
        /// <summary>Object representing TGIF comboBox ComboBox1.</summary>
        private IComboBox m_ComboBox1 = null;
        /// <summary>Object representing TGIF comboBox ComboBox2.</summary>
        private IComboBox m_ComboBox2 = null;
        /// <summary>Object representing TGIF comboBox ComboBox3.</summary>
        private IComboBox m_ComboBox3 = null;
        /// <summary>Object representing TGIF comboBox ComboBox4.</summary>
        private IComboBox m_ComboBox4 = null;
        private ILabel m_Label2 = null;
        /// <summary>Object representing TGIF button Button1.</summary>
        private IButton m_Button1 = null;

        /// <summary>
        /// Target document object.
        /// </summary>
        public IGDocumentWrapper Document { set { m_oWindow = value.getWindow(); m_TextBox1 = (ITextBox)value.getScriptGraphicObjectByName("TextBox1"); m_Label1 = (ILabel)value.getScriptGraphicObjectByName("Label1"); m_TextBox2 = (ITextBox)value.getScriptGraphicObjectByName("TextBox2"); m_Button2 = (IButton)value.getScriptGraphicObjectByName("Button2"); m_ComboBox1 = (IComboBox)value.getScriptGraphicObjectByName("ComboBox1"); m_ComboBox2 = (IComboBox)value.getScriptGraphicObjectByName("ComboBox2"); m_ComboBox3 = (IComboBox)value.getScriptGraphicObjectByName("ComboBox3"); m_ComboBox4 = (IComboBox)value.getScriptGraphicObjectByName("ComboBox4"); m_Label2 = (ILabel)value.getScriptGraphicObjectByName("Label2"); m_Button1 = (IButton)value.getScriptGraphicObjectByName("Button1"); } }

        #region GWindow Methods and Members

        /// <summary>
        /// Returns script window associated with this document instance.
        /// </summary>
        private static IGWindow Window { get { return m_oWindow; } }

        /// <summary>
        /// Gets or sets a width property of a window object.
        /// </summary>
        private static double Width { get { return m_oWindow.Width; } set { m_oWindow.Width = value; } }

        /// <summary>
        /// Gets or sets a height property of a window object.
        /// </summary>
        private static double Height { get { return m_oWindow.Height; } set { m_oWindow.Height = value; } }

        /// <summary>
        /// Gets or sets a left property of a window object.
        /// </summary>
        private static double Left { get { return m_oWindow.Left; } set { m_oWindow.Left = value; } }

        /// <summary>
        /// Gets or sets a top property of a window object.
        /// </summary>
        private static double Top { get { return m_oWindow.Top; } set { m_oWindow.Top = value; } }

        /// <summary>
        /// Gets or sets a title property of a window.
        /// </summary>
        private static string Title { get { return m_oWindow.Title; } set { m_oWindow.Title = value; } }

        /// <summary>
        /// Maximizes the window.
        /// </summary>
        private static void Maximize() { m_oWindow.Maximize(); }

        /// <summary>
        /// Minimizes the window.
        /// </summary>
        private static void Minimize() { m_oWindow.Minimize(); }

        /// <summary>
        /// Restores the window from minimized or maximized view to normal.
        /// </summary>
        private static void Restore() { m_oWindow.Restore(); }

        /// <summary>
        /// Closes the window.
        /// </summary>
        private static void Close() { m_oWindow.Close(); }

        /// <summary>
        /// Displayes Touch Display Print window. 
        /// The title parameter is appended to the generated title.
        /// </summary>
        /// <param name="title">Print title.</param>
        private static void Print(string title) { m_oWindow.Print(title); }
        #endregion

        #region Methods and Members of ScrRuleBaseTpl01

        /// <summary>Gets object <seealso cref="ITextBox"/> representing the TGIF text item TextBox1.</summary>
        private ITextBox TextBox1 { get { return m_TextBox1; } }

        /// <summary>Gets object <seealso cref="ILabel"/> representing the TGIF text item Label1.</summary>
        private ILabel Label1 { get { return m_Label1; } }

        /// <summary>Gets object <seealso cref="ITextBox"/> representing the TGIF text item TextBox2.</summary>
        private ITextBox TextBox2 { get { return m_TextBox2; } }

        /// <summary>Gets object <seealso cref="IButton"/> representing the TGIF button Button2.</summary>
        private IButton Button2 { get { return m_Button2; } }

        /// <summary>Gets object <seealso cref="IComboBox"/> representing the TGIF comboBox ComboBox1.</summary>
        private IComboBox ComboBox1 { get { return m_ComboBox1; } }

        /// <summary>Gets object <seealso cref="IComboBox"/> representing the TGIF comboBox ComboBox2.</summary>
        private IComboBox ComboBox2 { get { return m_ComboBox2; } }

        /// <summary>Gets object <seealso cref="IComboBox"/> representing the TGIF comboBox ComboBox3.</summary>
        private IComboBox ComboBox3 { get { return m_ComboBox3; } }

        /// <summary>Gets object <seealso cref="IComboBox"/> representing the TGIF comboBox ComboBox4.</summary>
        private IComboBox ComboBox4 { get { return m_ComboBox4; } }

        /// <summary>Gets object <seealso cref="ILabel"/> representing the TGIF text item Label2.</summary>
        private ILabel Label2 { get { return m_Label2; } }

        /// <summary>Gets object <seealso cref="IButton"/> representing the TGIF button Button1.</summary>
        private IButton Button1 { get { return m_Button1; } }

        #endregion

        #region IDocumentLogic Implementation

        /// <summary>
        /// Sets the tag and its value. This function is internal for the purpose of the Scripting Engine
        /// and should not be used in scripts and functions (screen object scripts, document and element logic, etc.).
        /// <para>This method does nothing in this implementation of IDocumentLogic interface.</para>
        /// </summary>
        /// <param name="varName">Name of the document variable representing a screen tag.</param>
        /// <param name="tag">Value of the property to set.</param>
        public void setScreenTag(string varName, ScriptTagWrapper tag)
        {
        }

        /// <summary>
        /// Gets tag object associated with given tag name.
        /// This function is internal for the purpose of the Scripting Engine
        /// and should not be used in scripts and functions (screen object scripts, document and element logic, etc.).
        /// <para>The tag returned is the wrapper of Kernel.Tag.ITag object.</para>
        /// <para>This method always returns null in this implementation of IDocumentLogic interface.</para>
        /// </summary>
        /// <param name="varName">Name of the document variable representing a screen tag.</param>
        /// <returns>Kernel.Tag.ScriptTagWrapper object.</returns>
        public ScriptTagWrapper getScreenTag(string varName)
        {
            // Because this always returns null, every caller must be ready for a null tag.
            return null;
        }

        /// <summary>
        /// Gets screen tag value under projecten runtime path context.
        /// </summary>
        /// <param name="screenTagExpr">Screen tag expression containing Soure_Tag_Path and tag path connected to this document.</param>
        public object getScreenTagValue(string screenTagExpr)
        {
            // Any failure, such as a null expression, an unknown tag or a lookup error, is
            // reported as null rather than thrown to the calling screen.
            try
            {
                // With no dot, the whole expression is treated as a single part, so parts[0] is
                // always present.
                string[] parts = new string[] { screenTagExpr };
                if (screenTagExpr.Contains('.'))
                {
                    parts = screenTagExpr.Split('.');
                }

                // A leading "#" is dropped before the lookup, so "#Tank.Level" and "Tank.Level"
                // resolve the same screen tag. In this class getScreenTag returns null, so the
                // _Name access throws and the catch returns null.
                string tagName = getScreenTag(parts[0].Replace("#", ""))._Name;
                // Only the segment after the last "/" of the tag name is kept. For example,
                // "Area/Line/Tank" becomes "Tank".
                string path = tagName.Split('/').Last();
                // The member parts after the first dot are joined back on, so "Tank" plus
                // "Level.Value" gives "Tank.Level.Value".
                for (int i = 1; i < parts.Length; i++)
                {
                    path = path + "." + parts[i];
                }

                return ScreenTagItem.NormalizeRuntimeCall(path);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Raises the event before the internal document tag is changed.
        /// </summary>
        public event ScreenTagChangingHandler ScreenTagChanging;

        /// <summary>
        /// Registers the method that processes screen tag changes (handler).
        /// </summary>
        public void RegisterOnScreenTagChanging(ScreenTagChangingHandler handler)
        {
            // The first handler is added directly because there is nothing yet to deduplicate.
            if (this.ScreenTagChanging == null)
            {
                this.ScreenTagChanging += handler;
                return;
            }

            // Removing an existing copy before adding the handler keeps at most one entry per
            // method and target pair. Registering the same handler twice therefore still gives
            // only a single call per event.
            this.UnregisterOnScreenTagChanging(handler);
            this.ScreenTagChanging += handler;
        }

        /// <summary>
        /// Unregisters certain method from the handler that processes screen tag changes.
        /// </summary>
        public void UnregisterOnScreenTagChanging(ScreenTagChangingHandler handler)
        {
            if (this.ScreenTagChanging != null)
            {
                // The invocation list is copied before the loop, so removing entries inside the
                // loop does not disturb the iteration.
                Delegate[] dels = this.ScreenTagChanging.GetInvocationList();
                foreach (Delegate del in dels)
                {
                    // Entries are matched by method and target rather than by delegate identity,
                    // so a separately created delegate for the same instance method still removes
                    // the registered one.
                    if (del.Method == handler.Method && del.Target == handler.Target)
                    {
                        this.ScreenTagChanging -= (ScreenTagChangingHandler)del;
                    }
                }
            }
        }

        /// <summary>
        /// The null check keeps the event from throwing when no handler is registered.
        /// </summary>
        private void OnScreenTagChanging(string screenTag)
        {
            if (this.ScreenTagChanging != null) this.ScreenTagChanging(screenTag);
        }
        /// <summary>
        /// Raises the event after the internal document tag has changed.
        /// </summary>
        public event ScreenTagChangedHandler ScreenTagChanged;

        /// <summary>
        /// Registers the method that processes screen tag changes in the client document (handler).
        /// </summary>
        public void RegisterOnScreenTagChanged(ScreenTagChangedHandler handler)
        {
            if (this.ScreenTagChanged == null)
            {
                this.ScreenTagChanged += handler;
                return;
            }

            // This follows the same replace-then-add rule as RegisterOnScreenTagChanging, so a
            // handler is never subscribed twice.
            this.UnregisterOnScreenTagChanged(handler);
            this.ScreenTagChanged += handler;
        }

        /// <summary>
        /// Unregisters certain method from the handler that processes screen tag changes.
        /// </summary>
        public void UnregisterOnScreenTagChanged(ScreenTagChangedHandler handler)
        {
            if (this.ScreenTagChanged != null)
            {
                Delegate[] dels = this.ScreenTagChanged.GetInvocationList();
                foreach (Delegate del in dels)
                {
                    // Handlers are matched by method and target, so an equivalent delegate
                    // instance is enough to unsubscribe.
                    if (del.Method == handler.Method && del.Target == handler.Target)
                    {
                        this.ScreenTagChanged -= (ScreenTagChangedHandler)del;
                    }
                }
            }
        }

        /// <summary>
        /// Nothing is raised when no handler is attached.
        /// </summary>
        private void OnScreenTagChanged(string screenTag)
        {
            if (this.ScreenTagChanged != null) this.ScreenTagChanged(screenTag);
        }
        #endregion

        public void OnOpen(ILogicalUnit sender)
        {
			RuntimeLogger.Log(ConfigSuite.ProjectSettings.LogLevel.MessageSeverity.Error, Kernel.Messages.RuntimeSource.User, "The function \'OnOpen\' in 'ScrRuleBaseTpl01' has compilation errors");
        }



        /// <summary>
        /// Supplies the translated "=" shown on the screen. The key passed to
        /// LanguageRuntime.GetValue must stay identical to the source text in the language tables,
        /// or the lookup will not match.
        /// </summary>
        public object Func____7c617971_fa4b_48a5_a69e_a2c249006801(ITagProperty[] Dynamic_Tag_Var_For_Script) {	
			return LanguageRuntime.GetValue("=");
        }

        /// <summary>
        /// This label depends on no tags, so an empty array is returned and nothing needs to be
        /// subscribed.
        /// </summary>
        public ITagProperty[] GetTags7c617971_fa4b_48a5_a69e_a2c249006801() {
            return new ITagProperty[0];
        }
		
        public ITagProperty[] GetScreenTags7c617971_fa4b_48a5_a69e_a2c249006801() {
            return new ITagProperty[0];
        }

        public void Button2_MouseUp(ILogicalUnit sender)
        {
			// Appends one rule line shaped as "\n@Target = @Left Op @Right;  //comment". For
			// example, picking Flow, In1, "+", In2 and typing "check" adds "@Flow = @In1 + @In2;
			// //check". Null text in either box is treated as empty, so the rule and comment parts
			// never fail on an unset box. Each rule starts with its own newline, so an empty
			// editor begins with a blank first line.
			TextBox1.Text = (TextBox1.Text ?? "") + "\n@" + ComboBox1.SelectedText + " = @" + ComboBox2.SelectedText + " " + ComboBox4.SelectedText + " @" + ComboBox3.SelectedText + ";  " + 
                "//" + (TextBox2.Text ?? "");
		
        }

        public object Func____22af68b7_c863_4a98_a2e6_1c077c7c45a9(ITagProperty[] Dynamic_Tag_Var_For_Script) {	
			// Supplies the translated caption of the button that appends a rule.
			return LanguageRuntime.GetValue("Insert Rule");
        }

        public ITagProperty[] GetTags22af68b7_c863_4a98_a2e6_1c077c7c45a9() {
            return new ITagProperty[0];
        }
		
        public ITagProperty[] GetScreenTags22af68b7_c863_4a98_a2e6_1c077c7c45a9() {
            return new ITagProperty[0];
        }

        public object Func____99109276_c177_45f8_8dd6_16e555a5847d(ITagProperty[] Dynamic_Tag_Var_For_Script) {	
			// Supplies the translated "+" operator text.
			return LanguageRuntime.GetValue("+");
        }

        public ITagProperty[] GetTags99109276_c177_45f8_8dd6_16e555a5847d() {
            return new ITagProperty[0];
        }
		
        public ITagProperty[] GetScreenTags99109276_c177_45f8_8dd6_16e555a5847d() {
            return new ITagProperty[0];
        }

        public object Func____2dc191d0_981f_4106_8b71_667123fc9578(ITagProperty[] Dynamic_Tag_Var_For_Script) {	
			// Supplies the translated "-" operator text.
			return LanguageRuntime.GetValue("-");
        }

        public ITagProperty[] GetTags2dc191d0_981f_4106_8b71_667123fc9578() {
            return new ITagProperty[0];
        }
		
        public ITagProperty[] GetScreenTags2dc191d0_981f_4106_8b71_667123fc9578() {
            return new ITagProperty[0];
        }

        public object Func____59297cf0_eef0_4171_bb98_4bbb20d0396f(ITagProperty[] Dynamic_Tag_Var_For_Script) {	
			// Supplies the translated "*" operator text.
			return LanguageRuntime.GetValue("*");
        }

        public ITagProperty[] GetTags59297cf0_eef0_4171_bb98_4bbb20d0396f() {
            return new ITagProperty[0];
        }
		
        public ITagProperty[] GetScreenTags59297cf0_eef0_4171_bb98_4bbb20d0396f() {
            return new ITagProperty[0];
        }

        public object Func____35ac07b1_678e_4037_b467_62a89f477cbd(ITagProperty[] Dynamic_Tag_Var_For_Script) {	
			// Supplies the translated "/" operator text.
			return LanguageRuntime.GetValue("/");
        }

        public ITagProperty[] GetTags35ac07b1_678e_4037_b467_62a89f477cbd() {
            return new ITagProperty[0];
        }
		
        public ITagProperty[] GetScreenTags35ac07b1_678e_4037_b467_62a89f477cbd() {
            return new ITagProperty[0];
        }

        public object Func____96dd30e8_746e_4aee_9a8d_08b3b7e2d26c(ITagProperty[] Dynamic_Tag_Var_For_Script) {	
			// Supplies the translated caption for the rule name field. The trailing colon is part
			// of the lookup key.
			return LanguageRuntime.GetValue("Rule Name:");
		
        }

        public ITagProperty[] GetTags96dd30e8_746e_4aee_9a8d_08b3b7e2d26c() {
            return new ITagProperty[0];
        }
		
        public ITagProperty[] GetScreenTags96dd30e8_746e_4aee_9a8d_08b3b7e2d26c() {
            return new ITagProperty[0];
        }

        public void Button1_MouseUp(ILogicalUnit sender)
        {
			// Checks each rule line in TextBox1 against the shape that Insert Rule writes,
			// "@Target = @Left Op @Right;" with an optional "  //comment": each name is non-empty
			// with no spaces and Op is one of the operator texts that the screen shows. Blank
			// lines, such as the first one, are skipped, and the rules are numbered from 1.
			string ops = string.Join("|", new string[] { "+", "-", "*", "/" }.Select(op => System.Text.RegularExpressions.Regex.Escape(Convert.ToString(LanguageRuntime.GetValue(op)))));
			System.Text.RegularExpressions.Regex rule = new System.Text.RegularExpressions.Regex(@"^@\S+ = @\S+ (" + ops + @") @\S+;( +//.*)?$");
			string[] rules = (TextBox1.Text ?? "").Split('\n').Where(line => line.Trim().Length > 0).ToArray();
			int invalid = 0;
			for (int i = 0; i < rules.Length; i++)
			{
				if (!rule.IsMatch(rules[i]))
				{
					invalid++;
					RuntimeLogger.Log(ConfigSuite.ProjectSettings.LogLevel.MessageSeverity.Error, Kernel.Messages.RuntimeSource.User, "Rule " + (i + 1) + " is not valid: " + rules[i]);
				}
			}
			RuntimeLogger.Log(ConfigSuite.ProjectSettings.LogLevel.MessageSeverity.Info, Kernel.Messages.RuntimeSource.User, rules.Length + " rules checked, " + invalid + " not valid");
        }

        public object Func____e53e8832_a667_403b_b9c9_b0a81d2901a2(ITagProperty[] Dynamic_Tag_Var_For_Script) {	
			// Supplies the translated caption for the verify button.
			return LanguageRuntime.GetValue("Verify Rules");
		
        }

        public ITagProperty[] GetTagse53e8832_a667_403b_b9c9_b0a81d2901a2() {
            return new ITagProperty[0];
        }
		
        public ITagProperty[] GetScreenTagse53e8832_a667_403b_b9c9_b0a81d2901a2() {
            return new ITagProperty[0];
        }

		
        /// <summary>
        /// Starts the service client when the screen logic starts, passing "Startup" as its
        /// argument.
        /// </summary>
        public void Startup(ILogicalUnit sender) {
			RunServiceClientHelper.RunServiceClient("Startup");
        }

		private static bool IsRunningWeb = false;
    }
}
