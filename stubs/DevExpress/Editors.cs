// Stand-in for DevExpress's editors, skins and look-and-feel (not served by any registry here):
// only what QuateFen uses, on plain WinForms.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    /// <summary>Stand-in: a plain Form.</summary>
    public class XtraForm : Form
    {
    }

    public class XtraMessageBoxArgs
    {
        public XtraMessageBoxArgs(IWin32Window owner, string text, string caption, DialogResult[] buttons, Icon icon, int defaultButton)
        {
            Owner = owner; Text = text; Caption = caption; Buttons = buttons; Icon = icon; DefaultButton = defaultButton;
        }
        public IWin32Window Owner { get; }
        public string Text { get; }
        public string Caption { get; }
        public DialogResult[] Buttons { get; }
        public Icon Icon { get; }
        public int DefaultButton { get; }
    }

    /// <summary>Stand-in: a modal box with the caption, icon, text and one button per DialogResult.</summary>
    public class XtraMessageBoxForm : Form
    {
        public DialogResult ShowMessageBoxDialog(XtraMessageBoxArgs args)
        {
            Text = args.Caption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            if (args.Icon != null) Icon = args.Icon;
            var text = new TextBox { Text = args.Text, Multiline = true, ReadOnly = true, BorderStyle = BorderStyle.None,
                ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill, TabStop = false };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            for (int i = args.Buttons.Length - 1; i >= 0; i--)
            {
                // Button captions are the DialogResult names, such as OK or Cancel, not the
                // localized captions that DevExpress shows.
                var b = new Button { Text = args.Buttons[i].ToString(), DialogResult = args.Buttons[i] };
                buttons.Controls.Add(b);
                if (i == args.DefaultButton) AcceptButton = b;
            }
            ClientSize = new Size(440, args.Text.Length > 200 ? 320 : 130);
            Controls.Add(text);
            Controls.Add(buttons);
            return ShowDialog(args.Owner);
        }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { Default, NoBorder, Flat }
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RepositoryItemProgressBar : RepositoryItem
    {
    }
}

namespace DevExpress.LookAndFeel
{
    /// <summary>Stand-in: the skin name is kept; nothing is painted with it.</summary>
    public class UserLookAndFeel
    {
        public static UserLookAndFeel Default { get; } = new UserLookAndFeel();
        public string SkinName { get; set; }
    }
}

namespace DevExpress.UserSkins
{
    public static class OfficeSkins
    {
        /// <summary>
        /// Does nothing in this stub. In DevExpress, this registers the Office skins so that their
        /// names can be used as SkinName.
        /// </summary>
        public static void Register() { }
    }
}

namespace DevExpress.Utils.Menu
{
    public interface IDXMenuManager
    {
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public class BaseView : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public DevExpress.XtraGrid.GridControl GridControl { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridView : DevExpress.XtraGrid.Views.Base.BaseView
    {
    }
}

namespace DevExpress.XtraGrid
{
    using System.Collections.Generic;
    using DevExpress.XtraGrid.Views.Base;

    /// <summary>Stand-in: a plain control holding its views.</summary>
    public class GridControl : Control, ISupportInitialize
    {
        public BaseView MainView { get; set; }
        public DevExpress.Utils.Menu.IDXMenuManager MenuManager { get; set; }
        public List<BaseView> ViewCollection { get; } = new List<BaseView>();
        public void BeginInit() { }
        public void EndInit() { }
    }
}
