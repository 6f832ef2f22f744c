namespace Imaging.Reports.ReportObjects
{
	partial class ReportImagePropDialog
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnClose = new System.Windows.Forms.Button();
			this.tabPageProps = new System.Windows.Forms.TabControl();
			this.tabPageLayout = new System.Windows.Forms.TabPage();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.cmbDefaultFlag = new System.Windows.Forms.ComboBox();
			this.lblDefaultFlag = new System.Windows.Forms.Label();
			this.cbShowScale = new System.Windows.Forms.CheckBox();
			this.numBorderWidth = new System.Windows.Forms.NumericUpDown();
			this.label6 = new System.Windows.Forms.Label();
			this.btnBorderColor = new System.Windows.Forms.PictureBox();
			this.label1 = new System.Windows.Forms.Label();
			this.cbShowTitle = new System.Windows.Forms.CheckBox();
			this.cb11 = new System.Windows.Forms.CheckBox();
			this.cbShowBorder = new System.Windows.Forms.CheckBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.txtH = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.txtX = new System.Windows.Forms.TextBox();
			this.txtY = new System.Windows.Forms.TextBox();
			this.txtW = new System.Windows.Forms.TextBox();
			this.tabImage = new System.Windows.Forms.TabPage();
			this.groupSource = new System.Windows.Forms.GroupBox();
			this.btnRename = new System.Windows.Forms.Button();
			this.comboDesignatedTp = new System.Windows.Forms.ComboBox();
			this.lblDesignatedTp = new System.Windows.Forms.Label();
			this.rbImgFromFile = new System.Windows.Forms.RadioButton();
			this.rbVeltalor3D = new System.Windows.Forms.RadioButton();
			this.rbVeltalor2D = new System.Windows.Forms.RadioButton();
			this.btnBrowse = new System.Windows.Forms.Button();
			this.txtImageTitle = new System.Windows.Forms.TextBox();
			this.lblImageTitle = new System.Windows.Forms.Label();
			this.combo3DImage = new System.Windows.Forms.ComboBox();
			this.comboRalraRix = new System.Windows.Forms.ComboBox();
			this.cbShowAll = new System.Windows.Forms.CheckBox();
			this.tabPageRulers = new System.Windows.Forms.TabPage();
			this.groupBoxRulers = new System.Windows.Forms.GroupBox();
			this.btnRulerSettingsBottom = new System.Windows.Forms.Button();
			this.btnRulerSettingsTop = new System.Windows.Forms.Button();
			this.btnRulerSettingsRight = new System.Windows.Forms.Button();
			this.btnRulerSettingsLeft = new System.Windows.Forms.Button();
			this.cbRulerBottom = new System.Windows.Forms.CheckBox();
			this.cbRulerRight = new System.Windows.Forms.CheckBox();
			this.cbRulerLeft = new System.Windows.Forms.CheckBox();
			this.cbRulerTop = new System.Windows.Forms.CheckBox();
			this.tabPageTracing = new System.Windows.Forms.TabPage();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.numMeasurementFontSize = new System.Windows.Forms.NumericUpDown();
			this.label11 = new System.Windows.Forms.Label();
			this.btnMeasurementsFont = new System.Windows.Forms.Button();
			this.lblMeasurementFont = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.cbShowMeasurements = new System.Windows.Forms.CheckBox();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.cbShowImage = new System.Windows.Forms.CheckBox();
			this.numTracingLineWidth = new System.Windows.Forms.NumericUpDown();
			this.label8 = new System.Windows.Forms.Label();
			this.btnStreamingColor = new System.Windows.Forms.Button();
			this.cbShowStreaming = new System.Windows.Forms.CheckBox();
			this.btnTeethColor = new System.Windows.Forms.Button();
			this.cbShowTeeth = new System.Windows.Forms.CheckBox();
			this.btnLinesColor = new System.Windows.Forms.Button();
			this.cbShowLines = new System.Windows.Forms.CheckBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.label7 = new System.Windows.Forms.Label();
			this.cbAnalysis = new System.Windows.Forms.ComboBox();
			this.tabPageProps.SuspendLayout();
			this.tabPageLayout.SuspendLayout();
			this.groupBox3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numBorderWidth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnBorderColor)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.tabImage.SuspendLayout();
			this.groupSource.SuspendLayout();
			this.tabPageRulers.SuspendLayout();
			this.groupBoxRulers.SuspendLayout();
			this.tabPageTracing.SuspendLayout();
			this.groupBox5.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numMeasurementFontSize)).BeginInit();
			this.groupBox4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numTracingLineWidth)).BeginInit();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnClose
			// 
			this.btnClose.Location = new System.Drawing.Point(150, 454);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(79, 20);
			this.btnClose.TabIndex = 30;
			this.btnClose.Text = "Close";
			this.btnClose.UseVisualStyleBackColor = true;
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// tabPageProps
			// 
			this.tabPageProps.Controls.Add(this.tabPageLayout);
			this.tabPageProps.Controls.Add(this.tabImage);
			this.tabPageProps.Controls.Add(this.tabPageRulers);
			this.tabPageProps.Controls.Add(this.tabPageTracing);
			this.tabPageProps.Location = new System.Drawing.Point(3, 6);
			this.tabPageProps.Name = "tabPageProps";
			this.tabPageProps.SelectedIndex = 0;
			this.tabPageProps.Size = new System.Drawing.Size(230, 432);
			this.tabPageProps.TabIndex = 35;
			// 
			// tabPageLayout
			// 
			this.tabPageLayout.BackColor = System.Drawing.SystemColors.Control;
			this.tabPageLayout.Controls.Add(this.groupBox3);
			this.tabPageLayout.Controls.Add(this.groupBox1);
			this.tabPageLayout.Location = new System.Drawing.Point(4, 22);
			this.tabPageLayout.Name = "tabPageLayout";
			this.tabPageLayout.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageLayout.Size = new System.Drawing.Size(222, 406);
			this.tabPageLayout.TabIndex = 0;
			this.tabPageLayout.Text = "Layout";
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.cmbDefaultFlag);
			this.groupBox3.Controls.Add(this.lblDefaultFlag);
			this.groupBox3.Controls.Add(this.cbShowScale);
			this.groupBox3.Controls.Add(this.numBorderWidth);
			this.groupBox3.Controls.Add(this.label6);
			this.groupBox3.Controls.Add(this.btnBorderColor);
			this.groupBox3.Controls.Add(this.label1);
			this.groupBox3.Controls.Add(this.cbShowTitle);
			this.groupBox3.Controls.Add(this.cb11);
			this.groupBox3.Controls.Add(this.cbShowBorder);
			this.groupBox3.Location = new System.Drawing.Point(6, 92);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(205, 252);
			this.groupBox3.TabIndex = 34;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Display";
			// 
			// cmbDefaultFlag
			// 
			this.cmbDefaultFlag.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbDefaultFlag.FormattingEnabled = true;
			this.cmbDefaultFlag.Items.AddRange(new object[] {
			"None",
			"Default Image",
			"Default Left Image",
			"Default Right Image"});
			this.cmbDefaultFlag.Location = new System.Drawing.Point(12, 196);
			this.cmbDefaultFlag.Name = "cmbDefaultFlag";
			this.cmbDefaultFlag.Size = new System.Drawing.Size(163, 21);
			this.cmbDefaultFlag.TabIndex = 35;
			this.cmbDefaultFlag.SelectedIndexChanged += new System.EventHandler(this.cmbDefaultFlag_SelectedIndexChanged);
			// 
			// lblDefaultFlag
			// 
			this.lblDefaultFlag.AutoSize = true;
			this.lblDefaultFlag.Location = new System.Drawing.Point(11, 177);
			this.lblDefaultFlag.Name = "lblDefaultFlag";
			this.lblDefaultFlag.Size = new System.Drawing.Size(139, 13);
			this.lblDefaultFlag.TabIndex = 34;
			this.lblDefaultFlag.Text = "\"Default\" image designation";
			// 
			// cbShowScale
			// 
			this.cbShowScale.AutoSize = true;
			this.cbShowScale.Location = new System.Drawing.Point(12, 125);
			this.cbShowScale.Name = "cbShowScale";
			this.cbShowScale.Size = new System.Drawing.Size(184, 17);
			this.cbShowScale.TabIndex = 33;
			this.cbShowScale.Text = "Show \"Image (not) to scale\" label";
			this.cbShowScale.UseVisualStyleBackColor = true;
			this.cbShowScale.CheckedChanged += new System.EventHandler(this.cbShowScale_CheckedChanged);
			// 
			// numBorderWidth
			// 
			this.numBorderWidth.Location = new System.Drawing.Point(144, 75);
			this.numBorderWidth.Minimum = new decimal(new int[] {
			1,
			0,
			0,
			0});
			this.numBorderWidth.Name = "numBorderWidth";
			this.numBorderWidth.Size = new System.Drawing.Size(40, 20);
			this.numBorderWidth.TabIndex = 32;
			this.numBorderWidth.Value = new decimal(new int[] {
			1,
			0,
			0,
			0});
			this.numBorderWidth.ValueChanged += new System.EventHandler(this.numBorderWidth_ValueChanged);
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(103, 78);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(38, 13);
			this.label6.TabIndex = 31;
			this.label6.Text = "Width:";
			// 
			// btnBorderColor
			// 
			this.btnBorderColor.BackColor = System.Drawing.Color.Black;
			this.btnBorderColor.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.btnBorderColor.Location = new System.Drawing.Point(76, 72);
			this.btnBorderColor.Name = "btnBorderColor";
			this.btnBorderColor.Size = new System.Drawing.Size(25, 25);
			this.btnBorderColor.TabIndex = 30;
			this.btnBorderColor.TabStop = false;
			this.btnBorderColor.Click += new System.EventHandler(this.btnBorderColor_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(7, 78);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(68, 13);
			this.label1.TabIndex = 29;
			this.label1.Text = "Border Color:";
			// 
			// cbShowTitle
			// 
			this.cbShowTitle.AutoSize = true;
			this.cbShowTitle.Location = new System.Drawing.Point(12, 103);
			this.cbShowTitle.Name = "cbShowTitle";
			this.cbShowTitle.Size = new System.Drawing.Size(108, 17);
			this.cbShowTitle.TabIndex = 28;
			this.cbShowTitle.Text = "Show Image Title";
			this.cbShowTitle.UseVisualStyleBackColor = true;
			this.cbShowTitle.CheckedChanged += new System.EventHandler(this.cbShowTitle_CheckedChanged);
			// 
			// cb11
			// 
			this.cb11.AutoSize = true;
			this.cb11.Location = new System.Drawing.Point(12, 28);
			this.cb11.Name = "cb11";
			this.cb11.Size = new System.Drawing.Size(65, 17);
			this.cb11.TabIndex = 27;
			this.cb11.Text = "Print 1:1";
			this.cb11.UseVisualStyleBackColor = true;
			this.cb11.CheckedChanged += new System.EventHandler(this.cb11_CheckedChanged);
			// 
			// cbShowBorder
			// 
			this.cbShowBorder.AutoSize = true;
			this.cbShowBorder.Location = new System.Drawing.Point(12, 51);
			this.cbShowBorder.Name = "cbShowBorder";
			this.cbShowBorder.Size = new System.Drawing.Size(87, 17);
			this.cbShowBorder.TabIndex = 17;
			this.cbShowBorder.Text = "Show Border";
			this.cbShowBorder.UseVisualStyleBackColor = true;
			this.cbShowBorder.CheckedChanged += new System.EventHandler(this.cbShowBorder_CheckedChanged);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.txtH);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.txtX);
			this.groupBox1.Controls.Add(this.txtY);
			this.groupBox1.Controls.Add(this.txtW);
			this.groupBox1.Location = new System.Drawing.Point(6, 6);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(205, 80);
			this.groupBox1.TabIndex = 32;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Dimensions";
			// 
			// txtH
			// 
			this.txtH.Enabled = false;
			this.txtH.Location = new System.Drawing.Point(136, 45);
			this.txtH.Name = "txtH";
			this.txtH.Size = new System.Drawing.Size(56, 20);
			this.txtH.TabIndex = 25;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(10, 20);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(14, 13);
			this.label2.TabIndex = 18;
			this.label2.Text = "X";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(10, 45);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(14, 13);
			this.label3.TabIndex = 19;
			this.label3.Text = "Y";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(97, 20);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(35, 13);
			this.label4.TabIndex = 20;
			this.label4.Text = "Width";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(94, 45);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(38, 13);
			this.label5.TabIndex = 21;
			this.label5.Text = "Height";
			// 
			// txtX
			// 
			this.txtX.Enabled = false;
			this.txtX.Location = new System.Drawing.Point(28, 20);
			this.txtX.Name = "txtX";
			this.txtX.Size = new System.Drawing.Size(56, 20);
			this.txtX.TabIndex = 22;
			// 
			// txtY
			// 
			this.txtY.Enabled = false;
			this.txtY.Location = new System.Drawing.Point(28, 45);
			this.txtY.Name = "txtY";
			this.txtY.Size = new System.Drawing.Size(56, 20);
			this.txtY.TabIndex = 23;
			// 
			// txtW
			// 
			this.txtW.Enabled = false;
			this.txtW.Location = new System.Drawing.Point(136, 20);
			this.txtW.Name = "txtW";
			this.txtW.Size = new System.Drawing.Size(56, 20);
			this.txtW.TabIndex = 24;
			// 
			// tabImage
			// 
			this.tabImage.BackColor = System.Drawing.SystemColors.Control;
			this.tabImage.Controls.Add(this.groupSource);
			this.tabImage.Location = new System.Drawing.Point(4, 22);
			this.tabImage.Name = "tabImage";
			this.tabImage.Padding = new System.Windows.Forms.Padding(3);
			this.tabImage.Size = new System.Drawing.Size(222, 406);
			this.tabImage.TabIndex = 1;
			this.tabImage.Text = "Image";
			// 
			// groupSource
			// 
			this.groupSource.Controls.Add(this.btnRename);
			this.groupSource.Controls.Add(this.comboDesignatedTp);
			this.groupSource.Controls.Add(this.lblDesignatedTp);
			this.groupSource.Controls.Add(this.rbImgFromFile);
			this.groupSource.Controls.Add(this.rbVeltalor3D);
			this.groupSource.Controls.Add(this.rbVeltalor2D);
			this.groupSource.Controls.Add(this.btnBrowse);
			this.groupSource.Controls.Add(this.txtImageTitle);
			this.groupSource.Controls.Add(this.lblImageTitle);
			this.groupSource.Controls.Add(this.combo3DImage);
			this.groupSource.Controls.Add(this.comboRalraRix);
			this.groupSource.Controls.Add(this.cbShowAll);
			this.groupSource.Location = new System.Drawing.Point(6, 6);
			this.groupSource.Name = "groupSource";
			this.groupSource.Size = new System.Drawing.Size(210, 347);
			this.groupSource.TabIndex = 33;
			this.groupSource.TabStop = false;
			this.groupSource.Text = "Image Source";
			// 
			// btnRename
			// 
			this.btnRename.Location = new System.Drawing.Point(38, 60);
			this.btnRename.Name = "btnRename";
			this.btnRename.Size = new System.Drawing.Size(64, 22);
			this.btnRename.TabIndex = 41;
			this.btnRename.Text = "Rename";
			this.btnRename.UseVisualStyleBackColor = true;
			this.btnRename.Click += new System.EventHandler(this.btnRename_Click);
			// 
			// comboDesignatedTp
			// 
			this.comboDesignatedTp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboDesignatedTp.FormattingEnabled = true;
			this.comboDesignatedTp.Location = new System.Drawing.Point(29, 299);
			this.comboDesignatedTp.Name = "comboDesignatedTp";
			this.comboDesignatedTp.Size = new System.Drawing.Size(121, 21);
			this.comboDesignatedTp.TabIndex = 40;
			this.comboDesignatedTp.SelectedIndexChanged += new System.EventHandler(this.comboDesignatedTp_SelectedIndexChanged);
			// 
			// lblDesignatedTp
			// 
			this.lblDesignatedTp.AutoSize = true;
			this.lblDesignatedTp.Location = new System.Drawing.Point(25, 283);
			this.lblDesignatedTp.Name = "lblDesignatedTp";
			this.lblDesignatedTp.Size = new System.Drawing.Size(150, 13);
			this.lblDesignatedTp.TabIndex = 39;
			this.lblDesignatedTp.Text = "Load 2D image from timepoint:";
			// 
			// rbImgFromFile
			// 
			this.rbImgFromFile.AutoSize = true;
			this.rbImgFromFile.Location = new System.Drawing.Point(11, 154);
			this.rbImgFromFile.Name = "rbImgFromFile";
			this.rbImgFromFile.Size = new System.Drawing.Size(67, 17);
			this.rbImgFromFile.TabIndex = 38;
			this.rbImgFromFile.TabStop = true;
			this.rbImgFromFile.Text = "From File";
			this.rbImgFromFile.UseVisualStyleBackColor = true;
			this.rbImgFromFile.CheckedChanged += new System.EventHandler(this.rbImage_CheckedChanged);
			// 
			// rbVeltalor3D
			// 
			this.rbVeltalor3D.AutoSize = true;
			this.rbVeltalor3D.Location = new System.Drawing.Point(11, 91);
			this.rbVeltalor3D.Name = "rbVeltalor3D";
			this.rbVeltalor3D.Size = new System.Drawing.Size(78, 17);
			this.rbVeltalor3D.TabIndex = 37;
			this.rbVeltalor3D.TabStop = true;
			this.rbVeltalor3D.Text = "Acme 3D";
			this.rbVeltalor3D.UseVisualStyleBackColor = true;
			this.rbVeltalor3D.CheckedChanged += new System.EventHandler(this.rbImage_CheckedChanged);
			// 
			// rbVeltalor2D
			// 
			this.rbVeltalor2D.AutoSize = true;
			this.rbVeltalor2D.Location = new System.Drawing.Point(11, 18);
			this.rbVeltalor2D.Name = "rbVeltalor2D";
			this.rbVeltalor2D.Size = new System.Drawing.Size(78, 17);
			this.rbVeltalor2D.TabIndex = 36;
			this.rbVeltalor2D.TabStop = true;
			this.rbVeltalor2D.Text = "Acme 2D";
			this.rbVeltalor2D.UseVisualStyleBackColor = true;
			this.rbVeltalor2D.CheckedChanged += new System.EventHandler(this.rbImage_CheckedChanged);
			// 
			// btnBrowse
			// 
			this.btnBrowse.Location = new System.Drawing.Point(29, 180);
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Size = new System.Drawing.Size(75, 23);
			this.btnBrowse.TabIndex = 35;
			this.btnBrowse.Text = "Browse...";
			this.btnBrowse.UseVisualStyleBackColor = true;
			this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
			// 
			// txtImageTitle
			// 
			this.txtImageTitle.Location = new System.Drawing.Point(29, 237);
			this.txtImageTitle.Name = "txtImageTitle";
			this.txtImageTitle.Size = new System.Drawing.Size(145, 20);
			this.txtImageTitle.TabIndex = 33;
			this.txtImageTitle.TextChanged += new System.EventHandler(this.txtImageTitle_TextChanged);
			// 
			// lblImageTitle
			// 
			this.lblImageTitle.AutoSize = true;
			this.lblImageTitle.Location = new System.Drawing.Point(25, 220);
			this.lblImageTitle.Name = "lblImageTitle";
			this.lblImageTitle.Size = new System.Drawing.Size(59, 13);
			this.lblImageTitle.TabIndex = 32;
			this.lblImageTitle.Text = "Image Title";
			// 
			// combo3DImage
			// 
			this.combo3DImage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.combo3DImage.FormattingEnabled = true;
			this.combo3DImage.Items.AddRange(new object[] {
			"(none)",
			"Digitized3DFrontal",
			"Digitized3DLateral",
			"DigitizedArch",
			"DigitizedXrayFrontal",
			"DigitizedXrayLateral",
			"FacialFrontal",
			"FacialFrontalSmiling",
			"FacialLateral",
			"Forecast1",
			"Forecast2",
			"Forecast3",
			"Forecast4",
			"Forecast5",
			"Forecast6",
			"Forecast7",
			"Forecast8",
			"IntraoralCenter",
			"IntraoralLeft",
			"IntraoralRight",
			"ModelCenter",
			"ModelLeft",
			"ModelLower",
			"ModelRight",
			"ModelUpper",
			"OcclusalLower",
			"OcclusalUpper",
			"XrayCenterPeriapical",
			"XrayFrontal",
			"XrayLateral",
			"XrayLeftPeriapical",
			"XrayLower",
			"XrayPanoramic",
			"XrayRightPeriapical",
			"XrayUpper"});
			this.combo3DImage.Location = new System.Drawing.Point(29, 109);
			this.combo3DImage.Name = "combo3DImage";
			this.combo3DImage.Size = new System.Drawing.Size(145, 21);
			this.combo3DImage.TabIndex = 31;
			this.combo3DImage.SelectedIndexChanged += new System.EventHandler(this.combo3DImage_SelectedIndexChanged);
			// 
			// comboRalraRix
			// 
			this.comboRalraRix.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboRalraRix.FormattingEnabled = true;
			this.comboRalraRix.Items.AddRange(new object[] {
			"(none)",
			"Digitized3DFrontal",
			"Digitized3DLateral",
			"DigitizedArch",
			"DigitizedXrayFrontal",
			"DigitizedXrayLateral",
			"FacialFrontal",
			"FacialFrontalSmiling",
			"FacialLateral",
			"Forecast1",
			"Forecast2",
			"Forecast3",
			"Forecast4",
			"Forecast5",
			"Forecast6",
			"Forecast7",
			"Forecast8",
			"IntraoralCenter",
			"IntraoralLeft",
			"IntraoralRight",
			"ModelCenter",
			"ModelLeft",
			"ModelLower",
			"ModelRight",
			"ModelUpper",
			"OcclusalLower",
			"OcclusalUpper",
			"XrayCenterPeriapical",
			"XrayFrontal",
			"XrayLateral",
			"XrayLeftPeriapical",
			"XrayLower",
			"XrayPanoramic",
			"XrayRightPeriapical",
			"XrayUpper"});
			this.comboRalraRix.Location = new System.Drawing.Point(29, 36);
			this.comboRalraRix.Name = "comboRalraRix";
			this.comboRalraRix.Size = new System.Drawing.Size(145, 21);
			this.comboRalraRix.TabIndex = 16;
			this.comboRalraRix.SelectedIndexChanged += new System.EventHandler(this.comboRalraRix_SelectedIndexChanged);
			// 
			// cbShowAll
			// 
			this.cbShowAll.AutoSize = true;
			this.cbShowAll.Location = new System.Drawing.Point(108, 63);
			this.cbShowAll.Name = "cbShowAll";
			this.cbShowAll.Size = new System.Drawing.Size(66, 17);
			this.cbShowAll.TabIndex = 29;
			this.cbShowAll.Text = "Show all";
			this.cbShowAll.UseVisualStyleBackColor = true;
			this.cbShowAll.CheckedChanged += new System.EventHandler(this.cbShowAll_CheckedChanged);
			// 
			// tabPageRulers
			// 
			this.tabPageRulers.BackColor = System.Drawing.SystemColors.Control;
			this.tabPageRulers.Controls.Add(this.groupBoxRulers);
			this.tabPageRulers.Location = new System.Drawing.Point(4, 22);
			this.tabPageRulers.Name = "tabPageRulers";
			this.tabPageRulers.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageRulers.Size = new System.Drawing.Size(222, 406);
			this.tabPageRulers.TabIndex = 2;
			this.tabPageRulers.Text = "Rulers";
			// 
			// groupBoxRulers
			// 
			this.groupBoxRulers.Controls.Add(this.btnRulerSettingsBottom);
			this.groupBoxRulers.Controls.Add(this.btnRulerSettingsTop);
			this.groupBoxRulers.Controls.Add(this.btnRulerSettingsRight);
			this.groupBoxRulers.Controls.Add(this.btnRulerSettingsLeft);
			this.groupBoxRulers.Controls.Add(this.cbRulerBottom);
			this.groupBoxRulers.Controls.Add(this.cbRulerRight);
			this.groupBoxRulers.Controls.Add(this.cbRulerLeft);
			this.groupBoxRulers.Controls.Add(this.cbRulerTop);
			this.groupBoxRulers.Location = new System.Drawing.Point(6, 6);
			this.groupBoxRulers.Name = "groupBoxRulers";
			this.groupBoxRulers.Size = new System.Drawing.Size(203, 193);
			this.groupBoxRulers.TabIndex = 35;
			this.groupBoxRulers.TabStop = false;
			this.groupBoxRulers.Text = "Rulers";
			// 
			// btnRulerSettingsBottom
			// 
			this.btnRulerSettingsBottom.Location = new System.Drawing.Point(83, 134);
			this.btnRulerSettingsBottom.Name = "btnRulerSettingsBottom";
			this.btnRulerSettingsBottom.Size = new System.Drawing.Size(69, 19);
			this.btnRulerSettingsBottom.TabIndex = 7;
			this.btnRulerSettingsBottom.Text = "Settings...";
			this.btnRulerSettingsBottom.UseVisualStyleBackColor = true;
			this.btnRulerSettingsBottom.Click += new System.EventHandler(this.btnRulerSettingsBottom_Click);
			// 
			// btnRulerSettingsTop
			// 
			this.btnRulerSettingsTop.Location = new System.Drawing.Point(83, 99);
			this.btnRulerSettingsTop.Name = "btnRulerSettingsTop";
			this.btnRulerSettingsTop.Size = new System.Drawing.Size(69, 19);
			this.btnRulerSettingsTop.TabIndex = 6;
			this.btnRulerSettingsTop.Text = "Settings...";
			this.btnRulerSettingsTop.UseVisualStyleBackColor = true;
			this.btnRulerSettingsTop.Click += new System.EventHandler(this.btnRulerSettingsTop_Click);
			// 
			// btnRulerSettingsRight
			// 
			this.btnRulerSettingsRight.Location = new System.Drawing.Point(83, 64);
			this.btnRulerSettingsRight.Name = "btnRulerSettingsRight";
			this.btnRulerSettingsRight.Size = new System.Drawing.Size(69, 19);
			this.btnRulerSettingsRight.TabIndex = 5;
			this.btnRulerSettingsRight.Text = "Settings...";
			this.btnRulerSettingsRight.UseVisualStyleBackColor = true;
			this.btnRulerSettingsRight.Click += new System.EventHandler(this.btnRulerSettingsRight_Click);
			// 
			// btnRulerSettingsLeft
			// 
			this.btnRulerSettingsLeft.Location = new System.Drawing.Point(83, 29);
			this.btnRulerSettingsLeft.Name = "btnRulerSettingsLeft";
			this.btnRulerSettingsLeft.Size = new System.Drawing.Size(69, 19);
			this.btnRulerSettingsLeft.TabIndex = 4;
			this.btnRulerSettingsLeft.Text = "Settings...";
			this.btnRulerSettingsLeft.UseVisualStyleBackColor = true;
			this.btnRulerSettingsLeft.Click += new System.EventHandler(this.btnRulerSettingsLeft_Click);
			// 
			// cbRulerBottom
			// 
			this.cbRulerBottom.AutoSize = true;
			this.cbRulerBottom.Location = new System.Drawing.Point(16, 136);
			this.cbRulerBottom.Name = "cbRulerBottom";
			this.cbRulerBottom.Size = new System.Drawing.Size(59, 17);
			this.cbRulerBottom.TabIndex = 3;
			this.cbRulerBottom.Text = "Bottom";
			this.cbRulerBottom.UseVisualStyleBackColor = true;
			this.cbRulerBottom.CheckedChanged += new System.EventHandler(this.cbRulerBottom_CheckedChanged);
			// 
			// cbRulerRight
			// 
			this.cbRulerRight.AutoSize = true;
			this.cbRulerRight.Location = new System.Drawing.Point(16, 66);
			this.cbRulerRight.Name = "cbRulerRight";
			this.cbRulerRight.Size = new System.Drawing.Size(51, 17);
			this.cbRulerRight.TabIndex = 2;
			this.cbRulerRight.Text = "Right";
			this.cbRulerRight.UseVisualStyleBackColor = true;
			this.cbRulerRight.CheckedChanged += new System.EventHandler(this.cbRulerRight_CheckedChanged);
			// 
			// cbRulerLeft
			// 
			this.cbRulerLeft.AutoSize = true;
			this.cbRulerLeft.Location = new System.Drawing.Point(16, 31);
			this.cbRulerLeft.Name = "cbRulerLeft";
			this.cbRulerLeft.Size = new System.Drawing.Size(44, 17);
			this.cbRulerLeft.TabIndex = 1;
			this.cbRulerLeft.Text = "Left";
			this.cbRulerLeft.UseVisualStyleBackColor = true;
			this.cbRulerLeft.CheckedChanged += new System.EventHandler(this.cbRulerLeft_CheckedChanged);
			// 
			// cbRulerTop
			// 
			this.cbRulerTop.AutoSize = true;
			this.cbRulerTop.Location = new System.Drawing.Point(16, 101);
			this.cbRulerTop.Name = "cbRulerTop";
			this.cbRulerTop.Size = new System.Drawing.Size(45, 17);
			this.cbRulerTop.TabIndex = 0;
			this.cbRulerTop.Text = "Top";
			this.cbRulerTop.UseVisualStyleBackColor = true;
			this.cbRulerTop.CheckedChanged += new System.EventHandler(this.cbRulerTop_CheckedChanged);
			// 
			// tabPageTracing
			// 
			this.tabPageTracing.BackColor = System.Drawing.SystemColors.Control;
			this.tabPageTracing.Controls.Add(this.groupBox5);
			this.tabPageTracing.Controls.Add(this.groupBox4);
			this.tabPageTracing.Controls.Add(this.groupBox2);
			this.tabPageTracing.Location = new System.Drawing.Point(4, 22);
			this.tabPageTracing.Name = "tabPageTracing";
			this.tabPageTracing.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageTracing.Size = new System.Drawing.Size(222, 406);
			this.tabPageTracing.TabIndex = 3;
			this.tabPageTracing.Text = "Tracing";
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.numMeasurementFontSize);
			this.groupBox5.Controls.Add(this.label11);
			this.groupBox5.Controls.Add(this.btnMeasurementsFont);
			this.groupBox5.Controls.Add(this.lblMeasurementFont);
			this.groupBox5.Controls.Add(this.label9);
			this.groupBox5.Controls.Add(this.cbShowMeasurements);
			this.groupBox5.Location = new System.Drawing.Point(9, 268);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(202, 128);
			this.groupBox5.TabIndex = 2;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "Measurements";
			// 
			// numMeasurementFontSize
			// 
			this.numMeasurementFontSize.DecimalPlaces = 1;
			this.numMeasurementFontSize.Increment = new decimal(new int[] {
			5,
			0,
			0,
			65536});
			this.numMeasurementFontSize.Location = new System.Drawing.Point(92, 95);
			this.numMeasurementFontSize.Minimum = new decimal(new int[] {
			5,
			0,
			0,
			0});
			this.numMeasurementFontSize.Name = "numMeasurementFontSize";
			this.numMeasurementFontSize.Size = new System.Drawing.Size(47, 20);
			this.numMeasurementFontSize.TabIndex = 5;
			this.numMeasurementFontSize.Value = new decimal(new int[] {
			5,
			0,
			0,
			0});
			this.numMeasurementFontSize.ValueChanged += new System.EventHandler(this.numMeasurementFontSize_ValueChanged);
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(24, 98);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(54, 13);
			this.label11.TabIndex = 4;
			this.label11.Text = "Font Size:";
			// 
			// btnMeasurementsFont
			// 
			this.btnMeasurementsFont.Location = new System.Drawing.Point(150, 64);
			this.btnMeasurementsFont.Name = "btnMeasurementsFont";
			this.btnMeasurementsFont.Size = new System.Drawing.Size(31, 23);
			this.btnMeasurementsFont.TabIndex = 3;
			this.btnMeasurementsFont.Text = "...";
			this.btnMeasurementsFont.UseVisualStyleBackColor = true;
			this.btnMeasurementsFont.Click += new System.EventHandler(this.btnMeasurementsFont_Click);
			// 
			// lblMeasurementFont
			// 
			this.lblMeasurementFont.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblMeasurementFont.Location = new System.Drawing.Point(14, 66);
			this.lblMeasurementFont.Name = "lblMeasurementFont";
			this.lblMeasurementFont.Size = new System.Drawing.Size(124, 22);
			this.lblMeasurementFont.TabIndex = 2;
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(11, 49);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(31, 13);
			this.label9.TabIndex = 1;
			this.label9.Text = "Font:";
			// 
			// cbShowMeasurements
			// 
			this.cbShowMeasurements.AutoSize = true;
			this.cbShowMeasurements.Location = new System.Drawing.Point(14, 21);
			this.cbShowMeasurements.Name = "cbShowMeasurements";
			this.cbShowMeasurements.Size = new System.Drawing.Size(125, 17);
			this.cbShowMeasurements.TabIndex = 0;
			this.cbShowMeasurements.Text = "Show Measurements";
			this.cbShowMeasurements.UseVisualStyleBackColor = true;
			this.cbShowMeasurements.CheckedChanged += new System.EventHandler(this.cbShowMeasurements_CheckedChanged);
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.cbShowImage);
			this.groupBox4.Controls.Add(this.numTracingLineWidth);
			this.groupBox4.Controls.Add(this.label8);
			this.groupBox4.Controls.Add(this.btnStreamingColor);
			this.groupBox4.Controls.Add(this.cbShowStreaming);
			this.groupBox4.Controls.Add(this.btnTeethColor);
			this.groupBox4.Controls.Add(this.cbShowTeeth);
			this.groupBox4.Controls.Add(this.btnLinesColor);
			this.groupBox4.Controls.Add(this.cbShowLines);
			this.groupBox4.Location = new System.Drawing.Point(9, 94);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(202, 168);
			this.groupBox4.TabIndex = 1;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Display";
			// 
			// cbShowImage
			// 
			this.cbShowImage.AutoSize = true;
			this.cbShowImage.Location = new System.Drawing.Point(14, 23);
			this.cbShowImage.Name = "cbShowImage";
			this.cbShowImage.Size = new System.Drawing.Size(85, 17);
			this.cbShowImage.TabIndex = 8;
			this.cbShowImage.Text = "Show Image";
			this.cbShowImage.UseVisualStyleBackColor = true;
			this.cbShowImage.CheckedChanged += new System.EventHandler(this.cbShowImage_CheckedChanged);
			// 
			// numTracingLineWidth
			// 
			this.numTracingLineWidth.DecimalPlaces = 2;
			this.numTracingLineWidth.Increment = new decimal(new int[] {
			5,
			0,
			0,
			131072});
			this.numTracingLineWidth.Location = new System.Drawing.Point(136, 140);
			this.numTracingLineWidth.Maximum = new decimal(new int[] {
			5,
			0,
			0,
			0});
			this.numTracingLineWidth.Minimum = new decimal(new int[] {
			5,
			0,
			0,
			131072});
			this.numTracingLineWidth.Name = "numTracingLineWidth";
			this.numTracingLineWidth.Size = new System.Drawing.Size(46, 20);
			this.numTracingLineWidth.TabIndex = 7;
			this.numTracingLineWidth.Value = new decimal(new int[] {
			1,
			0,
			0,
			65536});
			this.numTracingLineWidth.ValueChanged += new System.EventHandler(this.numTracingLineWidth_ValueChanged);
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(11, 143);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(118, 13);
			this.label8.TabIndex = 6;
			this.label8.Text = "Tracing line width (mm):";
			// 
			// btnStreamingColor
			// 
			this.btnStreamingColor.BackColor = System.Drawing.Color.Black;
			this.btnStreamingColor.Location = new System.Drawing.Point(143, 105);
			this.btnStreamingColor.Name = "btnStreamingColor";
			this.btnStreamingColor.Size = new System.Drawing.Size(25, 25);
			this.btnStreamingColor.TabIndex = 5;
			this.btnStreamingColor.UseVisualStyleBackColor = false;
			this.btnStreamingColor.Click += new System.EventHandler(this.btnStreamingColor_Click);
			// 
			// cbShowStreaming
			// 
			this.cbShowStreaming.AutoSize = true;
			this.cbShowStreaming.Location = new System.Drawing.Point(14, 110);
			this.cbShowStreaming.Name = "cbShowStreaming";
			this.cbShowStreaming.Size = new System.Drawing.Size(128, 17);
			this.cbShowStreaming.TabIndex = 4;
			this.cbShowStreaming.Text = "Show Add'l structures";
			this.cbShowStreaming.UseVisualStyleBackColor = true;
			this.cbShowStreaming.CheckedChanged += new System.EventHandler(this.cbShowStreaming_CheckedChanged);
			// 
			// btnTeethColor
			// 
			this.btnTeethColor.BackColor = System.Drawing.Color.Black;
			this.btnTeethColor.Location = new System.Drawing.Point(143, 75);
			this.btnTeethColor.Name = "btnTeethColor";
			this.btnTeethColor.Size = new System.Drawing.Size(25, 25);
			this.btnTeethColor.TabIndex = 3;
			this.btnTeethColor.UseVisualStyleBackColor = false;
			this.btnTeethColor.Click += new System.EventHandler(this.btnTeethColor_Click);
			// 
			// cbShowTeeth
			// 
			this.cbShowTeeth.AutoSize = true;
			this.cbShowTeeth.Location = new System.Drawing.Point(14, 80);
			this.cbShowTeeth.Name = "cbShowTeeth";
			this.cbShowTeeth.Size = new System.Drawing.Size(132, 17);
			this.cbShowTeeth.TabIndex = 2;
			this.cbShowTeeth.Text = "Show Tooth templates";
			this.cbShowTeeth.UseVisualStyleBackColor = true;
			this.cbShowTeeth.CheckedChanged += new System.EventHandler(this.cbShowTeeth_CheckedChanged);
			// 
			// btnLinesColor
			// 
			this.btnLinesColor.BackColor = System.Drawing.Color.Black;
			this.btnLinesColor.Location = new System.Drawing.Point(143, 45);
			this.btnLinesColor.Name = "btnLinesColor";
			this.btnLinesColor.Size = new System.Drawing.Size(25, 25);
			this.btnLinesColor.TabIndex = 1;
			this.btnLinesColor.UseVisualStyleBackColor = false;
			this.btnLinesColor.Click += new System.EventHandler(this.btnLinesColor_Click);
			// 
			// cbShowLines
			// 
			this.cbShowLines.AutoSize = true;
			this.cbShowLines.Location = new System.Drawing.Point(14, 50);
			this.cbShowLines.Name = "cbShowLines";
			this.cbShowLines.Size = new System.Drawing.Size(119, 17);
			this.cbShowLines.TabIndex = 0;
			this.cbShowLines.Text = "Show Lines/Curves";
			this.cbShowLines.UseVisualStyleBackColor = true;
			this.cbShowLines.CheckedChanged += new System.EventHandler(this.cbShowLines_CheckedChanged);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.label7);
			this.groupBox2.Controls.Add(this.cbAnalysis);
			this.groupBox2.Location = new System.Drawing.Point(9, 6);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(203, 82);
			this.groupBox2.TabIndex = 0;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Analysis";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(11, 23);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(93, 13);
			this.label7.TabIndex = 1;
			this.label7.Text = "Selected Analysis:";
			// 
			// cbAnalysis
			// 
			this.cbAnalysis.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbAnalysis.FormattingEnabled = true;
			this.cbAnalysis.Location = new System.Drawing.Point(8, 41);
			this.cbAnalysis.Name = "cbAnalysis";
			this.cbAnalysis.Size = new System.Drawing.Size(186, 21);
			this.cbAnalysis.TabIndex = 0;
			this.cbAnalysis.SelectedIndexChanged += new System.EventHandler(this.cbAnalysis_SelectedIndexChanged);
			// 
			// ReportImagePropDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(237, 492);
			this.Controls.Add(this.tabPageProps);
			this.Controls.Add(this.btnClose);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "ReportImagePropDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Properties";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.ReportImagePropDialog_Load);
			this.tabPageProps.ResumeLayout(false);
			this.tabPageLayout.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numBorderWidth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnBorderColor)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.tabImage.ResumeLayout(false);
			this.groupSource.ResumeLayout(false);
			this.groupSource.PerformLayout();
			this.tabPageRulers.ResumeLayout(false);
			this.groupBoxRulers.ResumeLayout(false);
			this.groupBoxRulers.PerformLayout();
			this.tabPageTracing.ResumeLayout(false);
			this.groupBox5.ResumeLayout(false);
			this.groupBox5.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numMeasurementFontSize)).EndInit();
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numTracingLineWidth)).EndInit();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.TabControl tabPageProps;
		private System.Windows.Forms.TabPage tabPageLayout;
		private System.Windows.Forms.TabPage tabImage;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.TextBox txtH;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox txtX;
		private System.Windows.Forms.TextBox txtY;
		private System.Windows.Forms.TextBox txtW;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.CheckBox cbShowScale;
		private System.Windows.Forms.NumericUpDown numBorderWidth;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.PictureBox btnBorderColor;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.CheckBox cbShowTitle;
		private System.Windows.Forms.CheckBox cb11;
		private System.Windows.Forms.CheckBox cbShowBorder;
		private System.Windows.Forms.GroupBox groupSource;
		private System.Windows.Forms.RadioButton rbImgFromFile;
		private System.Windows.Forms.RadioButton rbVeltalor3D;
		private System.Windows.Forms.RadioButton rbVeltalor2D;
		private System.Windows.Forms.Button btnBrowse;
		private System.Windows.Forms.TextBox txtImageTitle;
		private System.Windows.Forms.Label lblImageTitle;
		private System.Windows.Forms.ComboBox combo3DImage;
		private System.Windows.Forms.ComboBox comboRalraRix;
		private System.Windows.Forms.CheckBox cbShowAll;
		private System.Windows.Forms.TabPage tabPageRulers;
		private System.Windows.Forms.GroupBox groupBoxRulers;
		private System.Windows.Forms.Button btnRulerSettingsBottom;
		private System.Windows.Forms.Button btnRulerSettingsTop;
		private System.Windows.Forms.Button btnRulerSettingsRight;
		private System.Windows.Forms.Button btnRulerSettingsLeft;
		private System.Windows.Forms.CheckBox cbRulerBottom;
		private System.Windows.Forms.CheckBox cbRulerRight;
		private System.Windows.Forms.CheckBox cbRulerLeft;
		private System.Windows.Forms.CheckBox cbRulerTop;
		private System.Windows.Forms.TabPage tabPageTracing;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.ComboBox cbAnalysis;
		private System.Windows.Forms.Button btnLinesColor;
		private System.Windows.Forms.CheckBox cbShowLines;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.CheckBox cbShowMeasurements;
		private System.Windows.Forms.NumericUpDown numTracingLineWidth;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Button btnStreamingColor;
		private System.Windows.Forms.CheckBox cbShowStreaming;
		private System.Windows.Forms.Button btnTeethColor;
		private System.Windows.Forms.CheckBox cbShowTeeth;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label lblMeasurementFont;
		private System.Windows.Forms.NumericUpDown numMeasurementFontSize;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Button btnMeasurementsFont;
		private System.Windows.Forms.CheckBox cbShowImage;
		private System.Windows.Forms.ComboBox comboDesignatedTp;
		private System.Windows.Forms.Label lblDesignatedTp;
		private System.Windows.Forms.Button btnRename;
		private System.Windows.Forms.ComboBox cmbDefaultFlag;
		private System.Windows.Forms.Label lblDefaultFlag;
	}
}
