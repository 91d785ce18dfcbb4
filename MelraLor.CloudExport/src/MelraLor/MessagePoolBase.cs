using CADDYFRAMELib;
using CADDYLib;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MelraLor
{
    /// <summary>
    /// Base class for message pools.
    /// </summary>
    internal class MessagePoolBase
    {
        /// <summary>
        /// Static, so there is one pool name for the whole process and the last constructor wins.
        /// </summary>
        private static string _poolName;

        /// <summary>
        /// Filled by AddMessage, so Dispose deletes every message the pool created.
        /// </summary>
        private static LinkedList<ICADdyMessage> _messages;

        private static MessagePoolBase _thePool;

        /// <summary>
        /// Constructor for <c>MessagePool</c>.
        /// </summary>
        /// <param name="sPool">name of the message pool</param>
        public MessagePoolBase(string sPool)
        {
            // Every static helper such as TranslateForm uses this name, so a message pool must be
            // built before forms are translated.
            _poolName = sPool;
            _messages = new LinkedList<ICADdyMessage>();
            _thePool = this;
        }

        /// <summary>
        /// The last constructed message pool object.
        /// </summary>
        public static MessagePoolBase ThePool { get => _thePool; }

        /// <summary>
        /// Dispose the last constructed message pool.
        /// </summary>
        public static void DisposeAll()
        {
            // Throws if no pool was ever built.
            _thePool.Dispose();
        }

        /// <summary>
        /// Create a <c>CADdy</c> message with delayed translation.
        /// </summary>
        /// <param name="key">message key like '.test.myKey'</param>
        /// <param name="text">default text in English</param>
        public ICADdyMessage AddMessage(string key, string text)
        {
            ICADdyMessage message = CADdy.FrameManager.CreateMessage(_poolName, key, text);
            _messages.AddLast(message);
            return message;
        }

        /// <summary>
        /// Get a message from the message pool.
        /// </summary>
        /// <param name="key">message key like '.test.myKey'</param>
        public string GetMessage(string key)
        {
            return CADdy.FrameManager.GetMessage(_poolName, key);
        }

        /// <summary>
        /// Add command and command parameter messages of selected command pool with 
        /// prefix poolName to the message pool.
        /// </summary>
        /// <param name="sCmdPool">name of command pool</param>
        public void AddCommandMessages(string sCmdPool)
        {
            // Throws if the command pool does not exist, since pool is then null.
            ICADdyCommandPool pool = CADdy.FrameManager.RootCommandPool.CommandPools.Find(sCmdPool);

            AddMessage(pool.FullName, sCmdPool);

            foreach (CADdyCommand command in pool.Commands)
                AddMessage(command.FullName, command.FullName);
        }

        /// <summary>
        /// Add form controls messages of selected form derived from <c>Form</c><i>(forType)Dlg</i>
        /// with prefix <i>Dlg</i><c>Dlg</c>
        /// </summary>
        /// <param name="formType">type of message forum</param>
        public void AddFormMessages(string formType)
        {
            try
            {
                // formType must be a type name in the MelraLor namespace; if it is not, the
                // empty catch below silently skips it.
                Type type = Type.GetType("MelraLor." + formType);

                // Builds a throwaway form only to read its default texts.
                Form form = (Form)Activator.CreateInstance(type);
                AddMessage(formType + ".Title", form.Text);

                AddLabelMessages(formType, form.Controls);

                form.Close();
            }
            catch (Exception)
            {
            }
        }

        private void AddLabelMessages(string formType, Control.ControlCollection controls)
        {
            foreach (Control control in controls)
            {
                string controlType = control.GetType().Name;

                // Text boxes hold user input, so their text is not stored as a label.
                if (controlType != "TextBox")
                    AddMessage(formType + ".Label." + control.Name, control.Text);

                // An empty tooltip entry is added so it can be filled in per language.
                AddMessage(formType + ".ToolTip." + control.Name, "");

                if (control.GetType().Name == "ComboBox")
                    AddComboMessages(formType, (ComboBox)control);
                if (control.GetType().Name == "DataGridView")
                    AddDataGridViewMessages(formType, (DataGridView)control);

                // Recurses so controls inside panels and group boxes are covered too.
                AddLabelMessages(formType, control.Controls);
            }
        }

        private void AddComboMessages(string formType, ComboBox combo)
        {
            int i = 0;

            foreach (string item in combo.Items)
            {
                // Items are keyed by their index, so reordering items mixes up their translations.
                AddMessage(formType + ".Label." + combo.Name + ".Item" + i.ToString(), item);
                i++;
            }
        }

        private void AddDataGridViewMessages(string formType, DataGridView grid)
        {
            foreach (DataGridViewColumn clmn in grid.Columns)
                AddMessage(formType + ".Label." + grid.Name + "." + clmn.Name, clmn.HeaderText);
        }

        /// <summary>
        /// Add action and errormessage messages of selected action.
        /// </summary>
        /// <param name="actionType">type of actions or errors</param>
        public void AddActionMessages(string actionType)
        {
            try
            {
                Type type = Type.GetType("MelraLor." + actionType);

                // Building the action only runs its constructor; the instance is not kept, and
                // errors are ignored.
                ActionBase action = (ActionBase)Activator.CreateInstance(type);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Replace empty messages with defaults and save messages for selected pool.
        /// The folder of the menu file of all messages is <i>CADdy</i>/SDK/Languages/<i>ISO 639-1 code</i>.
        /// See <c>CADdy</c> development documents for more or follow this link
        /// https://www.loc.gov/standards/iso639-2/php/code_list.php
        /// </summary>
        public void MergeMessages()
        {
            // Fills empty messages with defaults and then saves the pool, in this order.
            CADdy.FrameManager.ReplaceMessagesInPool(_poolName);
            CADdy.FrameManager.SaveMessagesOfPool(_poolName);
        }

        /// <summary>
        /// Every pool must implement a dispose method.
        /// It deletes all the messages the pool created through AddMessage.
        /// </summary>
        public virtual void Dispose()
        {
            foreach (ICADdyMessage message in _messages)
                message.Delete();

            // Clears the shared pool name, so later lookups through this pool no longer work.
            _poolName = null;
        }

        /// <summary>
        /// Translate form messages for selected form.
        /// </summary>
        /// <param name="dlg">form to translate like <i>xxxx</i>Dlg</param>
        public static void TranslateForm(Form dlg)
        {
            // Keys have the form "<FormType>.Title", the same form AddFormMessages uses when
            // storing them.
            dlg.Text = CADdy.FrameManager.GetMessage(_poolName, dlg.GetType().Name + ".Title");

            ToolTip toolTip = new ToolTip();
           
            // Shows tips even when the form is not the active window.
            toolTip.ShowAlways = true;
            dlg.Disposed += (sender, e) => toolTip.Dispose();
         
            TranslateForm(dlg.GetType().Name, dlg.Controls, toolTip);
        }

        private static void TranslateForm(string formType, Control.ControlCollection controls, ToolTip toolTip)
        {
            foreach (Control control in controls)
            {
                if (control.GetType().Name != "TextBox")
                {
                    control.Text = CADdy.FrameManager.GetMessage(_poolName, formType + ".Label." + control.Name);
                }


               if (control.GetType().Name == "ComboBox")
                    TranslateComboMessages(formType, (ComboBox)control);
                if (control.GetType().Name == "DataGridView")
                    TranslateDataGridViewMessages(formType, (DataGridView)control);

                string sToolTip = CADdy.FrameManager.GetMessage(_poolName, formType + ".ToolTip." + control.Name);
               
                
                // An empty tooltip text means no tooltip is set for that control.
                if (!sToolTip.Equals(""))
                    toolTip.SetToolTip(control, sToolTip);

                TranslateForm(formType, control.Controls,toolTip);
            }
        }

        private static void TranslateComboMessages(string formType, ComboBox combo)
        {
            if (combo.Items.Count > 0)
            {
                object[] items = new object[combo.Items.Count];

                int i = 0;

                foreach (var item in combo.Items)
                {
                    // The cast throws if an item is not a string.
                    string dummy = (string)item;
                    items[i] = CADdy.FrameManager.GetMessage(_poolName, formType + ".Label." + combo.Name + ".Item" + i.ToString());
                    i++;
                }

                // The items are replaced with translations in the same order; the selection is
                // lost.
                combo.Items.Clear();
                combo.Items.AddRange(items);
            }
        }

        private static void TranslateDataGridViewMessages(string formType, DataGridView grid)
        {
            if (grid.Columns.Count > 0)
                foreach (DataGridViewColumn clmn in grid.Columns)
                    clmn.HeaderText = CADdy.FrameManager.GetMessage(_poolName, formType + ".Label." + grid.Name + "." + clmn.Name);
        }
    }
}
