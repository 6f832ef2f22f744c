using System;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Imaging.Reports
{
    /// <summary>
    /// Edits a PageSetupData: paper size (a standard size or a custom sheet), orientation, margins
    /// and the units they are shown in. Values are kept in inches and shown in the chosen units;
    /// the custom sheet is given as its portrait width and height. The preset printer is "(none)" or
    /// an installed printer. SetAsDefault tells the caller to store the result as the default page
    /// setup.
    /// </summary>
    public partial class PageSetupDialog : Form
    {
        private const float _MillimetersPerInch = 25.4f;

        private PageSetupData _Data;
        private PageUnit _ShownUnits = PageUnit.Inches;
        /// <summary>
        /// Set while the controls are filled, so their change handlers do not convert values.
        /// </summary>
        private bool _Updating = false;

        public PageSetupDialog()
        {
            InitializeComponent();

            foreach (string paper in PageSetupData.GetPaperTypes())
                cboPaperSize.Items.Add(paper);
            cboPaperSize.Items.Add("Custom");
            cboPrinter.Items.Add("(none)");
            foreach (string printer in PrinterSettings.InstalledPrinters)
                cboPrinter.Items.Add(printer);

            SetPageSetupData(new PageSetupData());
        }

        public bool SetAsDefault
        {
            get { return chkSetAsDefault.Checked; }
        }

        public void SetPageSetupData(PageSetupData data)
        {
            _Data = data;
            _Updating = true;

            if (data.PaperSizeIndex >= 0 && data.PaperSizeIndex < PageSetupData.GetPaperTypes().Length)
                cboPaperSize.SelectedIndex = data.PaperSizeIndex;
            else
                cboPaperSize.SelectedIndex = cboPaperSize.Items.Count - 1;

            rbPortrait.Checked = data.Orientation == PageOrientation.Portrait;
            rbLandscape.Checked = data.Orientation != PageOrientation.Portrait;

            _ShownUnits = data.Units;
            rbInches.Checked = data.Units == PageUnit.Inches;
            rbMillimeters.Checked = data.Units != PageUnit.Inches;

            // PaperWidth and PaperHeight follow the orientation; the sheet is shown upright.
            if (data.Orientation == PageOrientation.Portrait)
            {
                ShowInches(txtWidth, data.PaperWidth);
                ShowInches(txtHeight, data.PaperHeight);
            }
            else
            {
                ShowInches(txtWidth, data.PaperHeight);
                ShowInches(txtHeight, data.PaperWidth);
            }
            ShowInches(txtTop, data.MarginTop);
            ShowInches(txtBottom, data.MarginBottom);
            ShowInches(txtLeft, data.MarginLeft);
            ShowInches(txtRight, data.MarginRight);
            // A preset printer that is not installed here shows as "(none)".
            cboPrinter.SelectedIndex = Math.Max(0, cboPrinter.Items.IndexOf(data.DefaultPrinter));

            _Updating = false;
            UpdateControls();
        }

        /// <summary>
        /// Returns a new PageSetupData: the one given to SetPageSetupData with the edited values.
        /// A value that is not a number keeps the given one.
        /// </summary>
        public PageSetupData GetPageSetupData()
        {
            PageSetupData psd = _Data.MakeCopy();
            psd.Orientation = rbPortrait.Checked ? PageOrientation.Portrait : PageOrientation.Landscape;
            psd.Units = rbInches.Checked ? PageUnit.Inches : PageUnit.Millimeter;

            if (IsCustomPaper())
            {
                // The index goes first: the size setters only store values for a custom size,
                // and they store the upright sheet whatever the orientation.
                float width = _Data.Orientation == PageOrientation.Portrait ? _Data.PaperWidth : _Data.PaperHeight;
                float height = _Data.Orientation == PageOrientation.Portrait ? _Data.PaperHeight : _Data.PaperWidth;
                psd.PaperSizeIndex = -1;
                psd.PaperWidth = ReadInches(txtWidth, width);
                psd.PaperHeight = ReadInches(txtHeight, height);
            }
            else
            {
                psd.PaperSizeIndex = cboPaperSize.SelectedIndex;
            }

            psd.MarginTop = ReadInches(txtTop, _Data.MarginTop);
            psd.MarginBottom = ReadInches(txtBottom, _Data.MarginBottom);
            psd.MarginLeft = ReadInches(txtLeft, _Data.MarginLeft);
            psd.MarginRight = ReadInches(txtRight, _Data.MarginRight);
            psd.DefaultPrinter = cboPrinter.SelectedIndex > 0 ? cboPrinter.Text : "";
            return psd;
        }

        private bool IsCustomPaper()
        {
            return cboPaperSize.SelectedIndex == cboPaperSize.Items.Count - 1;
        }

        private void ShowInches(TextBox box, float inches)
        {
            if (_ShownUnits == PageUnit.Inches)
                box.Text = inches.ToString("0.00");
            else
                box.Text = (inches * _MillimetersPerInch).ToString("0.0");
        }

        private bool TryReadInches(TextBox box, out float inches)
        {
            if (!float.TryParse(box.Text.Trim(), out inches))
                return false;
            if (_ShownUnits != PageUnit.Inches)
                inches = inches / _MillimetersPerInch;
            return true;
        }

        private float ReadInches(TextBox box, float fallback)
        {
            float inches;
            if (TryReadInches(box, out inches))
                return inches;
            return fallback;
        }

        private void UpdateControls()
        {
            string units = _ShownUnits == PageUnit.Inches ? "inches" : "mm";
            grpPaper.Text = "Paper (" + units + ")";
            grpMargins.Text = "Margins (" + units + ")";
            txtWidth.Enabled = IsCustomPaper();
            txtHeight.Enabled = IsCustomPaper();
        }

        private void cboPaperSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_Updating)
                return;
            // A standard size shows its upright dimensions; a custom sheet starts from the values
            // shown.
            if (!IsCustomPaper())
            {
                PageSetupData paper = new PageSetupData();
                paper.PaperSizeIndex = cboPaperSize.SelectedIndex;
                paper.Orientation = PageOrientation.Portrait;
                ShowInches(txtWidth, paper.PaperWidth);
                ShowInches(txtHeight, paper.PaperHeight);
            }
            UpdateControls();
        }

        private void rbUnits_CheckedChanged(object sender, EventArgs e)
        {
            if (_Updating || !((RadioButton)sender).Checked)
                return;
            PageUnit newUnits = rbInches.Checked ? PageUnit.Inches : PageUnit.Millimeter;
            if (newUnits == _ShownUnits)
                return;
            // Every value is read in the old units and shown again in the new ones; text that is
            // not a number is left as it is.
            TextBox[] boxes = { txtWidth, txtHeight, txtTop, txtBottom, txtLeft, txtRight };
            float[] inches = new float[boxes.Length];
            bool[] valid = new bool[boxes.Length];
            for (int i = 0; i < boxes.Length; i++)
                valid[i] = TryReadInches(boxes[i], out inches[i]);
            _ShownUnits = newUnits;
            for (int i = 0; i < boxes.Length; i++)
            {
                if (valid[i])
                    ShowInches(boxes[i], inches[i]);
            }
            UpdateControls();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            float width = 0, height = 0, top = 0, bottom = 0, left = 0, right = 0;
            bool valid = TryReadInches(txtWidth, out width) && TryReadInches(txtHeight, out height)
                && TryReadInches(txtTop, out top) && TryReadInches(txtBottom, out bottom)
                && TryReadInches(txtLeft, out left) && TryReadInches(txtRight, out right);
            // The margins must be numbers of zero or more and leave part of the sheet printable.
            if (!valid || width <= 0 || height <= 0 || top < 0 || bottom < 0 || left < 0 || right < 0)
            {
                MessageBox.Show("Please enter the paper size and margins as positive numbers.", "Page Setup", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            bool portrait = rbPortrait.Checked;
            float pageWidth = portrait ? width : height;
            float pageHeight = portrait ? height : width;
            if (left + right >= pageWidth || top + bottom >= pageHeight)
            {
                MessageBox.Show("The margins are larger than the page.", "Page Setup", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
