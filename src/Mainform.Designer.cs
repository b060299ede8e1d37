using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPivotGrid;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using QuateFen.Properties;

namespace QuateFen
{
    partial class Mainform
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Mainform));
            this.pivotGrid = new DevExpress.XtraPivotGrid.PivotGridControl();
            this.bLOBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.barStaticItem1 = new DevExpress.XtraBars.BarStaticItem();
            this.barListAnsicht = new DevExpress.XtraBars.BarListItem();
            this.barZeitraum = new DevExpress.XtraBars.BarStaticItem();
            this.barButtonSave = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonLoad = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonPfad = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonPrint = new DevExpress.XtraBars.BarButtonItem();
            this.bar3 = new DevExpress.XtraBars.Bar();
            this.barStatistics = new DevExpress.XtraBars.BarStaticItem();
            this.barLadeDaten = new DevExpress.XtraBars.BarStaticItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.repositoryItemProgressBar1 = new DevExpress.XtraEditors.Repository.RepositoryItemProgressBar();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridControl2 = new DevExpress.XtraGrid.GridControl();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            ((System.ComponentModel.ISupportInitialize)(this.pivotGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bLOBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemProgressBar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            this.SuspendLayout();
            // 
            // pivotGrid
            // 
            resources.ApplyResources(this.pivotGrid, "pivotGrid");
            this.pivotGrid.Name = "pivotGrid";
            this.pivotGrid.OptionsBehavior.HorizontalScrolling = DevExpress.XtraPivotGrid.PivotGridScrolling.Control;
            this.pivotGrid.CustomSummary += new DevExpress.XtraPivotGrid.PivotGridCustomSummaryEventHandler(this.pivotGrid_CustomSummary);
            this.pivotGrid.CustomGroupInterval += new DevExpress.XtraPivotGrid.PivotCustomGroupIntervalEventHandler(this.pivotGrid_CustomGroupInterval);
            this.pivotGrid.CustomCellDisplayText += new DevExpress.XtraPivotGrid.PivotCellDisplayTextEventHandler(this.pivotGrid_CustomCellDisplayText);
            // 
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1,
            this.bar3});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barListAnsicht,
            this.barButtonPrint,
            this.barStaticItem1,
            this.barStatistics,
            this.barZeitraum,
            this.barLadeDaten,
            this.barButtonSave,
            this.barButtonPfad,
            this.barButtonLoad});
            this.barManager1.MaxItemId = 18;
            this.barManager1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemProgressBar1});
            this.barManager1.StatusBar = this.bar3;
            // 
            // bar1
            // 
            this.bar1.BarName = "Tools";
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 0;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.None, this.barStaticItem1, global::QuateFen.Properties.Resources.Auswertung, false, false, true, 0),
            new DevExpress.XtraBars.LinkPersistInfo(this.barListAnsicht),
            new DevExpress.XtraBars.LinkPersistInfo(this.barZeitraum, true),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.barButtonSave, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.barButtonLoad, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonPfad),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.barButtonPrint, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph)});
            this.bar1.OptionsBar.AllowQuickCustomization = false;
            this.bar1.OptionsBar.DrawDragBorder = false;
            this.bar1.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.bar1, "bar1");
            // 
            // barStaticItem1
            // 
            this.barStaticItem1.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            resources.ApplyResources(this.barStaticItem1, "barStaticItem1");
            this.barStaticItem1.Id = 9;
            this.barStaticItem1.Name = "barStaticItem1";
            this.barStaticItem1.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // barListAnsicht
            // 
            this.barListAnsicht.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.barListAnsicht.Appearance.Options.UseBackColor = true;
            this.barListAnsicht.Border = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
            resources.ApplyResources(this.barListAnsicht, "barListAnsicht");
            this.barListAnsicht.Id = 1;
            this.barListAnsicht.Name = "barListAnsicht";
            this.barListAnsicht.ShowMenuCaption = true;
            this.barListAnsicht.ListItemClick += new DevExpress.XtraBars.ListItemClickEventHandler(this.barListItem1_ListItemClick);
            // 
            // barZeitraum
            // 
            this.barZeitraum.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.barZeitraum.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.barZeitraum, "barZeitraum");
            this.barZeitraum.Id = 12;
            this.barZeitraum.Name = "barZeitraum";
            this.barZeitraum.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // barButtonSave
            // 
            this.barButtonSave.Border = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            resources.ApplyResources(this.barButtonSave, "barButtonSave");
            this.barButtonSave.Glyph = Data.page_save;
            this.barButtonSave.Id = 15;
            this.barButtonSave.Name = "barButtonSave";
            this.barButtonSave.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonSave_ItemClick);
            // 
            // barButtonLoad
            // 
            resources.ApplyResources(this.barButtonLoad, "barButtonLoad");
            this.barButtonLoad.Glyph = Data.page_white_get;
            this.barButtonLoad.Id = 17;
            this.barButtonLoad.Name = "barButtonLoad";
            this.barButtonLoad.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonLoad_ItemClick);
            // 
            // barButtonPfad
            // 
            this.barButtonPfad.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            resources.ApplyResources(this.barButtonPfad, "barButtonPfad");
            this.barButtonPfad.Glyph = Data.folder_wrench;
            this.barButtonPfad.Id = 16;
            this.barButtonPfad.Name = "barButtonPfad";
            this.barButtonPfad.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonPfad_ItemClick);
            // 
            // barButtonPrint
            // 
            this.barButtonPrint.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            resources.ApplyResources(this.barButtonPrint, "barButtonPrint");
            this.barButtonPrint.Glyph = Data.printer1;
            this.barButtonPrint.Id = 5;
            this.barButtonPrint.Name = "barButtonPrint";
            this.barButtonPrint.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem2_ItemClick);
            // 
            // bar3
            // 
            this.bar3.BarName = "Status bar";
            this.bar3.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
            this.bar3.DockCol = 0;
            this.bar3.DockRow = 0;
            this.bar3.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
            this.bar3.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barStatistics),
            new DevExpress.XtraBars.LinkPersistInfo(this.barLadeDaten)});
            this.bar3.OptionsBar.AllowQuickCustomization = false;
            this.bar3.OptionsBar.DrawDragBorder = false;
            this.bar3.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.bar3, "bar3");
            // 
            // barStatistics
            // 
            resources.ApplyResources(this.barStatistics, "barStatistics");
            this.barStatistics.Id = 11;
            this.barStatistics.Name = "barStatistics";
            this.barStatistics.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // barLadeDaten
            // 
            this.barLadeDaten.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            resources.ApplyResources(this.barLadeDaten, "barLadeDaten");
            this.barLadeDaten.Id = 13;
            this.barLadeDaten.Name = "barLadeDaten";
            this.barLadeDaten.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // barDockControlTop
            // 
            resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
            // 
            // barDockControlBottom
            // 
            resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
            // 
            // barDockControlLeft
            // 
            resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
            // 
            // barDockControlRight
            // 
            resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
            // 
            // repositoryItemProgressBar1
            // 
            this.repositoryItemProgressBar1.Name = "repositoryItemProgressBar1";
            // 
            // gridControl1
            // 
            resources.ApplyResources(this.gridControl1, "gridControl1");
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.MenuManager = this.barManager1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            // 
            // gridControl2
            // 
            resources.ApplyResources(this.gridControl2, "gridControl2");
            this.gridControl2.MainView = this.gridView2;
            this.gridControl2.MenuManager = this.barManager1;
            this.gridControl2.Name = "gridControl2";
            this.gridControl2.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView2});
            // 
            // gridView2
            // 
            this.gridView2.GridControl = this.gridControl2;
            this.gridView2.Name = "gridView2";
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.WorkerReportsProgress = true;
            this.backgroundWorker1.WorkerSupportsCancellation = true;
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // Mainform
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gridControl2);
            this.Controls.Add(this.gridControl1);
            this.Controls.Add(this.pivotGrid);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "Mainform";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Mainform_FormClosing);
            this.Load += new System.EventHandler(this.Mainform_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pivotGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bLOBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemProgressBar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #region private
        private PivotGridControl pivotGrid;
        private BindingSource bLOBindingSource;
        private BarManager barManager1;
        private Bar bar1;
        private Bar bar3;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private BarListItem barListAnsicht;
        private GridControl gridControl1;
        private GridView gridView1;
        private GridControl gridControl2;
        private GridView gridView2;
        private BarButtonItem barButtonPrint;
        private BarStaticItem barStaticItem1;
        private BarStaticItem barStatistics;
        private BarStaticItem barZeitraum;
        public BarStaticItem barLadeDaten;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private DevExpress.XtraEditors.Repository.RepositoryItemProgressBar repositoryItemProgressBar1;
        private BarButtonItem barButtonSave;
        private BarButtonItem barButtonPfad;
        private BarButtonItem barButtonLoad;

        public delegate string InputBoxValidation(string errorMessage);

        InputBoxValidation validationVonDatum = delegate(String val)
        {
            if (val == "") return "Bitte geben Sie ein Von-Datum ein.";
            DateTime d;
            if (DateTime.TryParse(val, out d) == false)
                return "Das eingegebene Von-Datum ist nicht gültig.";

            return "";
        };
        InputBoxValidation validationBisDatum = delegate(String val)
        {
            if (val == "") return "Bitte geben Sie ein Bis-Datum ein.";
            DateTime d;
            if (DateTime.TryParse(val, out d) == false)
                return "Das eingegebene Bis-Datum ist nicht gültig.";

            return "";
        };

        class InputBox
        {

            public static object Mainform_MouseDown { get; set; }

            public static DialogResult Show(string title, string promptText, ref string valueVonDatum, ref string valueBisDatum, 
                                            InputBoxValidation validationVonDatum, InputBoxValidation validationBisDatum)
            {
                Form form = new Form();
                
                Label label = new Label();
                Label labelVa = new Label(), labelBis = new Label();
                MaskedTextBox tbVonDatum = new MaskedTextBox();
                tbVonDatum.Culture = new System.Globalization.CultureInfo("de-DE");
                MaskedTextBox tbBisDatum = new MaskedTextBox();
                tbBisDatum.Culture = new System.Globalization.CultureInfo("de-DE");
                Button buttonOk = new Button();
                Button buttonCancel = new Button();

                form.Text = title;
                label.Text = promptText;
                labelVa.Text = "Von:";
                labelBis.Text = "Bis:";
                tbVonDatum.GotFocus += tbVonDatum_GotFocus;
                tbVonDatum.Click += tbVonDatum_Click;
                tbBisDatum.GotFocus += tbBisDatum_GotFocus;
                tbBisDatum.Click += tbBisDatum_Click;
                tbVonDatum.Leave += tbVonDatum_Leave;
                tbBisDatum.Leave += tbBisDatum_Leave;
                tbVonDatum.Mask = "00/00/0000";
                tbBisDatum.Mask = "99/99/9999";
                tbVonDatum.Text = string.Format("{0:d}", valueVonDatum);
                tbBisDatum.Text = string.Format("{0:d}", valueBisDatum);

                buttonOk.Text = "OK";
                buttonCancel.Text = "Abbrechen";
                buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
                buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;

                label.SetBounds(9, 10, 372, 13);
                labelVa.SetBounds(9, 38, 30, 13);
                labelBis.SetBounds(125, 39, 25, 13);
                tbVonDatum.SetBounds(40, 36, 75, 20);
                tbBisDatum.SetBounds(150, 36, 80, 20);

                buttonOk.SetBounds(75, 72, 75, 23);
                buttonCancel.SetBounds(155, 72, 75, 23);

                label.AutoSize = true;
                tbVonDatum.Anchor = tbVonDatum.Anchor | AnchorStyles.Left;
                tbBisDatum.Anchor = tbVonDatum.Anchor | AnchorStyles.Left;
                buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
                buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;

                form.ClientSize = new Size(245, 107);
                form.Controls.AddRange(new Control[] { label, labelVa, labelBis, tbVonDatum, tbBisDatum, buttonOk, buttonCancel });
                form.ClientSize = new Size(Math.Max(245, label.Right + 10), form.ClientSize.Height);
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterScreen;

                form.MinimizeBox = false;
                form.MaximizeBox = false;
                form.AcceptButton = buttonOk;
                form.CancelButton = buttonCancel;

                if (validationVonDatum != null)
                    form.FormClosing += delegate(object sender, FormClosingEventArgs e)
                    {
                        if (form.DialogResult == DialogResult.OK)
                        {
                            String errorMsg = validationVonDatum(tbVonDatum.Text);
                            if (e.Cancel = errorMsg != "")
                            {
                                MessageBox.Show(form, errorMsg, "Falsches Datum", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                tbVonDatum.Focus();
                            }
                            else
                            {
                                errorMsg = validationBisDatum(tbBisDatum.Text);
                                if (e.Cancel = errorMsg != "")
                                {
                                    MessageBox.Show(form, errorMsg, "Falsches Datum", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    tbBisDatum.Focus();
                                }
                            }

                            DateTime vonDatum;
                            DateTime bisDatum;
                            if(DateTime.TryParse(tbVonDatum.Text, out vonDatum) == true && DateTime.TryParse(tbBisDatum.Text, out bisDatum) == true)
                            {
                                if (bisDatum.Date < vonDatum.Date)
                                {
                                    MessageBox.Show(form, "Das Bis-Datum muss größer als das Von-Datum sein", "Falsches Datum", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    tbBisDatum.Focus();
                                    e.Cancel = true;
                                }
                            }
                        }
                    };

                DialogResult dialogResult = form.ShowDialog();
                valueVonDatum = tbVonDatum.Text;
                valueBisDatum = tbBisDatum.Text;
                form.Dispose();
                return dialogResult;
            }

            private static void tbBisDatum_Leave(object sender, EventArgs e)
            {
                var maskedTextbox = (MaskedTextBox)sender;
                string t = maskedTextbox.Text;

                if (string.Compare(t.Substring(6), string.Empty) == 0)
                {
                    t += DateTime.Today.Year.ToString();
                    maskedTextbox.Text = t;
                }
            }

            private static void tbVonDatum_Leave(object sender, EventArgs e)
            {
                var maskedTextbox = (MaskedTextBox)sender;
                string t = maskedTextbox.Text;

                if (string.Compare(t.Substring(6), string.Empty) == 0)
                {
                    t += DateTime.Today.Year.ToString();
                    maskedTextbox.Text = t;
                }
            }

            private static void tbBisDatum_Click(object sender, EventArgs e)
            {
                var maskedTextbox = (MaskedTextBox)sender;
                if (maskedTextbox.SelectedText == "")
                {
                    maskedTextbox.SelectAll();
                }
            }

            private static void tbBisDatum_GotFocus(object sender, EventArgs e)
            {
                var maskedTextbox = (MaskedTextBox)sender;
                maskedTextbox.SelectAll();
            }

            private static void tbVonDatum_Click(object sender, EventArgs e)
            {
                var maskedTextbox = (MaskedTextBox)sender;
                if (maskedTextbox.SelectedText == "")
                {
                    maskedTextbox.SelectAll();
                }
            }

            private static void tbVonDatum_GotFocus(object sender, EventArgs e)
            {
                var maskedTextbox = (MaskedTextBox)sender;
                maskedTextbox.SelectAll();
            }
        }

        #endregion

        
    }
}
