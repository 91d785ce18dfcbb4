/*
 * Builds and applies translatable texts for one named message pool, going through
 * CADdy.FrameManager for every read and write. The Add methods derive keys from a command pool or
 * from a freshly created form and store each control's current text under them. MergeMessages then
 * hands the pool to the frame manager to replace and save. TranslateForm later reads the same keys
 * back and writes them into a live form's title, labels, tooltips and combo box items. Both sides
 * share one key scheme: formType + ".Title", ".Label." + control name, ".ToolTip." + control name,
 * and ".Label." + combo name + ".Item" + index.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using MelraLor;

using CADDYFRAMELib;
using CADDYMODELLib;
using CADDYDATATYPESLib;


namespace XCADdy
{
    /// <summary>
    /// Message Manager for Messages in Messagepools
    /// </summary>
    public class MessagePoolBase
    {
        /// <summary>
        /// Pool name passed to every FrameManager call; it is set once in the constructor and never
        /// changed.
        /// </summary>
        private string _poolName;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="sPool">Name of message pool</param>
        public MessagePoolBase(string sPool)
        {
            _poolName = sPool;

        }

        /// <summary>
        /// Add a message ot the pool
        /// </summary>
        /// <param name="key">Key of the generated message </param>
        /// <param name="text">text of the generated message </param>
        /// <returns></returns>
        public ICADdyMessage AddMessage(string key, string text)
        {
            return CADdy.FrameManager.CreateMessage(_poolName, key, text);
        }

        public string GetMessage(string key)
        {
            return CADdy.FrameManager.GetMessage(_poolName,key);
        }

        public void AddCommandMessages(string sCmdPool)
        {
            ICADdyCommandPool cmdPool = CADdy.FrameManager.RootCommandPool.CommandPools.Find(sCmdPool);

            // The pool's own entry uses its full name as the key and the short name given by the
            // caller as the text.
            AddMessage(cmdPool.FullName, sCmdPool);

            foreach (CADdyCommand cmd in cmdPool.Commands)
            {
                // Key and text are both the command's full name, so each text starts out equal to
                // its key.
                AddMessage(cmd.FullName, cmd.FullName);
            }

        }

        public void AddFormMessages(string formType)
        {
            // Any exception, such as a type that cannot be found or is not a Form, ends the method
            // silently; messages added before the failure stay in the pool.
            try
            {
                // The type name is formed as "MelraLor." + formType, so formType must be the
                // bare class name of a form in that namespace.
                Form dlg = (Form)Activator.CreateInstance(Type.GetType("MelraLor." + formType));

                // TranslateForm reads this key back using the runtime type name, so formType must
                // equal the form class's Name.
                AddMessage(formType + ".Title", dlg.Text);
                AddLabelMessages(formType, dlg.Controls);
                dlg.Close();
            }
            catch (Exception ex)
            {
            }  
        }
    
        /// <summary>
        /// Walks the control tree recursively. Every key is prefixed only with formType and the
        /// control's Name, so two nested controls that share a Name map to the same key.
        /// </summary>
        private void AddLabelMessages(string formType, Control.ControlCollection controls)
        {
            foreach (Control ctrl in controls)
            {
              

                // The exact type name is compared, so TextBox subclasses still get a label entry.
                // Every other control's current text becomes its label.
                if (ctrl.GetType().Name != "TextBox")
                {
                    AddMessage(formType + ".Label." + ctrl.Name, ctrl.Text);
                }

                // An empty tooltip entry is added for every control, TextBoxes included;
                // TranslateForm sets no tooltip while the entry stays empty.
                AddMessage(formType + ".ToolTip." + ctrl.Name, "");

                if (ctrl.GetType().Name == "ComboBox")
                {
                    AddComboMessages(formType, (ComboBox)ctrl);

                }

                AddLabelMessages(formType, ctrl.Controls);
            }
        }


        /// <summary>
        /// Items are numbered from 0 in list order, e.g. "Dlg.Label.cbMode.Item0", "Item1". The
        /// foreach casts each item to string, so a non-string item throws.
        /// </summary>
        private void AddComboMessages(string formType, ComboBox combo)
        {

            int index = 0;
            foreach (string s in combo.Items)
            {
                AddMessage(formType + ".Label." + combo.Name + ".Item" + index, s);
                index++;
            }

        }

        public void AddActionMessages(string actionType)
        {
            try
            {
                ActionBase action = (ActionBase)Activator.CreateInstance(Type.GetType("MelraLor." + actionType));
            }
            catch (Exception ex)
            {
            }
        }

        public void MergeMessages()
        {
            // The pool is replaced first and then saved, so the save writes the replaced contents.
            CADdy.FrameManager.ReplaceMessagesInPool(_poolName);
            CADdy.FrameManager.SaveMessagesOfPool(_poolName);

        }


        public  void TranslateForm(Form dlg)
        {

            dlg.Text = CADdy.FrameManager.GetMessage(_poolName, dlg.GetType().Name + ".Title");

            // One ToolTip is shared by all controls of the form and is disposed together with it.
            ToolTip t1 = new ToolTip();
            t1.ShowAlways = true;
            dlg.Disposed += (sender, e) => t1.Dispose();

            TranslateForm(dlg.GetType().Name, dlg.Controls, t1);
        }

        private  void TranslateForm(string  formType, Control.ControlCollection controls,ToolTip t)
        {
            foreach (Control ctrl in controls)
            {
                if (ctrl.GetType().Name != "TextBox")
                {
                    ctrl.Text = CADdy.FrameManager.GetMessage(_poolName,formType + ".Label." + ctrl.Name);
                }

                if (ctrl.GetType().Name == "ComboBox")
                {
                    TranslateComboMessages(formType, (ComboBox)ctrl);
                }

                string strToolTip = CADdy.FrameManager.GetMessage(_poolName,formType + ".ToolTip." + ctrl.Name);

                // The empty text stored by AddLabelMessages means "no tooltip", so such controls
                // are skipped.
                if (!strToolTip.Equals(""))
                {
                    t.SetToolTip(ctrl, strToolTip);
                }


                TranslateForm(formType, ctrl.Controls, t);
            }

        }

        private  void TranslateComboMessages(string formType, ComboBox combo)
        {
            // An empty combo box is left untouched.
            if (combo.Items.Count > 0)
            {
                object[] items = new object[combo.Items.Count];

                int index = 0;
                foreach (string s in combo.Items)
                {

                    // The existing items are only counted; each replacement text is looked up by
                    // its position.
                    items[index] = CADdy.FrameManager.GetMessage(_poolName,formType+ ".Label." + combo.Name + ".Item" + index);
                
                    index++;
                }

                // Clearing and re-adding replaces every item, so the item count and order must
                // match what AddComboMessages recorded.
                combo.Items.Clear();
                combo.Items.AddRange(items);

            }
        }
    }
}
