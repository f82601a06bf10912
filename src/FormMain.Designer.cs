namespace CPS_NoneDisplay
{
    partial class FormMain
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
            this.labelPort = new System.Windows.Forms.Label();
            this.comboBoxPort = new System.Windows.Forms.ComboBox();
            this.labelModel = new System.Windows.Forms.Label();
            this.comboBoxModel = new System.Windows.Forms.ComboBox();
            this.labelSoftwareVersion = new System.Windows.Forms.Label();
            this.textBoxSoftwareVersion = new System.Windows.Forms.TextBox();
            this.labelFrequencyBand = new System.Windows.Forms.Label();
            this.textBoxFrequencyBand = new System.Windows.Forms.TextBox();
            this.labelJmpFreq = new System.Windows.Forms.Label();
            this.textBoxJmpFreq = new System.Windows.Forms.TextBox();
            this.labelSerialNumber = new System.Windows.Forms.Label();
            this.textBoxSerialNumber = new System.Windows.Forms.TextBox();
            this.labelEmbeddedinformation = new System.Windows.Forms.Label();
            this.textBoxEmbeddedinformation = new System.Windows.Forms.TextBox();
            this.buttonRead = new System.Windows.Forms.Button();
            this.buttonWrite = new System.Windows.Forms.Button();
            this.buttonSystemInfo = new System.Windows.Forms.Button();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelPort
            // 
            this.labelPort.AutoSize = true;
            this.labelPort.Location = new System.Drawing.Point(12, 15);
            this.labelPort.Name = "labelPort";
            this.labelPort.Size = new System.Drawing.Size(28, 13);
            this.labelPort.TabIndex = 0;
            this.labelPort.Text = "Port";
            // 
            // comboBoxPort
            // 
            this.comboBoxPort.FormattingEnabled = true;
            this.comboBoxPort.Location = new System.Drawing.Point(120, 12);
            this.comboBoxPort.Name = "comboBoxPort";
            this.comboBoxPort.Size = new System.Drawing.Size(252, 21);
            this.comboBoxPort.TabIndex = 1;
            // 
            // labelModel
            // 
            this.labelModel.AutoSize = true;
            this.labelModel.Location = new System.Drawing.Point(12, 42);
            this.labelModel.Name = "labelModel";
            this.labelModel.Size = new System.Drawing.Size(35, 13);
            this.labelModel.TabIndex = 2;
            this.labelModel.Text = "Model";
            // 
            // comboBoxModel
            // 
            this.comboBoxModel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxModel.FormattingEnabled = true;
            this.comboBoxModel.Items.AddRange(new object[] {
            "CALDEVEX-390",
            "CALDEVEX-369",
            "CALDEVEX-390S"});
            this.comboBoxModel.Location = new System.Drawing.Point(120, 39);
            this.comboBoxModel.Name = "comboBoxModel";
            this.comboBoxModel.Size = new System.Drawing.Size(252, 21);
            this.comboBoxModel.TabIndex = 3;
            // 
            // labelSoftwareVersion
            // 
            this.labelSoftwareVersion.AutoSize = true;
            this.labelSoftwareVersion.Location = new System.Drawing.Point(12, 69);
            this.labelSoftwareVersion.Name = "labelSoftwareVersion";
            this.labelSoftwareVersion.Size = new System.Drawing.Size(112, 13);
            this.labelSoftwareVersion.TabIndex = 4;
            this.labelSoftwareVersion.Text = "Software version";
            // 
            // textBoxSoftwareVersion
            // 
            this.textBoxSoftwareVersion.Location = new System.Drawing.Point(120, 66);
            this.textBoxSoftwareVersion.Name = "textBoxSoftwareVersion";
            this.textBoxSoftwareVersion.ReadOnly = true;
            this.textBoxSoftwareVersion.Size = new System.Drawing.Size(252, 20);
            this.textBoxSoftwareVersion.TabIndex = 5;
            // 
            // labelFrequencyBand
            // 
            this.labelFrequencyBand.AutoSize = true;
            this.labelFrequencyBand.Location = new System.Drawing.Point(12, 96);
            this.labelFrequencyBand.Name = "labelFrequencyBand";
            this.labelFrequencyBand.Size = new System.Drawing.Size(28, 13);
            this.labelFrequencyBand.TabIndex = 6;
            this.labelFrequencyBand.Text = "Band";
            // 
            // textBoxFrequencyBand
            // 
            this.textBoxFrequencyBand.Location = new System.Drawing.Point(120, 93);
            this.textBoxFrequencyBand.Name = "textBoxFrequencyBand";
            this.textBoxFrequencyBand.Size = new System.Drawing.Size(252, 20);
            this.textBoxFrequencyBand.TabIndex = 7;
            // 
            // labelJmpFreq
            // 
            this.labelJmpFreq.AutoSize = true;
            this.labelJmpFreq.Location = new System.Drawing.Point(12, 123);
            this.labelJmpFreq.Name = "labelJmpFreq";
            this.labelJmpFreq.Size = new System.Drawing.Size(84, 13);
            this.labelJmpFreq.TabIndex = 8;
            this.labelJmpFreq.Text = "Hopping flag";
            // 
            // textBoxJmpFreq
            // 
            this.textBoxJmpFreq.Location = new System.Drawing.Point(120, 120);
            this.textBoxJmpFreq.Name = "textBoxJmpFreq";
            this.textBoxJmpFreq.Size = new System.Drawing.Size(252, 20);
            this.textBoxJmpFreq.TabIndex = 9;
            // 
            // labelSerialNumber
            // 
            this.labelSerialNumber.AutoSize = true;
            this.labelSerialNumber.Location = new System.Drawing.Point(12, 150);
            this.labelSerialNumber.Name = "labelSerialNumber";
            this.labelSerialNumber.Size = new System.Drawing.Size(91, 13);
            this.labelSerialNumber.TabIndex = 10;
            this.labelSerialNumber.Text = "Serial number";
            // 
            // textBoxSerialNumber
            // 
            this.textBoxSerialNumber.Location = new System.Drawing.Point(120, 147);
            this.textBoxSerialNumber.MaxLength = 12;
            this.textBoxSerialNumber.Name = "textBoxSerialNumber";
            this.textBoxSerialNumber.Size = new System.Drawing.Size(252, 20);
            this.textBoxSerialNumber.TabIndex = 11;
            // 
            // labelEmbeddedinformation
            // 
            this.labelEmbeddedinformation.AutoSize = true;
            this.labelEmbeddedinformation.Location = new System.Drawing.Point(12, 177);
            this.labelEmbeddedinformation.Name = "labelEmbeddedinformation";
            this.labelEmbeddedinformation.Size = new System.Drawing.Size(91, 13);
            this.labelEmbeddedinformation.TabIndex = 12;
            this.labelEmbeddedinformation.Text = "Embedded text";
            // 
            // textBoxEmbeddedinformation
            // 
            this.textBoxEmbeddedinformation.Location = new System.Drawing.Point(120, 174);
            this.textBoxEmbeddedinformation.MaxLength = 16;
            this.textBoxEmbeddedinformation.Name = "textBoxEmbeddedinformation";
            this.textBoxEmbeddedinformation.Size = new System.Drawing.Size(252, 20);
            this.textBoxEmbeddedinformation.TabIndex = 13;
            // 
            // buttonRead
            // 
            this.buttonRead.Location = new System.Drawing.Point(12, 207);
            this.buttonRead.Name = "buttonRead";
            this.buttonRead.Size = new System.Drawing.Size(75, 23);
            this.buttonRead.TabIndex = 14;
            this.buttonRead.Text = "Read";
            this.buttonRead.UseVisualStyleBackColor = true;
            this.buttonRead.Click += new System.EventHandler(this.buttonRead_Click);
            // 
            // buttonWrite
            // 
            this.buttonWrite.Location = new System.Drawing.Point(93, 207);
            this.buttonWrite.Name = "buttonWrite";
            this.buttonWrite.Size = new System.Drawing.Size(75, 23);
            this.buttonWrite.TabIndex = 15;
            this.buttonWrite.Text = "Write";
            this.buttonWrite.UseVisualStyleBackColor = true;
            this.buttonWrite.Click += new System.EventHandler(this.buttonWrite_Click);
            // 
            // buttonSystemInfo
            // 
            this.buttonSystemInfo.Location = new System.Drawing.Point(174, 207);
            this.buttonSystemInfo.Name = "buttonSystemInfo";
            this.buttonSystemInfo.Size = new System.Drawing.Size(110, 23);
            this.buttonSystemInfo.TabIndex = 16;
            this.buttonSystemInfo.Text = "System settings";
            this.buttonSystemInfo.UseVisualStyleBackColor = true;
            this.buttonSystemInfo.Click += new System.EventHandler(this.buttonSystemInfo_Click);
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel});
            this.statusStrip.Location = new System.Drawing.Point(0, 248);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(384, 22);
            this.statusStrip.TabIndex = 17;
            // 
            // toolStripStatusLabel
            // 
            this.toolStripStatusLabel.Name = "toolStripStatusLabel";
            this.toolStripStatusLabel.Size = new System.Drawing.Size(39, 17);
            this.toolStripStatusLabel.Text = "Ready";
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 270);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.buttonSystemInfo);
            this.Controls.Add(this.buttonWrite);
            this.Controls.Add(this.buttonRead);
            this.Controls.Add(this.textBoxEmbeddedinformation);
            this.Controls.Add(this.labelEmbeddedinformation);
            this.Controls.Add(this.textBoxSerialNumber);
            this.Controls.Add(this.labelSerialNumber);
            this.Controls.Add(this.textBoxJmpFreq);
            this.Controls.Add(this.labelJmpFreq);
            this.Controls.Add(this.textBoxFrequencyBand);
            this.Controls.Add(this.labelFrequencyBand);
            this.Controls.Add(this.textBoxSoftwareVersion);
            this.Controls.Add(this.labelSoftwareVersion);
            this.Controls.Add(this.comboBoxModel);
            this.Controls.Add(this.labelModel);
            this.Controls.Add(this.comboBoxPort);
            this.Controls.Add(this.labelPort);
            this.Name = "FormMain";
            this.Text = "Radio information";
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelPort;
        private System.Windows.Forms.ComboBox comboBoxPort;
        private System.Windows.Forms.Label labelModel;
        private System.Windows.Forms.ComboBox comboBoxModel;
        private System.Windows.Forms.Label labelSoftwareVersion;
        private System.Windows.Forms.TextBox textBoxSoftwareVersion;
        private System.Windows.Forms.Label labelFrequencyBand;
        private System.Windows.Forms.TextBox textBoxFrequencyBand;
        private System.Windows.Forms.Label labelJmpFreq;
        private System.Windows.Forms.TextBox textBoxJmpFreq;
        private System.Windows.Forms.Label labelSerialNumber;
        private System.Windows.Forms.TextBox textBoxSerialNumber;
        private System.Windows.Forms.Label labelEmbeddedinformation;
        private System.Windows.Forms.TextBox textBoxEmbeddedinformation;
        private System.Windows.Forms.Button buttonRead;
        private System.Windows.Forms.Button buttonWrite;
        private System.Windows.Forms.Button buttonSystemInfo;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel;
    }
}
