// Stand-in for DevExpress's bars (not served by any registry here): only what QuateFen uses. The
// bars show as ToolStrips in their dock controls, one ToolStrip item per bar item.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    public enum BarDockStyle { None, Left, Top, Right, Bottom, Standalone }
    [Flags] public enum BarCanDockStyle { Floating = 1, Left = 2, Top = 4, Right = 8, Bottom = 16, Standalone = 32, All = 63 }
    [Flags] public enum BarLinkUserDefines { None = 0, Caption = 1, PaintStyle = 2, Width = 4 }
    public enum BarItemPaintStyle { Standard, Caption, CaptionInMenu, CaptionGlyph }
    public enum BarItemLinkAlignment { Default, Left, Right }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);
    public delegate void ListItemClickEventHandler(object sender, ListItemClickEventArgs e);

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item) { Item = item; }
        public BarItem Item { get; }
    }

    public class ListItemClickEventArgs : EventArgs
    {
        public ListItemClickEventArgs(int index) { Index = index; }
        public int Index { get; }
    }

    public class BarItemAppearanceOptions
    {
        public bool UseBackColor { get; set; }
        public bool UseFont { get; set; }
    }

    public class BarItemAppearance
    {
        public Color BackColor { get; set; }
        public Font Font { get; set; }
        public BarItemAppearanceOptions Options { get; } = new BarItemAppearanceOptions();
    }

    /// <summary>An item of the bars; ToolItem is what shows it on the bar's ToolStrip.</summary>
    public abstract class BarItem : Component
    {
        string caption;
        Image glyph;
        bool enabled = true;

        protected BarItem(ToolStripItem toolItem) { ToolItem = toolItem; }
        internal ToolStripItem ToolItem { get; }

        public int Id { get; set; }
        public string Name { get; set; }
        public BorderStyles Border { get; set; }
        public StringAlignment TextAlignment { get; set; }
        public BarItemLinkAlignment Alignment { get; set; }
        public BarItemAppearance Appearance { get; } = new BarItemAppearance();
        public event ItemClickEventHandler ItemClick;

        public string Caption
        {
            get { return caption; }
            set { caption = value; ToolItem.Text = value; }
        }

        public Image Glyph
        {
            get { return glyph; }
            set { glyph = value; ToolItem.Image = value; }
        }

        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; ToolItem.Enabled = value; }
        }

        internal void ApplyLook(LinkPersistInfo link)
        {
            if (Alignment == BarItemLinkAlignment.Right) ToolItem.Alignment = ToolStripItemAlignment.Right;
            if (Appearance.Options.UseFont && Appearance.Font != null) ToolItem.Font = Appearance.Font;
            if (Appearance.Options.UseBackColor) ToolItem.BackColor = Appearance.BackColor;
            if ((link.UserDefine & BarLinkUserDefines.Caption) != 0) ToolItem.Text = link.UserCaption;
            ToolItem.DisplayStyle = Glyph != null && link.PaintStyle != BarItemPaintStyle.Caption && (link.PaintStyle == BarItemPaintStyle.CaptionGlyph || string.IsNullOrEmpty(Caption))
                ? ToolStripItemDisplayStyle.ImageAndText : ToolStripItemDisplayStyle.Text;
        }

        protected void OnItemClick() { ItemClick?.Invoke(this, new ItemClickEventArgs(this)); }
    }

    public class BarStaticItem : BarItem
    {
        public BarStaticItem() : base(new ToolStripLabel()) { }
    }

    public class BarButtonItem : BarItem
    {
        public BarButtonItem() : base(new ToolStripButton()) { ToolItem.Click += (s, e) => OnItemClick(); }
    }

    /// <summary>Drops down its Strings; picking one raises ListItemClick with its index.</summary>
    public class BarListItem : BarItem
    {
        public BarListItem() : base(new ToolStripDropDownButton()) { Strings = new StringList(this); }
        public bool ShowMenuCaption { get; set; }
        public StringList Strings { get; }
        public event ListItemClickEventHandler ListItemClick;

        void Rebuild()
        {
            var button = (ToolStripDropDownButton)ToolItem;
            button.DropDownItems.Clear();
            for (int i = 0; i < Strings.Count; i++)
            {
                int index = i;
                button.DropDownItems.Add(Strings[i], null, (s, e) => ListItemClick?.Invoke(this, new ListItemClickEventArgs(index)));
            }
        }

        public class StringList : Collection<string>
        {
            readonly BarListItem owner;
            internal StringList(BarListItem owner) { this.owner = owner; }
            protected override void InsertItem(int index, string item) { base.InsertItem(index, item); owner.Rebuild(); }
            protected override void SetItem(int index, string item) { base.SetItem(index, item); owner.Rebuild(); }
            protected override void RemoveItem(int index) { base.RemoveItem(index); owner.Rebuild(); }
            protected override void ClearItems() { base.ClearItems(); owner.Rebuild(); }
        }
    }

    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) : this(item, false) { }
        public LinkPersistInfo(BarItem item, bool beginGroup) { Item = item; BeginGroup = beginGroup; }
        public LinkPersistInfo(BarLinkUserDefines userDefine, BarItem item, BarItemPaintStyle paintStyle) : this(item)
        {
            UserDefine = userDefine; PaintStyle = paintStyle;
        }
        /// <summary>
        /// In this stub, mostRecentlyUsed and userWidth are dropped, and a Width user define
        /// changes nothing. In DevExpress, the link takes that width.
        /// </summary>
        public LinkPersistInfo(BarLinkUserDefines userDefine, BarItem item, string userCaption, bool beginGroup, bool visible, bool mostRecentlyUsed, int userWidth)
            : this(item, beginGroup)
        {
            UserDefine = userDefine; UserCaption = userCaption; Visible = visible;
        }
        public BarItem Item { get; }
        public bool BeginGroup { get; }
        public BarLinkUserDefines UserDefine { get; }
        public BarItemPaintStyle PaintStyle { get; }
        public string UserCaption { get; }
        public bool Visible { get; } = true;
    }

    public class BarOptions
    {
        public bool AllowQuickCustomization { get; set; }
        public bool DrawDragBorder { get; set; }
        public bool UseWholeRow { get; set; }
    }

    public class Bar
    {
        public string BarName { get; set; }
        public string Text { get; set; }
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public BarDockStyle DockStyle { get; set; }
        public BarCanDockStyle CanDockStyle { get; set; } = BarCanDockStyle.All;
        public List<LinkPersistInfo> LinksPersistInfo { get; } = new List<LinkPersistInfo>();
        public BarOptions OptionsBar { get; } = new BarOptions();
    }

    /// <summary>The strip along one edge of the form that holds the bars docked there.</summary>
    public class BarDockControl : Panel
    {
        protected override Size DefaultSize { get { return Size.Empty; } }
    }

    /// <summary>On EndInit each bar becomes a ToolStrip in the dock control of its DockStyle.</summary>
    public class BarManager : Component, ISupportInitialize, DevExpress.Utils.Menu.IDXMenuManager
    {
        public BarManager() { }
        public BarManager(IContainer container) { container.Add(this); }
        public List<Bar> Bars { get; } = new List<Bar>();
        public List<BarDockControl> DockControls { get; } = new List<BarDockControl>();
        public List<BarItem> Items { get; } = new List<BarItem>();
        public List<RepositoryItem> RepositoryItems { get; } = new List<RepositoryItem>();
        public Control Form { get; set; }
        public int MaxItemId { get; set; }
        /// <summary>
        /// In this stub, StatusBar is only stored, and that bar is placed like any other, by its
        /// DockStyle. In DevExpress, it is drawn as the form's status bar.
        /// </summary>
        public Bar StatusBar { get; set; }

        /// <summary>
        /// BeginInit does nothing here, and EndInit builds the ToolStrips once, so bars or links
        /// added after it never show. DevExpress updates its bars as they change.
        /// </summary>
        public void BeginInit() { }

        public void EndInit()
        {
            foreach (Bar bar in Bars)
            {
                // In this stub, each bar becomes a fixed ToolStrip without a grip, so the user
                // cannot drag, float or rearrange it, whatever CanDockStyle, DockCol and DockRow
                // say. DevExpress bars can be moved by the user.
                var strip = new ToolStrip { Text = bar.Text, GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.Top, Stretch = true };
                foreach (LinkPersistInfo link in bar.LinksPersistInfo)
                {
                    if (!link.Visible) continue;
                    if (link.BeginGroup) strip.Items.Add(new ToolStripSeparator());
                    link.Item.ApplyLook(link);
                    strip.Items.Add(link.Item.ToolItem);
                }
                DockStyle edge = bar.DockStyle == BarDockStyle.Bottom ? DockStyle.Bottom : bar.DockStyle == BarDockStyle.Left ? DockStyle.Left
                    : bar.DockStyle == BarDockStyle.Right ? DockStyle.Right : DockStyle.Top;
                BarDockControl dock = DockControls.Find(d => d.Dock == edge);
                if (dock == null) continue;
                dock.Controls.Add(strip);
                dock.Height = strip.PreferredSize.Height;
            }
        }
    }
}
