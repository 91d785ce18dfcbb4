/*
 * Wraps one named message pool of the CADdy frame manager. It registers default texts under keys,
 * reads them back and applies them to Windows Forms dialogs. All state is static: the pool name,
 * the list of created messages and the last constructed instance exposed as ThePool, so a new
 * instance redirects every static call to its own pool. Keys follow a fixed scheme:
 * "<Form>.Title", "<Form>.Label.<Control>", "<Form>.ToolTip.<Control>",
 * "<Form>.Label.<Combo>.ItemN" and "<Form>.Grid.ColumnN". AddFormMessages and TranslateForm walk
 * the same control tree with these same keys, and MergeMessages then replaces and saves the pool
 * in the host.
 */
using System;
using System.Collections.Generic;
using CADDYFRAMELib;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;

namespace MelraLor
{
    internal class MessagePoolBase
    {
        private static string _poolName;
        /// <summary>
        /// Holds every message created through AddMessage, so Dispose can delete them.
        /// </summary>
        private static LinkedList<ICADdyMessage> _messages;
        private static MessagePoolBase _thePool = null;

        /// <summary>
        /// Replaces the static name, list and instance, so messages tracked by an earlier instance
        /// are no longer referenced here.
        /// </summary>
        public MessagePoolBase(string sPool)
        {
            _poolName = sPool;
            _messages = new LinkedList<ICADdyMessage>();
            _thePool = this;
        }

        public static MessagePoolBase ThePool
        {
            get
            {
                return _thePool;
            }
        }

        public static void DisposeAll()
        {
            // Throws if no pool has been constructed yet.
            _thePool.Dispose();
        }

        /// <summary>
        /// The created message is added to _messages, so Dispose deletes it.
        /// </summary>
        public ICADdyMessage AddMessage(string key, string text)
        {
            ICADdyMessage message = CADdy.FrameManager.CreateMessage(_poolName, key, text);
            _messages.AddLast(message);
            return message;
        }

        public String GetMessage(string key)
        {
            return CADdy.FrameManager.GetMessage(_poolName, key);
        }

        public void AddCommandMessages(string sCmdPool)
        {
            CADDYFRAMELib.CADdyCommandPool rootCommandPool = CADdy.FrameManager.RootCommandPool;
            ICADdyCommandPool cmdPool = rootCommandPool.CommandPools.Find(sCmdPool);
            // The pool's own entry uses its full name as the key and the pool name as the text;
            // each command gets its full name as both key and text.
            AddMessage(cmdPool.FullName, sCmdPool);
            CADdyCommands commands = cmdPool.Commands;
            foreach (CADdyCommand cmd in commands)
                AddMessage(cmd.FullName, cmd.FullName);
        }

        public void AddFormMessages(string formType)
        {
            try
            {
                // general
                Type t = Type.GetType("MelraLor." + formType);
                // The parameterless constructor runs here, so the form's designer texts become the
                // defaults. For DlgProgress that constructor also adds its status messages.
                Form f = (Form)Activator.CreateInstance(t);
                AddMessage(formType + ".Title", f.Text);
                AddLabelMessages(formType, f.Controls);
                f.Close();
            }
            catch (Exception ex)
            {
            }
        }

        private void AddLabelMessages(string formType, Control.ControlCollection controls)
        {
            foreach (Control c in controls)
            {
                // The match is on the exact type name, so only plain TextBox controls keep their
                // text out of the pool. Every control, including nested ones through the recursion
                // below, gets an empty tooltip entry.
                if (c.GetType().Name != "TextBox")
                    AddMessage(formType + ".Label." + c.Name, c.Text);
                AddMessage(formType + ".ToolTip." + c.Name, "");
                // combobox
                if (c.GetType().Name == "ComboBox")
                    AddComboMessages(formType, (ComboBox)c);
                // gridview
                if (c.GetType().Name == "DataGridView")
                    AddDataGridViewMessages(formType, (DataGridView)c);
                AddLabelMessages(formType, c.Controls);
            }
        }

