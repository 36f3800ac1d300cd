namespace Selrotra
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
                if (bravebexDevice != null)
                    bravebexDevice.Dispose();
                if (restAPI != null)
                    restAPI.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            MaterialSkin.MaterialListBoxItem materialListBoxItem1 = new MaterialSkin.MaterialListBoxItem();
            MaterialSkin.MaterialListBoxItem materialListBoxItem2 = new MaterialSkin.MaterialListBoxItem();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.materialLabel60 = new MaterialSkin.Controls.MaterialLabel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.materialCard2 = new MaterialSkin.Controls.MaterialCard();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.materialButton26 = new MaterialSkin.Controls.MaterialButton();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.materialLabel61 = new MaterialSkin.Controls.MaterialLabel();
            this.materialCard3 = new MaterialSkin.Controls.MaterialCard();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.mB_Evaluate = new MaterialSkin.Controls.MaterialButton();
            this.richTextBox2 = new System.Windows.Forms.RichTextBox();
            this.materialLabel62 = new MaterialSkin.Controls.MaterialLabel();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.panelEvaluationButton = new System.Windows.Forms.Panel();
            this.mB_EvalOK = new MaterialSkin.Controls.MaterialButton();
            this.mB_EvalRetry = new MaterialSkin.Controls.MaterialButton();
            this.materialButton28 = new MaterialSkin.Controls.MaterialButton();
            this.panelLoading = new System.Windows.Forms.Panel();
            this.materialProgressBar2 = new MaterialSkin.Controls.MaterialProgressBar();
            this.materialLabel66 = new MaterialSkin.Controls.MaterialLabel();
            this.pictureBox5 = new System.Windows.Forms.PictureBox();
            this.pictureBox6 = new System.Windows.Forms.PictureBox();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.materialLabel65 = new MaterialSkin.Controls.MaterialLabel();
            this.listView1 = new System.Windows.Forms.ListView();
            this.mTabControl_Main = new MaterialSkin.Controls.MaterialTabControl();
            this.tabPage14 = new System.Windows.Forms.TabPage();
            this.tabPage15 = new System.Windows.Forms.TabPage();
            this.materialLabel9 = new MaterialSkin.Controls.MaterialLabel();
            this.dateTimePicker_Date = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker_Time = new System.Windows.Forms.DateTimePicker();
            this.mCard_Register = new MaterialSkin.Controls.MaterialCard();
            this.ml_QrCode = new MaterialSkin.Controls.MaterialLabel();
            this.mLB_Autocomplete = new MaterialSkin.Controls.MaterialListBox();
            this.pictureBoxQR = new System.Windows.Forms.PictureBox();
            this.mCB_TransmissionType = new MaterialSkin.Controls.MaterialComboBox();
            this.panel_OilKM = new System.Windows.Forms.Panel();
            this.mTB_OilChangeAt = new MaterialSkin.Controls.MaterialTextBox2();
            this.mTB_OilDrivenKm = new MaterialSkin.Controls.MaterialTextBox2();
            this.materialLabel8 = new MaterialSkin.Controls.MaterialLabel();
            this.mTB_LicensePlate = new MaterialSkin.Controls.MaterialTextBox2();
            this.mB_RetryQRCode = new MaterialSkin.Controls.MaterialButton();
            this.mTB_km = new MaterialSkin.Controls.MaterialTextBox2();
            this.mTB_Power = new MaterialSkin.Controls.MaterialTextBox2();
            this.mTB_CarMaker = new MaterialSkin.Controls.MaterialTextBox2();
            this.mCB_Language = new MaterialSkin.Controls.MaterialComboBox();
            this.mB_SendData = new MaterialSkin.Controls.MaterialButton();
            this.mTB_CarModel = new MaterialSkin.Controls.MaterialTextBox2();
            this.mTB_Year = new MaterialSkin.Controls.MaterialTextBox2();
            this.mTB_EMail = new MaterialSkin.Controls.MaterialTextBox2();
            this.materialLabel7 = new MaterialSkin.Controls.MaterialLabel();
            this.mCB_TypeOfTest = new MaterialSkin.Controls.MaterialComboBox();
            this.pictureBox8 = new System.Windows.Forms.PictureBox();
            this.tabPage16 = new System.Windows.Forms.TabPage();
            this.tabPage17 = new System.Windows.Forms.TabPage();
            this.mB_Logfile = new MaterialSkin.Controls.MaterialButton();
            this.mCB_GuiLang = new MaterialSkin.Controls.MaterialComboBox();
            this.materialLabel6 = new MaterialSkin.Controls.MaterialLabel();
            this.mCb_HP = new MaterialSkin.Controls.MaterialCheckbox();
            this.mCb_Miles = new MaterialSkin.Controls.MaterialCheckbox();
            this.mCB_Theme = new MaterialSkin.Controls.MaterialComboBox();
            this.mCB_DarkMode = new MaterialSkin.Controls.MaterialCheckbox();
            this.mB_FirmwareUpdate = new MaterialSkin.Controls.MaterialButton();
            this.mB_WIFI_Config = new MaterialSkin.Controls.MaterialButton();
            this.mB_TestConnection = new MaterialSkin.Controls.MaterialButton();
            this.mTB_DevicePWD = new MaterialSkin.Controls.MaterialTextBox2();
            this.mTB_DeviceID = new MaterialSkin.Controls.MaterialTextBox2();
            this.materialTabSelector2 = new MaterialSkin.Controls.MaterialTabSelector();
            this.materialTabControl3 = new MaterialSkin.Controls.MaterialTabControl();
            this.tabPage18 = new System.Windows.Forms.TabPage();
            this.materialLabel67 = new MaterialSkin.Controls.MaterialLabel();
            this.mLB_SerialPorts = new MaterialSkin.Controls.MaterialListBox();
            this.tabPage19 = new System.Windows.Forms.TabPage();
            this.panelBTDevicesFound = new System.Windows.Forms.Panel();
            this.materialLabel69 = new MaterialSkin.Controls.MaterialLabel();
            this.mlbBTDevices = new MaterialSkin.Controls.MaterialListBox();
            this.mbScanBT = new MaterialSkin.Controls.MaterialButton();
            this.mLabelWaitBT = new MaterialSkin.Controls.MaterialLabel();
            this.mTBTAddr = new MaterialSkin.Controls.MaterialTextBox2();
            this.tabPage20 = new System.Windows.Forms.TabPage();
            this.panelWifiDevicesFound = new System.Windows.Forms.Panel();
            this.materialLabel63 = new MaterialSkin.Controls.MaterialLabel();
            this.mlbWifiDevices = new MaterialSkin.Controls.MaterialListBox();
            this.mbScanWifi = new MaterialSkin.Controls.MaterialButton();
            this.mLabelWait = new MaterialSkin.Controls.MaterialLabel();
            this.mTWifiIpAddr = new MaterialSkin.Controls.MaterialTextBox2();
            this.menuIconList2 = new System.Windows.Forms.ImageList(this.components);
            this.materialDivider7 = new MaterialSkin.Controls.MaterialDivider();
            this.tabPage13 = new System.Windows.Forms.TabPage();
            this.mLabel_VersionNr = new MaterialSkin.Controls.MaterialLabel();
            this.materialCard1 = new MaterialSkin.Controls.MaterialCard();
            this.pictureBox7 = new System.Windows.Forms.PictureBox();
            this.materialLabel4 = new MaterialSkin.Controls.MaterialLabel();
            this.materialLabel1 = new MaterialSkin.Controls.MaterialLabel();
            this.materialLabel2 = new MaterialSkin.Controls.MaterialLabel();
            this.materialLabel3 = new MaterialSkin.Controls.MaterialLabel();
            this.materialLabel5 = new MaterialSkin.Controls.MaterialLabel();
            this.materialContextMenuStrip2 = new MaterialSkin.Controls.MaterialContextMenuStrip();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel_Color = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel_Connected = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            this.toolStripStatusLabel_Download = new System.Windows.Forms.ToolStripStatusLabel();
            this.timerSerialPortScanner = new System.Windows.Forms.Timer(this.components);
            this.LogRefreshTimer = new System.Windows.Forms.Timer(this.components);
            this.CheckUpdatesTimer = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.materialCard2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.materialCard3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).BeginInit();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            this.panelEvaluationButton.SuspendLayout();
            this.panelLoading.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            this.mTabControl_Main.SuspendLayout();
            this.tabPage14.SuspendLayout();
            this.tabPage15.SuspendLayout();
            this.mCard_Register.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxQR)).BeginInit();
            this.panel_OilKM.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox8)).BeginInit();
            this.tabPage16.SuspendLayout();
            this.tabPage17.SuspendLayout();
            this.materialTabControl3.SuspendLayout();
            this.tabPage18.SuspendLayout();
            this.tabPage19.SuspendLayout();
            this.panelBTDevicesFound.SuspendLayout();
            this.tabPage20.SuspendLayout();
            this.panelWifiDevicesFound.SuspendLayout();
            this.tabPage13.SuspendLayout();
            this.materialCard1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).BeginInit();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer2
            // 
            resources.ApplyResources(this.splitContainer2, "splitContainer2");
            this.splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Panel1.Controls.Add(this.pictureBox3);
            this.splitContainer2.Panel1.Controls.Add(this.materialLabel60);
            this.splitContainer2.Panel2.Controls.Add(this.splitContainer1);
            this.splitContainer2.TabStop = false;
            // 
            // pictureBox3
            // 
            this.pictureBox3.Image = global::Selrotra.Properties.Resources.bravebex_title_84px;
            resources.ApplyResources(this.pictureBox3, "pictureBox3");
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.TabStop = false;
            // 
            // materialLabel60
            // 
            resources.ApplyResources(this.materialLabel60, "materialLabel60");
            this.materialLabel60.Depth = 0;
            this.materialLabel60.FontType = MaterialSkin.MaterialSkinManager.fontType.H2;
            this.materialLabel60.ForeColor = System.Drawing.Color.Red;
            this.materialLabel60.MouseState = MaterialSkin.MouseState.HOVER;
            this.materialLabel60.Name = "materialLabel60";
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.materialCard2);
            this.splitContainer1.Panel2.Controls.Add(this.materialCard3);
            this.splitContainer1.TabStop = false;
            // 
            // materialCard2
            // 
            resources.ApplyResources(this.materialCard2, "materialCard2");
            this.materialCard2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.materialCard2.Controls.Add(this.pictureBox1);
            this.materialCard2.Controls.Add(this.materialButton26);
            this.materialCard2.Controls.Add(this.richTextBox1);
            this.materialCard2.Controls.Add(this.materialLabel61);
            this.materialCard2.Depth = 0;
            this.materialCard2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.materialCard2.MouseState = MaterialSkin.MouseState.HOVER;
            this.materialCard2.Name = "materialCard2";
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Image = global::Selrotra.Properties.Resources.icon_edit_64px;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // materialButton26
            // 
            resources.ApplyResources(this.materialButton26, "materialButton26");
            this.materialButton26.Density = MaterialSkin.Controls.MaterialButton.MaterialButtonDensity.Default;
            this.materialButton26.Depth = 0;
            this.materialButton26.HighEmphasis = true;
            this.materialButton26.Icon = null;
            this.materialButton26.MouseState = MaterialSkin.MouseState.HOVER;
            this.materialButton26.Name = "materialButton26";
            this.materialButton26.NoAccentTextColor = System.Drawing.Color.Empty;
            this.materialButton26.Type = MaterialSkin.Controls.MaterialButton.MaterialButtonType.Contained;
            this.materialButton26.UseAccentColor = false;
            this.materialButton26.UseVisualStyleBackColor = true;
            this.materialButton26.Click += new System.EventHandler(this.mb_RegisterTest_Click);
            // 
            // richTextBox1
            // 
            resources.ApplyResources(this.richTextBox1, "richTextBox1");
            this.richTextBox1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.richTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextBox1.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.ReadOnly = true;
            // 
            // materialLabel61
            // 
            resources.ApplyResources(this.materialLabel61, "materialLabel61");
            this.materialLabel61.Depth = 0;
            this.materialLabel61.FontType = MaterialSkin.MaterialSkinManager.fontType.H4;
            this.materialLabel61.MouseState = MaterialSkin.MouseState.HOVER;
            this.materialLabel61.Name = "materialLabel61";
            this.materialLabel61.UseAccent = true;
            // 
            // materialCard3
            // 
            resources.ApplyResources(this.materialCard3, "materialCard3");
            this.materialCard3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.materialCard3.Controls.Add(this.pictureBox2);
            this.materialCard3.Controls.Add(this.mB_Evaluate);
            this.materialCard3.Controls.Add(this.richTextBox2);
            this.materialCard3.Controls.Add(this.materialLabel62);
            this.materialCard3.Depth = 0;
            this.materialCard3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.materialCard3.MouseState = MaterialSkin.MouseState.HOVER;
            this.materialCard3.Name = "materialCard3";
            // 
            // pictureBox2
            // 
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.Image = global::Selrotra.Properties.Resources.icon_flask_64px;
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            // 
            // mB_Evaluate
            // 
            resources.ApplyResources(this.mB_Evaluate, "mB_Evaluate");
            this.mB_Evaluate.Density = MaterialSkin.Controls.MaterialButton.MaterialButtonDensity.Default;
            this.mB_Evaluate.Depth = 0;
            this.mB_Evaluate.HighEmphasis = true;
            this.mB_Evaluate.Icon = null;
            this.mB_Evaluate.MouseState = MaterialSkin.MouseState.HOVER;
            this.mB_Evaluate.Name = "mB_Evaluate";
            this.mB_Evaluate.NoAccentTextColor = System.Drawing.Color.Empty;
            this.mB_Evaluate.Type = MaterialSkin.Controls.MaterialButton.MaterialButtonType.Contained;
            this.mB_Evaluate.UseAccentColor = false;
            this.mB_Evaluate.UseVisualStyleBackColor = true;
            this.mB_Evaluate.Click += new System.EventHandler(this.mB_Evaluate_Click);
            // 
            // richTextBox2
            // 
            resources.ApplyResources(this.richTextBox2, "richTextBox2");
            this.richTextBox2.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.richTextBox2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextBox2.Name = "richTextBox2";
            this.richTextBox2.ReadOnly = true;
            // 
            // materialLabel62
            // 
            resources.ApplyResources(this.materialLabel62, "materialLabel62");
            this.materialLabel62.Depth = 0;
            this.materialLabel62.FontType = MaterialSkin.MaterialSkinManager.fontType.H4;
            this.materialLabel62.MouseState = MaterialSkin.MouseState.HOVER;
            this.materialLabel62.Name = "materialLabel62";
            this.materialLabel62.UseAccent = true;
            // 
            // splitContainer3
            // 
            resources.ApplyResources(this.splitContainer3, "splitContainer3");
            this.splitContainer3.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Panel1.Controls.Add(this.panelEvaluationButton);
            this.splitContainer3.Panel1.Controls.Add(this.panelLoading);
            this.splitContainer3.Panel1.Controls.Add(this.pictureBox6);
            this.splitContainer3.Panel1.Controls.Add(this.pictureBox4);
            this.splitContainer3.Panel1.Controls.Add(this.materialLabel65);
            this.splitContainer3.Panel2.Controls.Add(this.listView1);
            this.splitContainer3.TabStop = false;
            // 
            // panelEvaluationButton
            // 
            resources.ApplyResources(this.panelEvaluationButton, "panelEvaluationButton");
            this.panelEvaluationButton.Controls.Add(this.mB_EvalOK);
            this.panelEvaluationButton.Controls.Add(this.mB_EvalRetry);
            this.panelEvaluationButton.Controls.Add(this.materialButton28);
            this.panelEvaluationButton.Name = "panelEvaluationButton";
            // 
            // mB_EvalOK
            // 
            resources.ApplyResources(this.mB_EvalOK, "mB_EvalOK");
            this.mB_EvalOK.Density = MaterialSkin.Controls.MaterialButton.MaterialButtonDensity.Default;
            this.mB_EvalOK.Depth = 0;
            this.mB_EvalOK.HighEmphasis = true;
            this.mB_EvalOK.Icon = null;
            this.mB_EvalOK.MouseState = MaterialSkin.MouseState.HOVER;
            this.mB_EvalOK.Name = "mB_EvalOK";
            this.mB_EvalOK.NoAccentTextColor = System.Drawing.Color.Empty;
            this.mB_EvalOK.Type = MaterialSkin.Controls.MaterialButton.MaterialButtonType.Contained;
            this.mB_EvalOK.UseAccentColor = true;
            this.mB_EvalOK.UseVisualStyleBackColor = true;
            this.mB_EvalOK.Click += new System.EventHandler(this.mB_EvalOK_Click);
            // 
            // mB_EvalRetry
            // 
            resources.ApplyResources(this.mB_EvalRetry, "mB_EvalRetry");
            this.mB_EvalRetry.Density = MaterialSkin.Controls.MaterialButton.MaterialButtonDensity.Default;
            this.mB_EvalRetry.Depth = 0;
            this.mB_EvalRetry.HighEmphasis = true;
            this.mB_EvalRetry.Icon = null;
            this.mB_EvalRetry.MouseState = MaterialSkin.MouseState.HOVER;
            this.mB_EvalRetry.Name = "mB_EvalRetry";
            this.mB_EvalRetry.NoAccentTextColor = System.Drawing.Color.Empty;
            this.mB_EvalRetry.Type = MaterialSkin.Controls.MaterialButton.MaterialButtonType.Outlined;
            this.mB_EvalRetry.UseAccentColor = false;
            this.mB_EvalRetry.UseVisualStyleBackColor = true;
            this.mB_EvalRetry.Click += new System.EventHandler(this.mB_EvalRetry_Click);
            // 
            // materialButton28
            // 
            resources.ApplyResources(this.materialButton28, "materialButton28");
            this.materialButton28.Density = MaterialSkin.Controls.MaterialButton.MaterialButtonDensity.Default;
            this.materialButton28.Depth = 0;
            this.materialButton28.HighEmphasis = true;
            this.materialButton28.Icon = null;
            this.materialButton28.MouseState = MaterialSkin.MouseState.HOVER;
            this.materialButton28.Name = "materialButton28";
            this.materialButton28.NoAccentTextColor = System.Drawing.Color.Empty;
            this.materialButton28.Type = MaterialSkin.Controls.MaterialButton.MaterialButtonType.Outlined;
            this.materialButton28.UseAccentColor = false;
            this.materialButton28.UseVisualStyleBackColor = true;
            this.materialButton28.Click += new System.EventHandler(this.mB_EvalCancel_Click);
            // 
            // panelLoading
            // 
            resources.ApplyResources(this.panelLoading, "panelLoading");
            this.panelLoading.Controls.Add(this.materialProgressBar2);
            this.panelLoading.Controls.Add(this.materialLabel66);
            this.panelLoading.Controls.Add(this.pictureBox5);
            this.panelLoading.Name = "panelLoading";
            // 
            // materialProgressBar2
            // 
            this.materialProgressBar2.Depth = 0;
            resources.ApplyResources(this.materialProgressBar2, "materialProgressBar2");
            this.materialProgressBar2.Maximum = 3;
            this.materialProgressBar2.MouseState = MaterialSkin.MouseState.HOVER;
            this.materialProgressBar2.Name = "materialProgressBar2";
            this.materialProgressBar2.Step = 1;
            this.materialProgressBar2.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            // 
            // materialLabel66
            // 
            resources.ApplyResources(this.materialLabel66, "materialLabel66");
            this.materialLabel66.Depth = 0;
            this.materialLabel66.MouseState = MaterialSkin.MouseState.HOVER;
            this.materialLabel66.Name = "materialLabel66";
            // 
            // pictureBox5
            // 
            resources.ApplyResources(this.pictureBox5, "pictureBox5");
            this.pictureBox5.Name = "pictureBox5";
            this.pictureBox5.TabStop = false;
            // 
            // pictureBox6
            // 
            this.pictureBox6.Image = global::Selrotra.Properties.Resources.icon_flask_64px;
            resources.ApplyResources(this.pictureBox6, "pictureBox6");
            this.pictureBox6.Name = "pictureBox6";
            this.pictureBox6.TabStop = false;
            // 
            // pictureBox4
            // 
            this.pictureBox4.Image = global::Selrotra.Properties.Resources.bravebex_title_84px;
            resources.ApplyResources(this.pictureBox4, "pictureBox4");
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.TabStop = false;
            // 
            // materialLabel65
            // 
            resources.ApplyResources(this.materialLabel65, "materialLabel65");
            this.materialLabel65.Depth = 0;
            this.materialLabel65.FontType = MaterialSkin.MaterialSkinManager.fontType.H2;
            this.materialLabel65.ForeColor = System.Drawing.Color.Red;
            this.materialLabel65.MouseState = MaterialSkin.MouseState.HOVER;
            this.materialLabel65.Name = "materialLabel65";
            // 
            // listView1
            // 
            this.listView1.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.listView1.BackColor = System.Drawing.SystemColors.Window;
            this.listView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.listView1, "listView1");
            this.listView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listView1.HideSelection = false;
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.ItemActivate += new System.EventHandler(this.listView1_ItemActivate);
            // 
            // mTabControl_Main
            // 
            this.mTabControl_Main.Controls.Add(this.tabPage14);
            this.mTabControl_Main.Controls.Add(this.tabPage15);
            this.mTabControl_Main.Controls.Add(this.tabPage16);
            this.mTabControl_Main.Controls.Add(this.tabPage17);
            this.mTabControl_Main.Controls.Add(this.tabPage13);
            this.mTabControl_Main.Depth = 0;
            resources.ApplyResources(this.mTabControl_Main, "mTabControl_Main");
            this.mTabControl_Main.ImageList = this.menuIconList2;
            this.mTabControl_Main.MouseState = MaterialSkin.MouseState.HOVER;
            this.mTabControl_Main.Multiline = true;
            this.mTabControl_Main.Name = "mTabControl_Main";
            this.mTabControl_Main.SelectedIndex = 0;
            // 
            // tabPage14
            // 
            this.tabPage14.BackColor = System.Drawing.Color.White;
            this.tabPage14.Controls.Add(this.splitContainer2);
            resources.ApplyResources(this.tabPage14, "tabPage14");
            this.tabPage14.Name = "tabPage14";
            // 
            // tabPage15
            // 
            resources.ApplyResources(this.tabPage15, "tabPage15");
            this.tabPage15.BackColor = System.Drawing.Color.White;
            this.tabPage15.Controls.Add(this.materialLabel9);
            this.tabPage15.Controls.Add(this.dateTimePicker_Date);
            this.tabPage15.Controls.Add(this.dateTimePicker_Time);
            this.tabPage15.Controls.Add(this.mCard_Register);
            this.tabPage15.Controls.Add(this.materialLabel7);
            this.tabPage15.Controls.Add(this.mCB_TypeOfTest);
            this.tabPage15.Controls.Add(this.pictureBox8);
            this.tabPage15.Name = "tabPage15";
            // 
            // materialLabel9
            // 
            resources.ApplyResources(this.materialLabel9, "materialLabel9");
            this.materialLabel9.Depth = 0;
            this.materialLabel9.MouseState = MaterialSkin.MouseState.HOVER;
            this.materialLabel9.Name = "materialLabel9";
            // 
            // dateTimePicker_Date
            // 
            resources.ApplyResources(this.dateTimePicker_Date, "dateTimePicker_Date");
            this.dateTimePicker_Date.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePicker_Date.Name = "dateTimePicker_Date";
            // 
            // dateTimePicker_Time
            // 
            resources.ApplyResources(this.dateTimePicker_Time, "dateTimePicker_Time");
            this.dateTimePicker_Time.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dateTimePicker_Time.Name = "dateTimePicker_Time";
            this.dateTimePicker_Time.ShowUpDown = true;
            // 
            // mCard_Register
            // 
            this.mCard_Register.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.mCard_Register.Controls.Add(this.ml_QrCode);
            this.mCard_Register.Controls.Add(this.mLB_Autocomplete);
            this.mCard_Register.Controls.Add(this.pictureBoxQR);
            this.mCard_Register.Controls.Add(this.mCB_TransmissionType);
            this.mCard_Register.Controls.Add(this.panel_OilKM);
            this.mCard_Register.Controls.Add(this.mTB_LicensePlate);
            this.mCard_Register.Controls.Add(this.mB_RetryQRCode);
            this.mCard_Register.Controls.Add(this.mTB_km);
            this.mCard_Register.Controls.Add(this.mTB_Power);
            this.mCard_Register.Controls.Add(this.mTB_CarMaker);
            this.mCard_Register.Controls.Add(this.mCB_Language);
            this.mCard_Register.Controls.Add(this.mB_SendData);
            this.mCard_Register.Controls.Add(this.mTB_CarModel);
            this.mCard_Register.Controls.Add(this.mTB_Year);
            this.mCard_Register.Controls.Add(this.mTB_EMail);
            this.mCard_Register.Depth = 0;
            this.mCard_Register.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            resources.ApplyResources(this.mCard_Register, "mCard_Register");
            this.mCard_Register.MouseState = MaterialSkin.MouseState.HOVER;
            this.mCard_Register.Name = "mCard_Register";
            // 
            // ml_QrCode
            // 
            resources.ApplyResources(this.ml_QrCode, "ml_QrCode");
            this.ml_QrCode.Depth = 0;
            this.ml_QrCode.ForeColor = System.Drawing.Color.Black;
            this.ml_QrCode.HighEmphasis = true;
            this.ml_QrCode.MouseState = MaterialSkin.MouseState.HOVER;
            this.ml_QrCode.Name = "ml_QrCode";
            // 
            // mLB_Autocomplete
            // 
            this.mLB_Autocomplete.BackColor = System.Drawing.Color.White;
            this.mLB_Autocomplete.BorderColor = System.Drawing.Color.LightGray;
            this.mLB_Autocomplete.Depth = 0;
            resources.ApplyResources(this.mLB_Autocomplete, "mLB_Autocomplete");
            this.mLB_Autocomplete.MouseState = MaterialSkin.MouseState.HOVER;
            this.mLB_Autocomplete.Name = "mLB_Autocomplete";
            this.mLB_Autocomplete.SelectedIndex = -1;
            this.mLB_Autocomplete.SelectedItem = null;
            this.mLB_Autocomplete.SelectedIndexChanged += new MaterialSkin.Controls.MaterialListBox.SelectedIndexChangedEventHandler(this.mLB_Autocomplete_SelectedIndexChanged);
            this.mLB_Autocomplete.VisibleChanged += new System.EventHandler(this.mLB_Autocomplete_VisibleChanged);
            // 
            // pictureBoxQR
            // 
            resources.ApplyResources(this.pictureBoxQR, "pictureBoxQR");
            this.pictureBoxQR.Name = "pictureBoxQR";
            this.pictureBoxQR.TabStop = false;
            // 
            // mCB_TransmissionType
            // 
            this.mCB_TransmissionType.AutoResize = false;
            this.mCB_TransmissionType.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.mCB_TransmissionType.Depth = 0;
            this.mCB_TransmissionType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.mCB_TransmissionType.DropDownHeight = 174;
            this.mCB_TransmissionType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.mCB_TransmissionType.DropDownWidth = 121;
            resources.ApplyResources(this.mCB_TransmissionType, "mCB_TransmissionType");
            this.mCB_TransmissionType.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.mCB_TransmissionType.FormattingEnabled = true;
            this.mCB_TransmissionType.Items.AddRange(new object[] {
            resources.GetString("mCB_TransmissionType.Items"),
            resources.GetString("mCB_TransmissionType.Items1")});
            this.mCB_TransmissionType.MouseState = MaterialSkin.MouseState.OUT;
            this.mCB_TransmissionType.Name = "mCB_TransmissionType";
            this.mCB_TransmissionType.StartIndex = -1;
            this.mCB_TransmissionType.UseAccent = false;
            // 
            // panel_OilKM
            // 
            this.panel_OilKM.Controls.Add(this.mTB_OilChangeAt);
            this.panel_OilKM.Controls.Add(this.mTB_OilDrivenKm);
            this.panel_OilKM.Controls.Add(this.materialLabel8);
            resources.ApplyResources(this.panel_OilKM, "panel_OilKM");
            this.panel_OilKM.Name = "panel_OilKM";
            this.panel_OilKM.TabStop = true;
            // 
            // mTB_OilChangeAt
            // 
            this.mTB_OilChangeAt.AnimateReadOnly = false;
            this.mTB_OilChangeAt.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.mTB_OilChangeAt.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            resources.ApplyResources(this.mTB_OilChangeAt, "mTB_OilChangeAt");
            this.mTB_OilChangeAt.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.mTB_OilChangeAt.Depth = 0;
            this.mTB_OilChangeAt.HideSelection = true;
            this.mTB_OilChangeAt.LeadingIcon = null;
            this.mTB_OilChangeAt.MaxLength = 20;
            this.mTB_OilChangeAt.MouseState = MaterialSkin.MouseState.OUT;
            this.mTB_OilChangeAt.Name = "mTB_OilChangeAt";
            this.mTB_OilChangeAt.PasswordChar = '\0';
            this.mTB_OilChangeAt.PrefixSuffix = MaterialSkin.Controls.MaterialTextBox2.PrefixSuffixTypes.Suffix;
            this.mTB_OilChangeAt.ReadOnly = false;
            this.mTB_OilChangeAt.SelectedText = "";
            this.mTB_OilChangeAt.SelectionLength = 0;
            this.mTB_OilChangeAt.SelectionStart = 0;
            this.mTB_OilChangeAt.ShortcutsEnabled = true;
            this.mTB_OilChangeAt.ShowAssistiveText = true;
            this.mTB_OilChangeAt.TabStop = false;
            this.mTB_OilChangeAt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.mTB_OilChangeAt.TrailingIcon = null;
            this.mTB_OilChangeAt.UseAccent = false;
            this.mTB_OilChangeAt.UseSystemPasswordChar = false;
            this.mTB_OilChangeAt.Leave += new System.EventHandler(this.mTB_OilChangeAt_Leave);
            this.mTB_OilChangeAt.TextChanged += new System.EventHandler(this.mTB_OilChangeAt_TextChanged);
            // 
            // mTB_OilDrivenKm
            // 
            this.mTB_OilDrivenKm.AnimateReadOnly = false;
            this.mTB_OilDrivenKm.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.mTB_OilDrivenKm.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            resources.ApplyResources(this.mTB_OilDrivenKm, "mTB_OilDrivenKm");
            this.mTB_OilDrivenKm.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.mTB_OilDrivenKm.Depth = 0;
            this.mTB_OilDrivenKm.HideSelection = true;
            this.mTB_OilDrivenKm.LeadingIcon = null;
            this.mTB_OilDrivenKm.MaxLength = 20;
            this.mTB_OilDrivenKm.MouseState = MaterialSkin.MouseState.OUT;
            this.mTB_OilDrivenKm.Name = "mTB_OilDrivenKm";
            this.mTB_OilDrivenKm.PasswordChar = '\0';
            this.mTB_OilDrivenKm.PrefixSuffix = MaterialSkin.Controls.MaterialTextBox2.PrefixSuffixTypes.Suffix;
            this.mTB_OilDrivenKm.ReadOnly = false;
            this.mTB_OilDrivenKm.SelectedText = "";
            this.mTB_OilDrivenKm.SelectionLength = 0;
            this.mTB_OilDrivenKm.SelectionStart = 0;
            this.mTB_OilDrivenKm.ShortcutsEnabled = true;
            this.mTB_OilDrivenKm.ShowAssistiveText = true;
            this.mTB_OilDrivenKm.TabStop = false;
            this.mTB_OilDrivenKm.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.mTB_OilDrivenKm.TrailingIcon = null;
            this.mTB_OilDrivenKm.UseAccent = false;
            this.mTB_OilDrivenKm.UseSystemPasswordChar = false;
            this.mTB_OilDrivenKm.Leave += new System.EventHandler(this.mTB_OilDrivenKm_Leave);
            this.mTB_OilDrivenKm.TextChanged += new System.EventHandler(this.mTB_OilDrivenKm_TextChanged);
            // 
            // materialLabel8
            // 
            resources.ApplyResources(this.materialLabel8, "materialLabel8");
            this.materialLabel8.Depth = 0;
            this.materialLabel8.MouseState = MaterialSkin.MouseState.HOVER;
            this.materialLabel8.Name = "materialLabel8";
            // 
            // mTB_LicensePlate
            // 
            this.mTB_LicensePlate.AnimateReadOnly = false;
            this.mTB_LicensePlate.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.mTB_LicensePlate.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            resources.ApplyResources(this.mTB_LicensePlate, "mTB_LicensePlate");
            this.mTB_LicensePlate.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.mTB_LicensePlate.Depth = 0;
            this.mTB_LicensePlate.HideSelection = true;
            this.mTB_LicensePlate.LeadingIcon = null;
            this.mTB_LicensePlate.MaxLength = 20;
            this.mTB_LicensePlate.MouseState = MaterialSkin.MouseState.OUT;
            this.mTB_LicensePlate.Name = "mTB_LicensePlate";
            this.mTB_LicensePlate.PasswordChar = '\0';
            this.mTB_LicensePlate.ReadOnly = false;
            this.mTB_LicensePlate.SelectedText = "";
            this.mTB_LicensePlate.SelectionLength = 0;
            this.mTB_LicensePlate.SelectionStart = 0;
            this.mTB_LicensePlate.ShortcutsEnabled = true;
            this.mTB_LicensePlate.TabStop = false;
            this.mTB_LicensePlate.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.mTB_LicensePlate.TrailingIcon = null;
            this.mTB_LicensePlate.UseAccent = false;
            this.mTB_LicensePlate.UseSystemPasswordChar = false;
            // 
            // mB_RetryQRCode
            // 
            resources.ApplyResources(this.mB_RetryQRCode, "mB_RetryQRCode");
            this.mB_RetryQRCode.Density = MaterialSkin.Controls.MaterialButton.MaterialButtonDensity.Default;
            this.mB_RetryQRCode.Depth = 0;
            this.mB_RetryQRCode.DrawShadows = false;
            this.mB_RetryQRCode.HighEmphasis = false;
            this.mB_RetryQRCode.Icon = null;
            this.mB_RetryQRCode.MouseState = MaterialSkin.MouseState.HOVER;
            this.mB_RetryQRCode.Name = "mB_RetryQRCode";
            this.mB_RetryQRCode.NoAccentTextColor = System.Drawing.Color.Empty;
            this.mB_RetryQRCode.TabStop = false;
            this.mB_RetryQRCode.Type = MaterialSkin.Controls.MaterialButton.MaterialButtonType.Outlined;
            this.mB_RetryQRCode.UseAccentColor = true;
            this.mB_RetryQRCode.UseVisualStyleBackColor = true;
            this.mB_RetryQRCode.Click += new System.EventHandler(this.mB_RetryQRCode_Click);
            // 
            // mTB_km
            // 
            this.mTB_km.AnimateReadOnly = false;
            this.mTB_km.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.mTB_km.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            resources.ApplyResources(this.mTB_km, "mTB_km");
            this.mTB_km.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.mTB_km.Depth = 0;
            this.mTB_km.HideSelection = true;
            this.mTB_km.LeadingIcon = null;
            this.mTB_km.MaxLength = 20;
            this.mTB_km.MouseState = MaterialSkin.MouseState.OUT;
            this.mTB_km.Name = "mTB_km";
            this.mTB_km.PasswordChar = '\0';
            this.mTB_km.PrefixSuffix = MaterialSkin.Controls.MaterialTextBox2.PrefixSuffixTypes.Suffix;
            this.mTB_km.ReadOnly = false;
            this.mTB_km.SelectedText = "";
            this.mTB_km.SelectionLength = 0;
            this.mTB_km.SelectionStart = 0;
            this.mTB_km.ShortcutsEnabled = true;
            this.mTB_km.ShowAssistiveText = true;
            this.mTB_km.TabStop = false;
            this.mTB_km.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.mTB_km.TrailingIcon = null;
            this.mTB_km.UseAccent = false;
            this.mTB_km.UseSystemPasswordChar = false;
            this.mTB_km.Leave += new System.EventHandler(this.mTB_km_Leave);
            this.mTB_km.TextChanged += new System.EventHandler(this.mTB_km_TextChanged);
            // 
            // mTB_Power
            // 
            this.mTB_Power.AnimateReadOnly = false;
            this.mTB_Power.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.mTB_Power.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            resources.ApplyResources(this.mTB_Power, "mTB_Power");
            this.mTB_Power.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.mTB_Power.Depth = 0;
            this.mTB_Power.HideSelection = true;
            this.mTB_Power.LeadingIcon = null;
            this.mTB_Power.MaxLength = 10;
            this.mTB_Power.MouseState = MaterialSkin.MouseState.OUT;
            this.mTB_Power.Name = "mTB_Power";
            this.mTB_Power.PasswordChar = '\0';
            this.mTB_Power.PrefixSuffix = MaterialSkin.Controls.MaterialTextBox2.PrefixSuffixTypes.Suffix;
            this.mTB_Power.ReadOnly = false;
            this.mTB_Power.SelectedText = "";
            this.mTB_Power.SelectionLength = 0;
            this.mTB_Power.SelectionStart = 0;
            this.mTB_Power.ShortcutsEnabled = true;
            this.mTB_Power.ShowAssistiveText = true;
            this.mTB_Power.TabStop = false;
            this.mTB_Power.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.mTB_Power.TrailingIcon = null;
            this.mTB_Power.UseAccent = false;
            this.mTB_Power.UseSystemPasswordChar = false;
            this.mTB_Power.TextChanged += new System.EventHandler(this.mTB_Power_TextChanged);
            // 
            // mTB_CarMaker
            // 
            this.mTB_CarMaker.AnimateReadOnly = false;
            this.mTB_CarMaker.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.mTB_CarMaker.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            resources.ApplyResources(this.mTB_CarMaker, "mTB_CarMaker");
            this.mTB_CarMaker.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.mTB_CarMaker.Depth = 0;
            this.mTB_CarMaker.HideSelection = true;
            this.mTB_CarMaker.LeadingIcon = null;
            this.mTB_CarMaker.MaxLength = 128;
            this.mTB_CarMaker.MouseState = MaterialSkin.MouseState.OUT;
            this.mTB_CarMaker.Name = "mTB_CarMaker";
            this.mTB_CarMaker.PasswordChar = '\0';
            this.mTB_CarMaker.ReadOnly = false;
            this.mTB_CarMaker.SelectedText = "";
            this.mTB_CarMaker.SelectionLength = 0;
            this.mTB_CarMaker.SelectionStart = 0;
            this.mTB_CarMaker.ShortcutsEnabled = true;
            this.mTB_CarMaker.TabStop = false;
            this.mTB_CarMaker.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.mTB_CarMaker.TrailingIcon = null;
            this.mTB_CarMaker.UseAccent = false;
            this.mTB_CarMaker.UseSystemPasswordChar = false;
            this.mTB_CarMaker.Click += new System.EventHandler(this.mTB_CarMaker_Click);
            this.mTB_CarMaker.Enter += new System.EventHandler(this.mTB_CarMaker_Enter);
            this.mTB_CarMaker.KeyDown += new System.Windows.Forms.KeyEventHandler(this.mTB_CarMaker_KeyDown);
            this.mTB_CarMaker.Leave += new System.EventHandler(this.mTB_CarMaker_Leave);
            this.mTB_CarMaker.TextChanged += new System.EventHandler(this.mTB_CarMaker_TextChanged);
            // 
            // mCB_Language
            // 
            this.mCB_Language.AutoResize = false;
            this.mCB_Language.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.mCB_Language.Depth = 0;
            this.mCB_Language.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.mCB_Language.DropDownHeight = 174;
            this.mCB_Language.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.mCB_Language.DropDownWidth = 121;
            resources.ApplyResources(this.mCB_Language, "mCB_Language");
            this.mCB_Language.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.mCB_Language.FormattingEnabled = true;
            this.mCB_Language.MouseState = MaterialSkin.MouseState.OUT;
            this.mCB_Language.Name = "mCB_Language";
            this.mCB_Language.StartIndex = 0;
            this.mCB_Language.UseAccent = false;
            // 
            // mB_SendData
            // 
            resources.ApplyResources(this.mB_SendData, "mB_SendData");
            this.mB_SendData.Density = MaterialSkin.Controls.MaterialButton.MaterialButtonDensity.Default;
            this.mB_SendData.Depth = 0;
            this.mB_SendData.HighEmphasis = true;
            this.mB_SendData.Icon = null;
            this.mB_SendData.MouseState = MaterialSkin.MouseState.HOVER;
            this.mB_SendData.Name = "mB_SendData";
            this.mB_SendData.NoAccentTextColor = System.Drawing.Color.Empty;
            this.mB_SendData.Type = MaterialSkin.Controls.MaterialButton.MaterialButtonType.Contained;
            this.mB_SendData.UseAccentColor = false;
            this.mB_SendData.UseVisualStyleBackColor = true;
            this.mB_SendData.Click += new System.EventHandler(this.mB_SendData_Click);
            // 
            // mTB_CarModel
            // 
            this.mTB_CarModel.AnimateReadOnly = false;
            this.mTB_CarModel.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.mTB_CarModel.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            resources.ApplyResources(this.mTB_CarModel, "mTB_CarModel");
            this.mTB_CarModel.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.mTB_CarModel.Depth = 0;
            this.mTB_CarModel.HideSelection = true;
            this.mTB_CarModel.LeadingIcon = null;
            this.mTB_CarModel.MaxLength = 128;
            this.mTB_CarModel.MouseState = MaterialSkin.MouseState.OUT;
            this.mTB_CarModel.Name = "mTB_CarModel";
            this.mTB_CarModel.PasswordChar = '\0';
            this.mTB_CarModel.ReadOnly = false;
            this.mTB_CarModel.SelectedText = "";
            this.mTB_CarModel.SelectionLength = 0;
            this.mTB_CarModel.SelectionStart = 0;
            this.mTB_CarModel.ShortcutsEnabled = true;
            this.mTB_CarModel.TabStop = false;
            this.mTB_CarModel.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.mTB_CarModel.TrailingIcon = null;
            this.mTB_CarModel.UseAccent = false;
            this.mTB_CarModel.UseSystemPasswordChar = false;
            this.mTB_CarModel.Click += new System.EventHandler(this.mTB_CarModel_Click);
            this.mTB_CarModel.Enter += new System.EventHandler(this.mTB_CarModel_Enter);
            this.mTB_CarModel.KeyDown += new System.Windows.Forms.KeyEventHandler(this.mTB_CarModel_KeyDown);
            this.mTB_CarModel.Leave += new System.EventHandler(this.mTB_CarModel_Leave);
            this.mTB_CarModel.TextChanged += new System.EventHandler(this.mTB_CarModel_TextChanged);
            // 
            // mTB_Year
            // 
            this.mTB_Year.AnimateReadOnly = false;
            this.mTB_Year.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.mTB_Year.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            resources.ApplyResources(this.mTB_Year, "mTB_Year");
            this.mTB_Year.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.mTB_Year.Depth = 0;
            this.mTB_Year.HideSelection = true;
            this.mTB_Year.LeadingIcon = null;
            this.mTB_Year.MaxLength = 4;
            this.mTB_Year.MouseState = MaterialSkin.MouseState.OUT;
            this.mTB_Year.Name = "mTB_Year";
            this.mTB_Year.PasswordChar = '\0';
            this.mTB_Year.ReadOnly = false;
            this.mTB_Year.SelectedText = "";
            this.mTB_Year.SelectionLength = 0;
            this.mTB_Year.SelectionStart = 0;
            this.mTB_Year.ShortcutsEnabled = true;
            this.mTB_Year.TabStop = false;
            this.mTB_Year.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.mTB_Year.TrailingIcon = null;
            this.mTB_Year.UseAccent = false;
            this.mTB_Year.UseSystemPasswordChar = false;
            this.mTB_Year.Enter += new System.EventHandler(this.mTB_Year_Enter);
            // 
            // mTB_EMail
            // 
            this.mTB_EMail.AnimateReadOnly = false;
            this.mTB_EMail.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.mTB_EMail.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            resources.ApplyResources(this.mTB_EMail, "mTB_EMail");
            this.mTB_EMail.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.mTB_EMail.Depth = 0;
            this.mTB_EMail.HideSelection = true;
            this.mTB_EMail.LeadingIcon = null;
            this.mTB_EMail.MaxLength = 128;
            this.mTB_EMail.MouseState = MaterialSkin.MouseState.OUT;
            this.mTB_EMail.Name = "mTB_EMail";
            this.mTB_EMail.PasswordChar = '\0';
            this.mTB_EMail.ReadOnly = false;
            this.mTB_EMail.SelectedText = "";
            this.mTB_EMail.SelectionLength = 0;
            this.mTB_EMail.SelectionStart = 0;
            this.mTB_EMail.ShortcutsEnabled = true;
            this.mTB_EMail.ShowAssistiveText = true;
            this.mTB_EMail.TabStop = false;
            this.mTB_EMail.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.mTB_EMail.TrailingIcon = null;
            this.mTB_EMail.UseAccent = false;
            this.mTB_EMail.UseSystemPasswordChar = false;
            this.mTB_EMail.Leave += new System.EventHandler(this.mTB_EMail_Leave);
            // 
            // materialLabel7
            // 
            resources.ApplyResources(this.materialLabel7, "materialLabel7");
            this.materialLabel7.Depth = 0;
            this.materialLabel7.FontType = MaterialSkin.MaterialSkinManager.fontType.H2;
            this.materialLabel7.MouseState = MaterialSkin.MouseState.HOVER;
            this.materialLabel7.Name = "materialLabel7";
            // 
            // mCB_TypeOfTest
            // 
            this.mCB_TypeOfTest.AutoResize = false;
            this.mCB_TypeOfTest.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.mCB_TypeOfTest.Depth = 0;
            this.mCB_TypeOfTest.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.mCB_TypeOfTest.DropDownHeight = 217;
            this.mCB_TypeOfTest.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.mCB_TypeOfTest.DropDownWidth = 121;
            resources.ApplyResources(this.mCB_TypeOfTest, "mCB_TypeOfTest");
            this.mCB_TypeOfTest.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.mCB_TypeOfTest.FormattingEnabled = true;
            this.mCB_TypeOfTest.Items.AddRange(new object[] {
            resources.GetString("mCB_TypeOfTest.Items"),
            resources.GetString("mCB_TypeOfTest.Items1"),
            resources.GetString("mCB_TypeOfTest.Items2"),
            resources.GetString("mCB_TypeOfTest.Items3"),
            resources.GetString("mCB_TypeOfTest.Items4")});
            this.mCB_TypeOfTest.MouseState = MaterialSkin.MouseState.OUT;
            this.mCB_TypeOfTest.Name = "mCB_TypeOfTest";
            this.mCB_TypeOfTest.StartIndex = -1;
            this.mCB_TypeOfTest.UseAccent = false;
            this.mCB_TypeOfTest.SelectedIndexChanged += new System.EventHandler(this.mCB_TypeOfTest_SelectedIndexChanged);
            // 
            // pictureBox8
            // 
            this.pictureBox8.Image = global::Selrotra.Properties.Resources.bravebex_title_84px;
            resources.ApplyResources(this.pictureBox8, "pictureBox8");
            this.pictureBox8.Name = "pictureBox8";
            this.pictureBox8.TabStop = false;
            // 
            // tabPage16
            // 
            resources.ApplyResources(this.tabPage16, "tabPage16");
            this.tabPage16.BackColor = System.Drawing.Color.White;
            this.tabPage16.Controls.Add(this.splitContainer3);
            this.tabPage16.Name = "tabPage16";
            // 
            // tabPage17
            // 
            this.tabPage17.BackColor = System.Drawing.Color.White;
            this.tabPage17.Controls.Add(this.mB_Logfile);
            this.tabPage17.Controls.Add(this.mCB_GuiLang);
            this.tabPage17.Controls.Add(this.materialLabel6);
            this.tabPage17.Controls.Add(this.mCb_HP);
            this.tabPage17.Controls.Add(this.mCb_Miles);
            this.tabPage17.Controls.Add(this.mCB_Theme);
            this.tabPage17.Controls.Add(this.mCB_DarkMode);
            this.tabPage17.Controls.Add(this.mB_FirmwareUpdate);
            this.tabPage17.Controls.Add(this.mB_WIFI_Config);
            this.tabPage17.Controls.Add(this.mB_TestConnection);
            this.tabPage17.Controls.Add(this.mTB_DevicePWD);
            this.tabPage17.Controls.Add(this.mTB_DeviceID);
            this.tabPage17.Controls.Add(this.materialTabSelector2);
            this.tabPage17.Controls.Add(this.materialTabControl3);
            this.tabPage17.Controls.Add(this.materialDivider7);
            resources.ApplyResources(this.tabPage17, "tabPage17");
            this.tabPage17.Name = "tabPage17";
            // 
            // mB_Logfile
            // 
            resources.ApplyResources(this.mB_Logfile, "mB_Logfile");
            this.mB_Logfile.Density = MaterialSkin.Controls.MaterialButton.MaterialButtonDensity.Default;
            this.mB_Logfile.Depth = 0;
            this.mB_Logfile.HighEmphasis = true;
            this.mB_Logfile.Icon = global::Selrotra.Properties.Resources.file_lines_regular_24dp;
            this.mB_Logfile.MouseState = MaterialSkin.MouseState.HOVER;
            this.mB_Logfile.Name = "mB_Logfile";
            this.mB_Logfile.NoAccentTextColor = System.Drawing.Color.Empty;
            this.mB_Logfile.Type = MaterialSkin.Controls.MaterialButton.MaterialButtonType.Contained;
            this.mB_Logfile.UseAccentColor = false;
            this.mB_Logfile.UseVisualStyleBackColor = true;
            this.mB_Logfile.Click += new System.EventHandler(this.mB_Logfile_Click);
            // 
            // mCB_GuiLang
            // 
            this.mCB_GuiLang.AutoResize = false;
            this.mCB_GuiLang.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.mCB_GuiLang.Depth = 0;
            this.mCB_GuiLang.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.mCB_GuiLang.DropDownHeight = 174;
            this.mCB_GuiLang.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.mCB_GuiLang.DropDownWidth = 121;
            resources.ApplyResources(this.mCB_GuiLang, "mCB_GuiLang");
            this.mCB_GuiLang.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.mCB_GuiLang.FormattingEnabled = true;
            this.mCB_GuiLang.MouseState = MaterialSkin.MouseState.OUT;
            this.mCB_GuiLang.Name = "mCB_GuiLang";
            this.mCB_GuiLang.Sorted = true;
            this.mCB_GuiLang.StartIndex = 0;
            this.mCB_GuiLang.SelectedIndexChanged += new System.EventHandler(this.mCB_GuiLang_SelectedIndexChanged);
            this.mCB_GuiLang.SelectionChangeCommitted += new System.EventHandler(this.mCB_GuiLang_SelectionChangeCommitted);
            // 
            // materialLabel6
            // 
            resources.ApplyResources(this.materialLabel6, "materialLabel6");
            this.materialLabel6.Depth = 0;
            this.materialLabel6.MouseState = MaterialSkin.MouseState.HOVER;
            this.materialLabel6.Name = "materialLabel6";
            // 
            // mCb_HP
            // 
            resources.ApplyResources(this.mCb_HP, "mCb_HP");
            this.mCb_HP.Depth = 0;
            this.mCb_HP.MouseLocation = new System.Drawing.Point(-1, -1);
            this.mCb_HP.MouseState = MaterialSkin.MouseState.HOVER;
            this.mCb_HP.Name = "mCb_HP";
            this.mCb_HP.ReadOnly = false;
            this.mCb_HP.Ripple = true;
            this.mCb_HP.UseVisualStyleBackColor = true;
            this.mCb_HP.CheckedChanged += new System.EventHandler(this.mCb_HP_CheckedChanged);
            // 
            // mCb_Miles
            // 
            resources.ApplyResources(this.mCb_Miles, "mCb_Miles");
            this.mCb_Miles.Depth = 0;
            this.mCb_Miles.MouseLocation = new System.Drawing.Point(-1, -1);
            this.mCb_Miles.MouseState = MaterialSkin.MouseState.HOVER;
            this.mCb_Miles.Name = "mCb_Miles";
            this.mCb_Miles.ReadOnly = false;
            this.mCb_Miles.Ripple = true;
            this.mCb_Miles.UseVisualStyleBackColor = true;
            this.mCb_Miles.CheckedChanged += new System.EventHandler(this.mCb_MilesCheckedChanged);
            // 
            // mCB_Theme
            // 
            this.mCB_Theme.AutoResize = false;
            this.mCB_Theme.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.mCB_Theme.Depth = 0;
            this.mCB_Theme.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.mCB_Theme.DropDownHeight = 174;
            this.mCB_Theme.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.mCB_Theme.DropDownWidth = 121;
            resources.ApplyResources(this.mCB_Theme, "mCB_Theme");
            this.mCB_Theme.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.mCB_Theme.FormattingEnabled = true;
            this.mCB_Theme.Items.AddRange(new object[] {
            resources.GetString("mCB_Theme.Items"),
            resources.GetString("mCB_Theme.Items1"),
            resources.GetString("mCB_Theme.Items2"),
            resources.GetString("mCB_Theme.Items3")});
            this.mCB_Theme.MouseState = MaterialSkin.MouseState.OUT;
            this.mCB_Theme.Name = "mCB_Theme";
            this.mCB_Theme.StartIndex = 0;
            this.mCB_Theme.SelectedIndexChanged += new System.EventHandler(this.mCB_Theme_SelectedIndexChanged);
            // 
            // mCB_DarkMode
            // 
            resources.ApplyResources(this.mCB_DarkMode, "mCB_DarkMode");
            this.mCB_DarkMode.Depth = 0;
            this.mCB_DarkMode.MouseLocation = new System.Drawing.Point(-1, -1);
            this.mCB_DarkMode.MouseState = MaterialSkin.MouseState.HOVER;
            this.mCB_DarkMode.Name = "mCB_DarkMode";
            this.mCB_DarkMode.ReadOnly = false;
            this.mCB_DarkMode.Ripple = true;
            this.mCB_DarkMode.UseVisualStyleBackColor = true;
            this.mCB_DarkMode.CheckedChanged += new System.EventHandler(this.mCB_DarkMode_CheckedChanged);
            // 
            // mB_FirmwareUpdate
            // 
            resources.ApplyResources(this.mB_FirmwareUpdate, "mB_FirmwareUpdate");
            this.mB_FirmwareUpdate.Density = MaterialSkin.Controls.MaterialButton.MaterialButtonDensity.Default;
            this.mB_FirmwareUpdate.Depth = 0;
            this.mB_FirmwareUpdate.HighEmphasis = true;
            this.mB_FirmwareUpdate.Icon = global::Selrotra.Properties.Resources.black_memory_48;
            this.mB_FirmwareUpdate.MouseState = MaterialSkin.MouseState.HOVER;
            this.mB_FirmwareUpdate.Name = "mB_FirmwareUpdate";
            this.mB_FirmwareUpdate.NoAccentTextColor = System.Drawing.Color.Empty;
            this.mB_FirmwareUpdate.Type = MaterialSkin.Controls.MaterialButton.MaterialButtonType.Contained;
            this.mB_FirmwareUpdate.UseAccentColor = false;
            this.mB_FirmwareUpdate.UseVisualStyleBackColor = true;
            this.mB_FirmwareUpdate.Click += new System.EventHandler(this.mB_FirmwareUpdate_Click);
            // 
            // mB_WIFI_Config
            // 
            resources.ApplyResources(this.mB_WIFI_Config, "mB_WIFI_Config");
            this.mB_WIFI_Config.Density = MaterialSkin.Controls.MaterialButton.MaterialButtonDensity.Default;
            this.mB_WIFI_Config.Depth = 0;
            this.mB_WIFI_Config.HighEmphasis = true;
            this.mB_WIFI_Config.Icon = global::Selrotra.Properties.Resources.black_wifi_24dp;
            this.mB_WIFI_Config.MouseState = MaterialSkin.MouseState.HOVER;
            this.mB_WIFI_Config.Name = "mB_WIFI_Config";
            this.mB_WIFI_Config.NoAccentTextColor = System.Drawing.Color.Empty;
            this.mB_WIFI_Config.Type = MaterialSkin.Controls.MaterialButton.MaterialButtonType.Contained;
            this.mB_WIFI_Config.UseAccentColor = false;
            this.mB_WIFI_Config.UseVisualStyleBackColor = true;
            this.mB_WIFI_Config.Click += new System.EventHandler(this.mB_WIFI_Config_Click);
            // 
            // mB_TestConnection
            // 
            resources.ApplyResources(this.mB_TestConnection, "mB_TestConnection");
            this.mB_TestConnection.Density = MaterialSkin.Controls.MaterialButton.MaterialButtonDensity.Default;
            this.mB_TestConnection.Depth = 0;
            this.mB_TestConnection.HighEmphasis = true;
            this.mB_TestConnection.Icon = global::Selrotra.Properties.Resources.camera_white_24;
            this.mB_TestConnection.MouseState = MaterialSkin.MouseState.HOVER;
            this.mB_TestConnection.Name = "mB_TestConnection";
            this.mB_TestConnection.NoAccentTextColor = System.Drawing.Color.Empty;
            this.mB_TestConnection.Type = MaterialSkin.Controls.MaterialButton.MaterialButtonType.Contained;
            this.mB_TestConnection.UseAccentColor = false;
            this.mB_TestConnection.UseVisualStyleBackColor = true;
            this.mB_TestConnection.Click += new System.EventHandler(this.mB_TestConnectionClick);
            // 
            // mTB_DevicePWD
            // 
            this.mTB_DevicePWD.AnimateReadOnly = false;
            this.mTB_DevicePWD.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.mTB_DevicePWD.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            resources.ApplyResources(this.mTB_DevicePWD, "mTB_DevicePWD");
            this.mTB_DevicePWD.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.mTB_DevicePWD.Depth = 0;
            this.mTB_DevicePWD.HideSelection = true;
            this.mTB_DevicePWD.LeadingIcon = null;
            this.mTB_DevicePWD.MaxLength = 32767;
            this.mTB_DevicePWD.MouseState = MaterialSkin.MouseState.OUT;
            this.mTB_DevicePWD.Name = "mTB_DevicePWD";
            this.mTB_DevicePWD.PasswordChar = '\0';
            this.mTB_DevicePWD.ReadOnly = false;
            this.mTB_DevicePWD.SelectedText = "";
            this.mTB_DevicePWD.SelectionLength = 0;
            this.mTB_DevicePWD.SelectionStart = 0;
            this.mTB_DevicePWD.ShortcutsEnabled = true;
            this.mTB_DevicePWD.TabStop = false;
            this.mTB_DevicePWD.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.mTB_DevicePWD.TrailingIcon = null;
            this.mTB_DevicePWD.UseSystemPasswordChar = false;
            this.mTB_DevicePWD.TextChanged += new System.EventHandler(this.mTB_DevicePWD_TextChanged);
            // 
            // mTB_DeviceID
            // 
            this.mTB_DeviceID.AnimateReadOnly = false;
            this.mTB_DeviceID.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.mTB_DeviceID.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            resources.ApplyResources(this.mTB_DeviceID, "mTB_DeviceID");
            this.mTB_DeviceID.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.mTB_DeviceID.Depth = 0;
            this.mTB_DeviceID.HideSelection = true;
            this.mTB_DeviceID.LeadingIcon = null;
            this.mTB_DeviceID.MaxLength = 32767;
            this.mTB_DeviceID.MouseState = MaterialSkin.MouseState.OUT;
            this.mTB_DeviceID.Name = "mTB_DeviceID";
            this.mTB_DeviceID.PasswordChar = '\0';
            this.mTB_DeviceID.ReadOnly = true;
            this.mTB_DeviceID.SelectedText = "";
            this.mTB_DeviceID.SelectionLength = 0;
            this.mTB_DeviceID.SelectionStart = 0;
            this.mTB_DeviceID.ShortcutsEnabled = true;
            this.mTB_DeviceID.TabStop = false;
            this.mTB_DeviceID.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.mTB_DeviceID.TrailingIcon = null;
            this.mTB_DeviceID.UseAccent = false;
            this.mTB_DeviceID.UseSystemPasswordChar = false;
            // 
            // materialTabSelector2
            // 
            this.materialTabSelector2.BaseTabControl = this.materialTabControl3;
            this.materialTabSelector2.CharacterCasing = MaterialSkin.Controls.MaterialTabSelector.CustomCharacterCasing.Upper;
            this.materialTabSelector2.Depth = 0;
            resources.ApplyResources(this.materialTabSelector2, "materialTabSelector2");
            this.materialTabSelector2.MouseState = MaterialSkin.MouseState.HOVER;
            this.materialTabSelector2.Name = "materialTabSelector2";
            this.materialTabSelector2.TabIndicatorHeight = 7;
            this.materialTabSelector2.TabLabel = MaterialSkin.Controls.MaterialTabSelector.TabLabelStyle.IconAndText;
            // 
            // materialTabControl3
            // 
            this.materialTabControl3.Controls.Add(this.tabPage18);
            this.materialTabControl3.Controls.Add(this.tabPage19);
            this.materialTabControl3.Controls.Add(this.tabPage20);
            this.materialTabControl3.Depth = 0;
            this.materialTabControl3.ImageList = this.menuIconList2;
            resources.ApplyResources(this.materialTabControl3, "materialTabControl3");
            this.materialTabControl3.MouseState = MaterialSkin.MouseState.HOVER;
            this.materialTabControl3.Multiline = true;
            this.materialTabControl3.Name = "materialTabControl3";
            this.materialTabControl3.SelectedIndex = 0;
            this.materialTabControl3.SelectedIndexChanged += new System.EventHandler(this.materialTabControl3_SelectedIndexChanged_1);
            // 
            // tabPage18
            // 
            this.tabPage18.BackColor = System.Drawing.Color.White;
            this.tabPage18.Controls.Add(this.materialLabel67);
            this.tabPage18.Controls.Add(this.mLB_SerialPorts);
            resources.ApplyResources(this.tabPage18, "tabPage18");
            this.tabPage18.Name = "tabPage18";
            // 
            // materialLabel67
            // 
            resources.ApplyResources(this.materialLabel67, "materialLabel67");
            this.materialLabel67.Depth = 0;
            this.materialLabel67.MouseState = MaterialSkin.MouseState.HOVER;
            this.materialLabel67.Name = "materialLabel67";
            // 
            // mLB_SerialPorts
            // 
            this.mLB_SerialPorts.BackColor = System.Drawing.Color.White;
            this.mLB_SerialPorts.BorderColor = System.Drawing.Color.LightGray;
            this.mLB_SerialPorts.Depth = 0;
            resources.ApplyResources(this.mLB_SerialPorts, "mLB_SerialPorts");
            this.mLB_SerialPorts.MouseState = MaterialSkin.MouseState.HOVER;
            this.mLB_SerialPorts.Name = "mLB_SerialPorts";
            this.mLB_SerialPorts.SelectedIndex = -1;
            this.mLB_SerialPorts.SelectedItem = null;
            this.mLB_SerialPorts.SelectedIndexChanged += new MaterialSkin.Controls.MaterialListBox.SelectedIndexChangedEventHandler(this.mLB_SerialPorts_SelectedIndexChanged);
            // 
            // tabPage19
            // 
            this.tabPage19.BackColor = System.Drawing.Color.White;
            this.tabPage19.Controls.Add(this.panelBTDevicesFound);
            this.tabPage19.Controls.Add(this.mbScanBT);
            this.tabPage19.Controls.Add(this.mLabelWaitBT);
            this.tabPage19.Controls.Add(this.mTBTAddr);
            resources.ApplyResources(this.tabPage19, "tabPage19");
            this.tabPage19.Name = "tabPage19";
            // 
            // panelBTDevicesFound
            // 
            this.panelBTDevicesFound.Controls.Add(this.materialLabel69);
            this.panelBTDevicesFound.Controls.Add(this.mlbBTDevices);
            resources.ApplyResources(this.panelBTDevicesFound, "panelBTDevicesFound");
            this.panelBTDevicesFound.Name = "panelBTDevicesFound";
            // 
            // materialLabel69
            // 
            resources.ApplyResources(this.materialLabel69, "materialLabel69");
            this.materialLabel69.Depth = 0;
            this.materialLabel69.MouseState = MaterialSkin.MouseState.HOVER;
            this.materialLabel69.Name = "materialLabel69";
            // 
            // mlbBTDevices
            // 
            this.mlbBTDevices.BackColor = System.Drawing.Color.White;
            this.mlbBTDevices.BorderColor = System.Drawing.Color.LightGray;
            this.mlbBTDevices.Depth = 0;
            resources.ApplyResources(this.mlbBTDevices, "mlbBTDevices");
            materialListBoxItem1.SecondaryText = "second";
            materialListBoxItem1.Tag = null;
            materialListBoxItem1.Text = "ListBoxItem";
            this.mlbBTDevices.Items.Add(materialListBoxItem1);
            this.mlbBTDevices.MouseState = MaterialSkin.MouseState.HOVER;
            this.mlbBTDevices.Name = "mlbBTDevices";
            this.mlbBTDevices.SelectedIndex = -1;
            this.mlbBTDevices.SelectedItem = null;
            this.mlbBTDevices.Style = MaterialSkin.Controls.MaterialListBox.ListBoxStyle.TwoLine;
            this.mlbBTDevices.Click += new System.EventHandler(this.mlbBTDevices_Click);
            // 
            // mbScanBT
            // 
            resources.ApplyResources(this.mbScanBT, "mbScanBT");
            this.mbScanBT.Density = MaterialSkin.Controls.MaterialButton.MaterialButtonDensity.Default;
            this.mbScanBT.Depth = 0;
            this.mbScanBT.HighEmphasis = true;
            this.mbScanBT.Icon = null;
            this.mbScanBT.MouseState = MaterialSkin.MouseState.HOVER;
            this.mbScanBT.Name = "mbScanBT";
            this.mbScanBT.NoAccentTextColor = System.Drawing.Color.Empty;
            this.mbScanBT.Type = MaterialSkin.Controls.MaterialButton.MaterialButtonType.Contained;
            this.mbScanBT.UseAccentColor = false;
            this.mbScanBT.UseVisualStyleBackColor = true;
            this.mbScanBT.Click += new System.EventHandler(this.mbScanBT_Click);
            // 
            // mLabelWaitBT
            // 
            resources.ApplyResources(this.mLabelWaitBT, "mLabelWaitBT");
            this.mLabelWaitBT.Depth = 0;
            this.mLabelWaitBT.MouseState = MaterialSkin.MouseState.HOVER;
            this.mLabelWaitBT.Name = "mLabelWaitBT";
            // 
            // mTBTAddr
            // 
            this.mTBTAddr.AnimateReadOnly = false;
            this.mTBTAddr.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.mTBTAddr.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            resources.ApplyResources(this.mTBTAddr, "mTBTAddr");
            this.mTBTAddr.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.mTBTAddr.Depth = 0;
            this.mTBTAddr.HideSelection = true;
            this.mTBTAddr.LeadingIcon = global::Selrotra.Properties.Resources.baseline_bluetooth_black_24dp;
            this.mTBTAddr.MaxLength = 32767;
            this.mTBTAddr.MouseState = MaterialSkin.MouseState.OUT;
            this.mTBTAddr.Name = "mTBTAddr";
            this.mTBTAddr.PasswordChar = '\0';
            this.mTBTAddr.ReadOnly = false;
            this.mTBTAddr.SelectedText = "";
            this.mTBTAddr.SelectionLength = 0;
            this.mTBTAddr.SelectionStart = 0;
            this.mTBTAddr.ShortcutsEnabled = true;
            this.mTBTAddr.ShowAssistiveText = true;
            this.mTBTAddr.TabStop = false;
            this.mTBTAddr.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.mTBTAddr.TrailingIcon = null;
            this.mTBTAddr.UseSystemPasswordChar = false;
            // 
            // tabPage20
            // 
            this.tabPage20.BackColor = System.Drawing.Color.White;
            this.tabPage20.Controls.Add(this.panelWifiDevicesFound);
            this.tabPage20.Controls.Add(this.mbScanWifi);
            this.tabPage20.Controls.Add(this.mLabelWait);
            this.tabPage20.Controls.Add(this.mTWifiIpAddr);
            resources.ApplyResources(this.tabPage20, "tabPage20");
            this.tabPage20.Name = "tabPage20";
            // 
            // panelWifiDevicesFound
            // 
            this.panelWifiDevicesFound.Controls.Add(this.materialLabel63);
            this.panelWifiDevicesFound.Controls.Add(this.mlbWifiDevices);
            resources.ApplyResources(this.panelWifiDevicesFound, "panelWifiDevicesFound");
            this.panelWifiDevicesFound.Name = "panelWifiDevicesFound";
            // 
            // materialLabel63
            // 
            resources.ApplyResources(this.materialLabel63, "materialLabel63");
            this.materialLabel63.Depth = 0;
            this.materialLabel63.MouseState = MaterialSkin.MouseState.HOVER;
            this.materialLabel63.Name = "materialLabel63";
            // 
            // mlbWifiDevices
            // 
            this.mlbWifiDevices.BackColor = System.Drawing.Color.White;
            this.mlbWifiDevices.BorderColor = System.Drawing.Color.LightGray;
            this.mlbWifiDevices.Depth = 0;
            resources.ApplyResources(this.mlbWifiDevices, "mlbWifiDevices");
            materialListBoxItem2.SecondaryText = "second";
            materialListBoxItem2.Tag = null;
            materialListBoxItem2.Text = "ListBoxItem";
            this.mlbWifiDevices.Items.Add(materialListBoxItem2);
            this.mlbWifiDevices.MouseState = MaterialSkin.MouseState.HOVER;
            this.mlbWifiDevices.Name = "mlbWifiDevices";
            this.mlbWifiDevices.SelectedIndex = -1;
            this.mlbWifiDevices.SelectedItem = null;
            this.mlbWifiDevices.Style = MaterialSkin.Controls.MaterialListBox.ListBoxStyle.TwoLine;
            this.mlbWifiDevices.Click += new System.EventHandler(this.mlbWifiDevices_Click);
            // 
            // mbScanWifi
            // 
            resources.ApplyResources(this.mbScanWifi, "mbScanWifi");
            this.mbScanWifi.Density = MaterialSkin.Controls.MaterialButton.MaterialButtonDensity.Default;
            this.mbScanWifi.Depth = 0;
            this.mbScanWifi.HighEmphasis = true;
            this.mbScanWifi.Icon = null;
            this.mbScanWifi.MouseState = MaterialSkin.MouseState.HOVER;
            this.mbScanWifi.Name = "mbScanWifi";
            this.mbScanWifi.NoAccentTextColor = System.Drawing.Color.Empty;
            this.mbScanWifi.Type = MaterialSkin.Controls.MaterialButton.MaterialButtonType.Contained;
            this.mbScanWifi.UseAccentColor = false;
            this.mbScanWifi.UseVisualStyleBackColor = true;
            this.mbScanWifi.Click += new System.EventHandler(this.mbScanWifi_Click);
            // 
            // mLabelWait
            // 
            resources.ApplyResources(this.mLabelWait, "mLabelWait");
            this.mLabelWait.Depth = 0;
            this.mLabelWait.MouseState = MaterialSkin.MouseState.HOVER;
            this.mLabelWait.Name = "mLabelWait";
            // 
            // mTWifiIpAddr
            // 
            this.mTWifiIpAddr.AnimateReadOnly = false;
            this.mTWifiIpAddr.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.mTWifiIpAddr.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            resources.ApplyResources(this.mTWifiIpAddr, "mTWifiIpAddr");
            this.mTWifiIpAddr.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.mTWifiIpAddr.Depth = 0;
            this.mTWifiIpAddr.HideSelection = true;
            this.mTWifiIpAddr.LeadingIcon = global::Selrotra.Properties.Resources.black_wifi_24dp;
            this.mTWifiIpAddr.MaxLength = 32767;
            this.mTWifiIpAddr.MouseState = MaterialSkin.MouseState.OUT;
            this.mTWifiIpAddr.Name = "mTWifiIpAddr";
            this.mTWifiIpAddr.PasswordChar = '\0';
            this.mTWifiIpAddr.ReadOnly = false;
            this.mTWifiIpAddr.SelectedText = "";
            this.mTWifiIpAddr.SelectionLength = 0;
            this.mTWifiIpAddr.SelectionStart = 0;
            this.mTWifiIpAddr.ShortcutsEnabled = true;
            this.mTWifiIpAddr.ShowAssistiveText = true;
            this.mTWifiIpAddr.TabStop = false;
            this.mTWifiIpAddr.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.mTWifiIpAddr.TrailingIcon = null;
            this.mTWifiIpAddr.UseSystemPasswordChar = false;
            this.mTWifiIpAddr.TextChanged += new System.EventHandler(this.mTWifiIpAddr_TextChanged);
            // 
            // menuIconList2
            // 
            this.menuIconList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("menuIconList2.ImageStream")));
            this.menuIconList2.TransparentColor = System.Drawing.Color.Transparent;
            this.menuIconList2.Images.SetKeyName(0, "round_assessment_white_24dp.png");
            this.menuIconList2.Images.SetKeyName(1, "round_backup_white_24dp.png");
            this.menuIconList2.Images.SetKeyName(2, "round_bluetooth_white_24dp.png");
            this.menuIconList2.Images.SetKeyName(3, "round_bookmark_white_24dp.png");
            this.menuIconList2.Images.SetKeyName(4, "round_build_white_24dp.png");
            this.menuIconList2.Images.SetKeyName(5, "round_gps_fixed_white_24dp.png");
            this.menuIconList2.Images.SetKeyName(6, "round_http_white_24dp.png");
            this.menuIconList2.Images.SetKeyName(7, "round_report_problem_white_24dp.png");
            this.menuIconList2.Images.SetKeyName(8, "round_swap_vert_white_24dp.png");
            this.menuIconList2.Images.SetKeyName(9, "round_phone_black_24dp.png");
            this.menuIconList2.Images.SetKeyName(10, "round_push_pin_black_24dp.png");
            this.menuIconList2.Images.SetKeyName(11, "round_mail_outline_black_24dp.png");
            this.menuIconList2.Images.SetKeyName(12, "round_person_black_24dp.png");
            this.menuIconList2.Images.SetKeyName(13, "round_add_a_photo_black_24dp.png");
            this.menuIconList2.Images.SetKeyName(14, "round_alternate_email_black_24dp.png");
            this.menuIconList2.Images.SetKeyName(15, "round_cancel_black_24dp.png");
            this.menuIconList2.Images.SetKeyName(16, "round_error_black_24dp.png");
            this.menuIconList2.Images.SetKeyName(17, "round_event_black_24dp.png");
            this.menuIconList2.Images.SetKeyName(18, "round_flask_black_24dp.png");
            this.menuIconList2.Images.SetKeyName(19, "round_edit_black_24dp.png");
            this.menuIconList2.Images.SetKeyName(20, "round_gear_black_24dp.png");
            this.menuIconList2.Images.SetKeyName(21, "round_house_black_24dp.png");
            this.menuIconList2.Images.SetKeyName(22, "white_bluetooth_24dp.png");
            this.menuIconList2.Images.SetKeyName(23, "white_usb_24dp.png");
            this.menuIconList2.Images.SetKeyName(24, "white_wifi_24dp.png");
            this.menuIconList2.Images.SetKeyName(25, "circle_info_solid_24dp.png");
            this.menuIconList2.Images.SetKeyName(26, "file_lines_regular_24dp.png");
            // 
            // materialDivider7
            // 
            this.materialDivider7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.materialDivider7.Depth = 0;
            resources.ApplyResources(this.materialDivider7, "materialDivider7");
            this.materialDivider7.MouseState = MaterialSkin.MouseState.HOVER;
            this.materialDivider7.Name = "materialDivider7";
            // 
            // tabPage13
            // 
            this.tabPage13.BackColor = System.Drawing.Color.White;
            this.tabPage13.Controls.Add(this.mLabel_VersionNr);
            this.tabPage13.Controls.Add(this.materialCard1);
            this.tabPage13.Controls.Add(this.materialLabel5);
            resources.ApplyResources(this.tabPage13, "tabPage13");
            this.tabPage13.Name = "tabPage13";
            // 
            // mLabel_VersionNr
            // 
            resources.ApplyResources(this.mLabel_VersionNr, "mLabel_VersionNr");
            this.mLabel_VersionNr.Depth = 0;
            this.mLabel_VersionNr.FontType = MaterialSkin.MaterialSkinManager.fontType.H6;
            this.mLabel_VersionNr.MouseState = MaterialSkin.MouseState.HOVER;
            this.mLabel_VersionNr.Name = "mLabel_VersionNr";
            // 
            // materialCard1
            // 
            this.materialCard1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.materialCard1.Controls.Add(this.pictureBox7);
            this.materialCard1.Controls.Add(this.materialLabel4);
            this.materialCard1.Controls.Add(this.materialLabel1);
            this.materialCard1.Controls.Add(this.materialLabel2);
            this.materialCard1.Controls.Add(this.materialLabel3);
            this.materialCard1.Depth = 0;
            this.materialCard1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            resources.ApplyResources(this.materialCard1, "materialCard1");
            this.materialCard1.MouseState = MaterialSkin.MouseState.HOVER;
            this.materialCard1.Name = "materialCard1";
            // 
            // pictureBox7
            // 
            this.pictureBox7.Image = global::Selrotra.Properties.Resources.bravebex_title_84px;
            resources.ApplyResources(this.pictureBox7, "pictureBox7");
            this.pictureBox7.Name = "pictureBox7";
            this.pictureBox7.TabStop = false;
            // 
            // materialLabel4
            // 
            resources.ApplyResources(this.materialLabel4, "materialLabel4");
            this.materialLabel4.Depth = 0;
            this.materialLabel4.MouseState = MaterialSkin.MouseState.HOVER;
            this.materialLabel4.Name = "materialLabel4";
            // 
            // materialLabel1
            // 
            resources.ApplyResources(this.materialLabel1, "materialLabel1");
            this.materialLabel1.Depth = 0;
            this.materialLabel1.MouseState = MaterialSkin.MouseState.HOVER;
            this.materialLabel1.Name = "materialLabel1";
            // 
            // materialLabel2
            // 
            resources.ApplyResources(this.materialLabel2, "materialLabel2");
            this.materialLabel2.Depth = 0;
            this.materialLabel2.MouseState = MaterialSkin.MouseState.HOVER;
            this.materialLabel2.Name = "materialLabel2";
            // 
            // materialLabel3
            // 
            resources.ApplyResources(this.materialLabel3, "materialLabel3");
            this.materialLabel3.Depth = 0;
            this.materialLabel3.MouseState = MaterialSkin.MouseState.HOVER;
            this.materialLabel3.Name = "materialLabel3";
            // 
            // materialLabel5
            // 
            resources.ApplyResources(this.materialLabel5, "materialLabel5");
            this.materialLabel5.Depth = 0;
            this.materialLabel5.FontType = MaterialSkin.MaterialSkinManager.fontType.H6;
            this.materialLabel5.MouseState = MaterialSkin.MouseState.HOVER;
            this.materialLabel5.Name = "materialLabel5";
            // 
            // materialContextMenuStrip2
            // 
            this.materialContextMenuStrip2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.materialContextMenuStrip2.Depth = 0;
            resources.ApplyResources(this.materialContextMenuStrip2, "materialContextMenuStrip2");
            this.materialContextMenuStrip2.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.materialContextMenuStrip2.MouseState = MaterialSkin.MouseState.HOVER;
            this.materialContextMenuStrip2.Name = "materialContextMenuStrip1";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel_Color,
            this.toolStripStatusLabel_Connected,
            this.toolStripProgressBar1,
            this.toolStripStatusLabel_Download});
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Name = "statusStrip1";
            // 
            // toolStripStatusLabel_Color
            // 
            this.toolStripStatusLabel_Color.BackColor = System.Drawing.Color.Red;
            this.toolStripStatusLabel_Color.Name = "toolStripStatusLabel_Color";
            resources.ApplyResources(this.toolStripStatusLabel_Color, "toolStripStatusLabel_Color");
            // 
            // toolStripStatusLabel_Connected
            // 
            this.toolStripStatusLabel_Connected.Margin = new System.Windows.Forms.Padding(0, 3, 3, 2);
            this.toolStripStatusLabel_Connected.Name = "toolStripStatusLabel_Connected";
            resources.ApplyResources(this.toolStripStatusLabel_Connected, "toolStripStatusLabel_Connected");
            // 
            // toolStripProgressBar1
            // 
            this.toolStripProgressBar1.Margin = new System.Windows.Forms.Padding(10, 3, 1, 3);
            this.toolStripProgressBar1.Name = "toolStripProgressBar1";
            resources.ApplyResources(this.toolStripProgressBar1, "toolStripProgressBar1");
            // 
            // toolStripStatusLabel_Download
            // 
            this.toolStripStatusLabel_Download.Name = "toolStripStatusLabel_Download";
            resources.ApplyResources(this.toolStripStatusLabel_Download, "toolStripStatusLabel_Download");
            // 
            // timerSerialPortScanner
            // 
            this.timerSerialPortScanner.Interval = 2500;
            this.timerSerialPortScanner.Tick += new System.EventHandler(this.timerSerialPortScanner_Tick);
            // 
            // LogRefreshTimer
            // 
            this.LogRefreshTimer.Enabled = true;
            this.LogRefreshTimer.Interval = 1000;
            this.LogRefreshTimer.Tick += new System.EventHandler(this.LogRefreshTimer_Tick);
            // 
            // CheckUpdatesTimer
            // 
            this.CheckUpdatesTimer.Enabled = true;
            this.CheckUpdatesTimer.Interval = 3000;
            this.CheckUpdatesTimer.Tick += new System.EventHandler(this.CheckUpdatesTimer_Tick);
            // 
            // MainForm
            // 
            this.AllowDrop = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ContextMenuStrip = this.materialContextMenuStrip2;
            this.Controls.Add(this.mTabControl_Main);
            this.Controls.Add(this.statusStrip1);
            this.DrawerShowIconsWhenHidden = true;
            this.DrawerTabControl = this.mTabControl_Main;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Name = "MainForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel1.PerformLayout();
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.materialCard2.ResumeLayout(false);
            this.materialCard2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.materialCard3.ResumeLayout(false);
            this.materialCard3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel1.PerformLayout();
            this.splitContainer3.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).EndInit();
            this.splitContainer3.ResumeLayout(false);
            this.panelEvaluationButton.ResumeLayout(false);
            this.panelLoading.ResumeLayout(false);
            this.panelLoading.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            this.mTabControl_Main.ResumeLayout(false);
            this.tabPage14.ResumeLayout(false);
            this.tabPage15.ResumeLayout(false);
            this.tabPage15.PerformLayout();
            this.mCard_Register.ResumeLayout(false);
            this.mCard_Register.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxQR)).EndInit();
            this.panel_OilKM.ResumeLayout(false);
            this.panel_OilKM.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox8)).EndInit();
            this.tabPage16.ResumeLayout(false);
            this.tabPage17.ResumeLayout(false);
            this.tabPage17.PerformLayout();
            this.materialTabControl3.ResumeLayout(false);
            this.tabPage18.ResumeLayout(false);
            this.tabPage18.PerformLayout();
            this.tabPage19.ResumeLayout(false);
            this.tabPage19.PerformLayout();
            this.panelBTDevicesFound.ResumeLayout(false);
            this.panelBTDevicesFound.PerformLayout();
            this.tabPage20.ResumeLayout(false);
            this.tabPage20.PerformLayout();
            this.panelWifiDevicesFound.ResumeLayout(false);
            this.panelWifiDevicesFound.PerformLayout();
            this.tabPage13.ResumeLayout(false);
            this.tabPage13.PerformLayout();
            this.materialCard1.ResumeLayout(false);
            this.materialCard1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private MaterialSkin.Controls.MaterialTabControl mTabControl_Main;
        private MaterialSkin.Controls.MaterialContextMenuStrip materialContextMenuStrip2;
        private System.Windows.Forms.ImageList menuIconList2;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.TabPage tabPage13;
        private System.Windows.Forms.TabPage tabPage14;
        private MaterialSkin.Controls.MaterialLabel materialLabel60;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private MaterialSkin.Controls.MaterialCard materialCard2;
        private MaterialSkin.Controls.MaterialLabel materialLabel61;
        private System.Windows.Forms.RichTextBox richTextBox1;
        private MaterialSkin.Controls.MaterialButton materialButton26;
        private MaterialSkin.Controls.MaterialCard materialCard3;
        private MaterialSkin.Controls.MaterialButton mB_Evaluate;
        private System.Windows.Forms.RichTextBox richTextBox2;
        private MaterialSkin.Controls.MaterialLabel materialLabel62;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.TabPage tabPage15;
        private System.Windows.Forms.TabPage tabPage16;
        private System.Windows.Forms.TabPage tabPage17;
        private MaterialSkin.Controls.MaterialButton mbScanWifi;
        private MaterialSkin.Controls.MaterialLabel mLabelWait;
        private MaterialSkin.Controls.MaterialTextBox2 mTWifiIpAddr;
        private MaterialSkin.Controls.MaterialLabel materialLabel63;
        private MaterialSkin.Controls.MaterialListBox mlbWifiDevices;
        private MaterialSkin.Controls.MaterialTabControl materialTabControl3;
        private System.Windows.Forms.TabPage tabPage18;
        private System.Windows.Forms.TabPage tabPage19;
        private System.Windows.Forms.TabPage tabPage20;
        private MaterialSkin.Controls.MaterialTabSelector materialTabSelector2;
        private MaterialSkin.Controls.MaterialDivider materialDivider7;
        private System.Windows.Forms.Panel panelWifiDevicesFound;
        private System.Windows.Forms.SplitContainer splitContainer3;
        private System.Windows.Forms.PictureBox pictureBox6;
        private System.Windows.Forms.PictureBox pictureBox4;
        private MaterialSkin.Controls.MaterialLabel materialLabel65;
        private System.Windows.Forms.ListView listView1;
        private MaterialSkin.Controls.MaterialButton mB_EvalOK;
        private MaterialSkin.Controls.MaterialButton materialButton28;
        private MaterialSkin.Controls.MaterialButton mB_EvalRetry;
        private MaterialSkin.Controls.MaterialProgressBar materialProgressBar2;
        private System.Windows.Forms.PictureBox pictureBox5;
        private MaterialSkin.Controls.MaterialLabel materialLabel66;
        private System.Windows.Forms.Panel panelLoading;
        private System.Windows.Forms.Panel panelEvaluationButton;
        private MaterialSkin.Controls.MaterialTextBox2 mTB_DevicePWD;
        private MaterialSkin.Controls.MaterialTextBox2 mTB_DeviceID;
        private MaterialSkin.Controls.MaterialLabel materialLabel67;
        private MaterialSkin.Controls.MaterialListBox mLB_SerialPorts;
        private System.Windows.Forms.Timer timerSerialPortScanner;
        private System.Windows.Forms.Panel panelBTDevicesFound;
        private MaterialSkin.Controls.MaterialLabel materialLabel69;
        private MaterialSkin.Controls.MaterialListBox mlbBTDevices;
        private MaterialSkin.Controls.MaterialButton mbScanBT;
        private MaterialSkin.Controls.MaterialLabel mLabelWaitBT;
        private MaterialSkin.Controls.MaterialTextBox2 mTBTAddr;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_Connected;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_Color;
        private MaterialSkin.Controls.MaterialLabel materialLabel1;
        private MaterialSkin.Controls.MaterialLabel materialLabel4;
        private MaterialSkin.Controls.MaterialLabel materialLabel3;
        private MaterialSkin.Controls.MaterialLabel materialLabel2;
        private MaterialSkin.Controls.MaterialLabel materialLabel5;
        private MaterialSkin.Controls.MaterialLabel mLabel_VersionNr;
        private MaterialSkin.Controls.MaterialCard materialCard1;
        private System.Windows.Forms.PictureBox pictureBox7;
        private MaterialSkin.Controls.MaterialButton mB_FirmwareUpdate;
        private System.Windows.Forms.Timer LogRefreshTimer;
        private MaterialSkin.Controls.MaterialButton mB_WIFI_Config;
        private MaterialSkin.Controls.MaterialComboBox mCB_TypeOfTest;
        private MaterialSkin.Controls.MaterialTextBox2 mTB_OilChangeAt;
        private MaterialSkin.Controls.MaterialTextBox2 mTB_km;
        private MaterialSkin.Controls.MaterialTextBox2 mTB_Power;
        private MaterialSkin.Controls.MaterialTextBox2 mTB_CarModel;
        private MaterialSkin.Controls.MaterialTextBox2 mTB_Year;
        private MaterialSkin.Controls.MaterialTextBox2 mTB_CarMaker;
        private MaterialSkin.Controls.MaterialTextBox2 mTB_LicensePlate;
        private MaterialSkin.Controls.MaterialButton mB_SendData;
        private MaterialSkin.Controls.MaterialTextBox2 mTB_EMail;
        private MaterialSkin.Controls.MaterialComboBox mCB_Language;
        private MaterialSkin.Controls.MaterialButton mB_RetryQRCode;
        private MaterialSkin.Controls.MaterialLabel ml_QrCode;
        private MaterialSkin.Controls.MaterialLabel materialLabel7;
        private System.Windows.Forms.PictureBox pictureBox8;
        private MaterialSkin.Controls.MaterialCard mCard_Register;
        private MaterialSkin.Controls.MaterialTextBox2 mTB_OilDrivenKm;
        private MaterialSkin.Controls.MaterialLabel materialLabel8;
        private MaterialSkin.Controls.MaterialComboBox mCB_TransmissionType;
        private System.Windows.Forms.Panel panel_OilKM;
        private MaterialSkin.Controls.MaterialListBox mLB_Autocomplete;
        private System.Windows.Forms.PictureBox pictureBoxQR;
        private MaterialSkin.Controls.MaterialButton mB_TestConnection;
        private MaterialSkin.Controls.MaterialCheckbox mCB_DarkMode;
        private MaterialSkin.Controls.MaterialComboBox mCB_Theme;
        private MaterialSkin.Controls.MaterialCheckbox mCb_HP;
        private MaterialSkin.Controls.MaterialCheckbox mCb_Miles;
        private MaterialSkin.Controls.MaterialLabel materialLabel6;
        private MaterialSkin.Controls.MaterialComboBox mCB_GuiLang;
        private MaterialSkin.Controls.MaterialButton mB_Logfile;
        private System.Windows.Forms.DateTimePicker dateTimePicker_Time;
        private MaterialSkin.Controls.MaterialLabel materialLabel9;
        private System.Windows.Forms.DateTimePicker dateTimePicker_Date;
        private System.Windows.Forms.Timer CheckUpdatesTimer;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_Download;
    }
}
