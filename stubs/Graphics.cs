// Stand-in for the HMI runtime: the screen's window and controls, and the objects that the
// runtime hands in for them. There is no real window: the stand-in only holds the values.
using System.Collections.Generic;

namespace Graphics
{
    public interface IGWindow
    {
        double Width { get; set; }
        double Height { get; set; }
        double Left { get; set; }
        double Top { get; set; }
        string Title { get; set; }
        void Maximize();
        void Minimize();
        void Restore();
        void Close();
        void Print(string title);
    }
}

namespace Graphics.Controls
{
    public interface ITextBox { string Text { get; set; } }
    public interface IComboBox { string SelectedText { get; } }
    public interface ILabel { }
    public interface IButton { }
}

namespace Graphics.Objects
{
    public interface IGDocumentWrapper
    {
        IGWindow getWindow();
        object getScriptGraphicObjectByName(string name);
    }
}

namespace Graphics.Objects.ScriptObjects
{
    using Graphics.Controls;

    /// <summary>A window with no screen behind it: the window commands change nothing.</summary>
    public class GWindow : IGWindow
    {
        public double Width { get; set; }
        public double Height { get; set; }
        public double Left { get; set; }
        public double Top { get; set; }
        public string Title { get; set; }
        public void Maximize() { }
        public void Minimize() { }
        public void Restore() { }
        public void Close() { }
        public void Print(string title) { }
    }

    public class TextBox : ITextBox { public string Text { get; set; } }

    /// <summary>The host sets the selected text, as a user picking an item would.</summary>
    public class ComboBox : IComboBox { public string SelectedText { get; set; } }

    public class Label : ILabel { }

    public class Button : IButton { }

    /// <summary>The document of one screen: its window and its objects by name.</summary>
    public class GDocumentWrapper : IGDocumentWrapper
    {
        private readonly IGWindow m_Window;
        private readonly Dictionary<string, object> m_Objects;

        public GDocumentWrapper(IGWindow window, Dictionary<string, object> objects)
        {
            m_Window = window;
            m_Objects = objects;
        }

        public IGWindow getWindow() { return m_Window; }

        public object getScriptGraphicObjectByName(string name)
        {
            object found;
            return m_Objects.TryGetValue(name, out found) ? found : null;
        }
    }
}