        private void AddComboMessages(string formType, ComboBox combo)
        {
            int i = 0;
            foreach (String s in combo.Items)
            {
                // Items are keyed by position, so item 0 of combo "c" on form "F" gets
                // "F.Label.c.Item0". Every item must be a string, or the foreach cast throws.
                AddMessage(formType + ".Label." + combo.Name + ".Item" + i.ToString(),
                         s);
                i++;
            }
        }

        private void AddDataGridViewMessages(string formType, DataGridView grid)
        {
            int i = 0;
            foreach (DataGridViewColumn col in grid.Columns)
            {
                // Columns are keyed by index and not by name, so reordering columns moves their
                // texts.
                AddMessage(formType + ".Grid.Column" + i.ToString(),
                         col.HeaderText);
                i++;
            }
        }

        public void AddActionMessages(string actionType)
        {
            try
            {
                // general
                Type t = Type.GetType("MelraLor." + actionType);
                // The type is only constructed. Lookup and constructor errors are ignored.
                ActionBase f = (ActionBase)Activator.CreateInstance(t);
            }
            catch (Exception ex)
            {
            }
        }

        public void MergeMessages()
        {
            // The replace step runs before the save.
            CADdy.FrameManager.ReplaceMessagesInPool(_poolName);
            CADdy.FrameManager.SaveMessagesOfPool(_poolName);
        }

        public virtual void Dispose()
        {
            // Deletes each tracked message and then clears the pool name.
            foreach (ICADdyMessage message in _messages)
                message.Delete();

            _poolName = null;
        }

        static public void TranslateForm(System.Windows.Forms.Form dlg)
        {
            dlg.Text = CADdy.FrameManager.GetMessage(
                _poolName, dlg.GetType().Name + ".Title");
            System.Windows.Forms.ToolTip toolTip = new System.Windows.Forms.ToolTip();
            toolTip.ShowAlways = true;
            // The tooltip component is disposed together with the form.
            dlg.Disposed += (sender, e) => toolTip.Dispose();
            TranslateForm(dlg.GetType().Name, dlg.Controls, toolTip);
        }

        static private void TranslateForm(string formType, Control.ControlCollection controls, ToolTip t)
        {
            String message;

            foreach (Control c in controls)
            {
                // Non-TextBox controls get their text from the pool. A tooltip is set only when
                // its pool text is not empty.
                if (c.GetType().Name != "TextBox")
                    c.Text = CADdy.FrameManager.GetMessage(_poolName, formType + ".Label." + c.Name);
                if (c.GetType().Name == "ComboBox")
                    TranslateComboMessages(formType, (ComboBox)c);
                if (c.GetType().Name == "DataGridView")
                    TranslateDataGridViewMessages(formType, (DataGridView)c);
                message = CADdy.FrameManager.GetMessage(_poolName, formType + ".ToolTip." + c.Name);
                if (!message.Equals(""))
                    t.SetToolTip(c, message);
                TranslateForm(formType, c.Controls, t);
            }
        }

        static private void TranslateComboMessages(string formType, ComboBox combo)
        {
            int count = combo.Items.Count;
            if (count > 0)
            {
                // The items are rebuilt by index and then swapped in all at once.
                Object[] objReplace = new Object[combo.Items.Count];
                int i = 0;
                foreach (String s in combo.Items)
                {
                    objReplace[i] = CADdy.FrameManager.GetMessage(_poolName, 
                        formType + ".Label." + combo.Name + ".Item" + i.ToString());
                    i++;
                }
                combo.Items.Clear();
                combo.Items.AddRange(objReplace);
            }
        }

        static private void TranslateDataGridViewMessages(string formType, DataGridView grid)
        {
            int i = 0;
            foreach (DataGridViewColumn col in grid.Columns)
            {
                col.HeaderText = CADdy.FrameManager.GetMessage(_poolName, 
                    formType + ".Grid.Column" + i.ToString());                
                i++;
            }
        }
    }
}
