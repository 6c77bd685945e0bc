// Stand-in for DevExpress.XtraEditors (not served by any registry here): the form, group box, button,
// text box and check box that the station form uses, on the plain WinForms controls.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public class XtraForm : Form
    {
    }

    public class GroupControl : GroupBox, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class SimpleButton : Button
    {
    }

    public class TextEdit : TextBox
    {
        public TextEdit()
        {
            Properties = new RepositoryItemTextEdit(this);
        }

        public RepositoryItemTextEdit Properties { get; }
    }

    public class RepositoryItemTextEdit : ISupportInitialize
    {
        private readonly TextEdit owner;

        public RepositoryItemTextEdit(TextEdit owner)
        {
            this.owner = owner;
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public bool ReadOnly { get => owner.ReadOnly; set => owner.ReadOnly = value; }

        public void BeginInit() { }

        /// <summary>
        /// This stub never applies Appearance.BackColor, and it applies the font only on EndInit;
        /// DevExpress applies both appearance settings whenever their Use options are set.
        /// </summary>
        public void EndInit()
        {
            if (Appearance.Options.UseFont) owner.Font = Appearance.Font;
        }
    }

    public class CheckEdit : CheckBox
    {
        public CheckEdit()
        {
            Properties = new RepositoryItemCheckEdit(this);
        }

        public RepositoryItemCheckEdit Properties { get; }
        public object EditValue { get => Checked; set => Checked = Convert.ToBoolean(value); }
    }

    public class RepositoryItemCheckEdit : ISupportInitialize
    {
        private readonly CheckEdit owner;

        public RepositoryItemCheckEdit(CheckEdit owner)
        {
            this.owner = owner;
        }

        public string Caption { get => owner.Text; set => owner.Text = value; }

        public void BeginInit() { }
        public void EndInit() { }
    }
}
