using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

namespace MultiLingual
{
    /// <summary>
    /// Switches the interface language. The forms keep their texts in their .resx resources
    /// ("name.Text" keys, read with ComponentResourceManager), so refreshing a form or a tool strip
    /// reads each text again for the current UI culture.
    /// </summary>
    public static class Localization
    {
        public static bool HasLang { get; set; }

        /// <summary>
        /// Makes lang the interface culture; false when Lang\Languge.xml has no such language.
        /// </summary>
        public static bool Load(string lang)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Lang", "Languge.xml"));
                if (doc.DocumentElement.SelectSingleNode(lang) == null)
                {
                    return false;
                }
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(lang);
                HasLang = true;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Reads again the texts of a form or user control and of every control and tool strip
        /// item it holds.
        /// </summary>
        public static void RefreshFormLanguage(Control control)
        {
            ComponentResourceManager resources = new ComponentResourceManager(control.GetType());
            ApplyText(resources, control, "$this");
            RefreshChildren(resources, control);
        }

        /// <summary>
        /// Reads again the texts of a tool strip's items from the resources of the form that holds
        /// it; a context menu has no parent form, so it is the calling form's.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RefreshToolbarLanguage(ToolStrip toolStrip)
        {
            Form form = toolStrip.FindForm();
            Type owner = form != null ? form.GetType() : new StackFrame(1).GetMethod().DeclaringType;
            RefreshItems(new ComponentResourceManager(owner), toolStrip.Items);
        }

        private static void RefreshChildren(ComponentResourceManager resources, Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                ApplyText(resources, child, child.Name);
                if (child is ToolStrip toolStrip)
                {
                    RefreshItems(resources, toolStrip.Items);
                }
                RefreshChildren(resources, child);
            }
        }

        private static void RefreshItems(ComponentResourceManager resources, ToolStripItemCollection items)
        {
            foreach (ToolStripItem item in items)
            {
                string text = GetText(resources, item.Name);
                if (text != null)
                {
                    item.Text = text;
                }
                if (item is ToolStripDropDownItem dropDown)
                {
                    RefreshItems(resources, dropDown.DropDownItems);
                }
            }
        }

        private static void ApplyText(ComponentResourceManager resources, Control control, string name)
        {
            string text = GetText(resources, name);
            if (text != null)
            {
                control.Text = text;
            }
        }

        /// <summary>
        /// The text kept for name, or null where the class has no resources or no such text.
        /// </summary>
        private static string GetText(ComponentResourceManager resources, string name)
        {
            try
            {
                return resources.GetString(name + ".Text");
            }
            catch (MissingManifestResourceException)
            {
                return null;
            }
        }
    }
}
